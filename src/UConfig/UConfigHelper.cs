/*
 * Casts a ScriptableObject to a derived type, null if it isn't one.
 */
using UnityEngine;

namespace UConfig
{
	public static class UConfigHelper
	{
		public static T GetObjectWithUConfig<T>(ScriptableObject script) where T:ScriptableObject
		{
			return script as T;
		}
	}
}

/*
 * Keeps a reference to its owning hole controller, given when initialized, and nothing more.
 */
using BlackHole.Managers;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class EnemyAIMoveCtrl : MonoBehaviour, IComponent
	{
		private BlackHoleCtrl m_BlackHoleCtrl;
		public void InitComponent(object owner)
		{
			this.m_BlackHoleCtrl = (BlackHoleCtrl)owner;
		}
	}
}

using UnityEngine;

namespace DalneNor.Log
{
    public static class LogExtension
    {
        /// <summary>A log line that names the object that writes it.</summary>
        public static void Log(this object self, string msg)
        {
            Debug.Log("[" + self.GetType().Name + "] " + msg);
        }
    }
}

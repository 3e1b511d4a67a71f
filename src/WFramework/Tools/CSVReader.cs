/*
 * Reads one cell from a table keyed by row id, where each row is a string array indexed by column,
 * and can parse the cell as an int or a float. The table is passed in by the caller on each call.
 * A missing id or an out-of-range column throws from the dictionary or array lookup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WFramework.Tools
{
    public class CSVReader : WSingleton<CSVReader>
	{
        private Dictionary<string, string[]> csvDictionary;
		
		private CSVReader()
		{
		}


		/// <summary>
        /// 获得string字段
        /// </summary>
        /// <returns></returns>
        public string GetString(Dictionary<string, string[]> dict, string iD, int column)
        {
            return dict[iD][column];
        }
        /// <summary>
        /// 获得int字段，默认为-1
        /// </summary>
        /// <returns></returns>
        public int GetInt(Dictionary<string, string[]> dict, string iD, int column)
        {
            string str = dict[iD][column];
            int num;
            // A cell that fails to parse returns -1, so a stored -1 looks the same as a bad cell.
            if (int.TryParse(str, out num))
            {
                return num;
            }
            return -1;
        }
        /// <summary>
        /// 获得float字段，默认为-1
        /// </summary>
        /// <returns></returns>
        public float GetFloat(Dictionary<string, string[]> dict, string iD, int column)
        {
            string str = dict[iD][column];
            float num;
            // float.TryParse without a format provider follows the current culture's decimal
            // separator; a failed parse also returns -1.
            if (float.TryParse(str, out num))
            {
                return num;
            }
            return -1;
        }
    }
}

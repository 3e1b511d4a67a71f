/*
 * Writes C# source for a class named after the CSV file that derives from GameData. The class gets
 * one auto-property per column whose type is not "NOTVAR", and the source is saved to folderPath +
 * name + ".cs".
 */
using UnityEngine;
using System.IO;

namespace WFramework.Tools
{
	public class DataClassCreator
	{
		public DataClassCreator()
		{
		}

		public static void CreateClass(string folderPath, string csvFileName, string[] varNames, string[] varTypes)
		{
			ScriptBuilder sb = new ScriptBuilder();

			sb.WriteLine("public class " + csvFileName + " : GameData");
			sb.WriteCurlyBrackets();
			sb.Indent++;

			// varTypes needs at least as many entries as varNames. folderPath must end with its
			// own separator, because it is joined by plain concatenation.
			for (int i = 0; i < varNames.Length; i++)
			{
				if (varTypes[i] != "NOTVAR")
				{
					sb.WriteLine("public " + varTypes[i] + " " + varNames[i] + " { get; set; }");
				}
			}
			string dataClass = sb.ToString();

			// 写入为C#脚本
			File.WriteAllText(folderPath + csvFileName + ".cs", dataClass);
		}
	}
}

// Stand-in game server: reads the client's table assets (data/patch/<Platform><VersionCode>/TABLE.bin/<Name>.asset, DSTable JSON).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Tables
	{
		readonly string m_dir;
		readonly Dictionary<string, List<Dictionary<string, string>>> m_tables = new Dictionary<string, List<Dictionary<string, string>>>();

		public Tables(string dir)
		{
			m_dir = dir;
		}

		/// <summary>
		/// Every row of the table as column name to cell text; a missing table has no rows.
		/// </summary>
		public List<Dictionary<string, string>> Rows(string name)
		{
			List<Dictionary<string, string>> rows;
			if (m_tables.TryGetValue(name, out rows))
				return rows;

			rows = new List<Dictionary<string, string>>();
			string path = Path.Combine(m_dir, name + ".asset");
			if (File.Exists(path))
			{
				JObject asset = JObject.Parse(File.ReadAllText(path));
				var columns = new List<string>();
				foreach (JToken column in asset["columns"])
					columns.Add((string)column["name"]);
				JArray data = (JArray)asset["data"];
				for (int i = 0; columns.Count > 0 && i + columns.Count <= data.Count; i += columns.Count)
				{
					var row = new Dictionary<string, string>();
					for (int c = 0; c < columns.Count; c++)
						row[columns[c]] = (string)data[i + c];
					rows.Add(row);
				}
			}
			m_tables[name] = rows;
			return rows;
		}

		public Dictionary<string, string> Find(string name, string column, object value)
		{
			string text = Convert.ToString(value);
			return Rows(name).Find(row => row.TryGetValue(column, out string cell) && cell == text);
		}

		public static int Int(Dictionary<string, string> row, string column)
		{
			string cell;
			int value;
			return row != null && row.TryGetValue(column, out cell) && int.TryParse(cell, out value) ? value : 0;
		}

		public static string Str(Dictionary<string, string> row, string column)
		{
			string cell;
			return row != null && row.TryGetValue(column, out cell) ? cell : string.Empty;
		}

		public string Config(string name)
		{
			return Str(Find("SharedConfig", "NAME", name), "STRINGVALUE");
		}

		/// <summary>
		/// The String table row so named, in the form the client shows as that row's text (DSUtil.GetServerString).
		/// </summary>
		public string ServerString(string name)
		{
			return "@str:" + Int(Find("String_JP", "NAME", name), "ID");
		}
	}
}

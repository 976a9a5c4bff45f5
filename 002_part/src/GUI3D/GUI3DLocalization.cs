using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts, one table per group, read from Localization/&lt;group&gt; under Resources:
/// one "key=text" line per text, in order, so a text can be asked for by key or by index.
/// </summary>
public class GUI3DLocalization
{
	private static GUI3DLocalization instance;

	private readonly Dictionary<string, List<KeyValuePair<string, string>>> tables = new Dictionary<string, List<KeyValuePair<string, string>>>();

	public static GUI3DLocalization Instance
	{
		get
		{
			if (instance == null)
				instance = new GUI3DLocalization();
			return instance;
		}
	}

	/// <summary>
	/// Reads the group's table once; a group without data has no texts.
	/// </summary>
	public void Load(string group)
	{
		if (tables.ContainsKey(group))
			return;
		var table = new List<KeyValuePair<string, string>>();
		var data = Resources.Load<TextAsset>("Localization/" + group);
		if (data != null)
			foreach (var line in data.text.Split('\n'))
			{
				var separator = line.IndexOf('=');
				if (separator > 0)
					table.Add(new KeyValuePair<string, string>(line.Substring(0, separator), line.Substring(separator + 1).TrimEnd('\r').Replace("\\n", "\n")));
			}
		tables[group] = table;
	}

	public string GetText(string group, string key, string defaultText)
	{
		Load(group);
		foreach (var entry in tables[group])
			if (entry.Key == key)
				return entry.Value;
		return defaultText;
	}

	public string GetText(string group, int index, string defaultText)
	{
		Load(group);
		var table = tables[group];
		return index >= 0 && index < table.Count ? table[index].Value : defaultText;
	}
}

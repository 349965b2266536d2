using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts of both languages, read from Resources/Localization.txt: one key a line, then the text of
/// language 0 and of language 1, tab separated, with {0}, {1} for the parameters.
/// </summary>
public static class Localization
{
	public static int currentLanguage = 0;

	static Dictionary<string, string[]> texts;

	/// <summary>
	/// A key with its parameters; it renders in whatever language is current when it is read.
	/// </summary>
	public class Entry
	{
		public readonly string key;
		readonly object[] parameters;

		public Entry(string key, string[] parameters)
		{
			this.key = key;
			this.parameters = parameters;
		}

		public override string ToString()
		{
			string[] languages;
			if (!Texts.TryGetValue(key, out languages))
				return key;
			return string.Format(languages[currentLanguage], parameters);
		}
	}

	static Dictionary<string, string[]> Texts
	{
		get
		{
			if (texts == null)
			{
				texts = new Dictionary<string, string[]>();
				foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
				{
					string[] columns = line.TrimEnd('\r').Split('\t');
					if (columns.Length == 3)
						texts[columns[0]] = new string[] { columns[1], columns[2] };
				}
			}
			return texts;
		}
	}

	public static Entry GetEntry(string key, params string[] parameters)
	{
		return new Entry(key, parameters);
	}
}

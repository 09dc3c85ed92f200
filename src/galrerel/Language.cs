using System.Collections.Generic;

namespace galrerel
{
	/// <summary>
	/// Localized texts from a tab-separated table: a key column, then one column per language code.
	/// </summary>
	public static class Language
	{
		static Dictionary<string, Dictionary<string, string>> sTexts = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// Loads the table from the text resource of that name; the header line names the languages.
		/// </summary>
		public static void Load(string name)
		{
			sTexts.Clear();
			string[] lines = UnityEngine.Resources.Load<UnityEngine.TextAsset>(name).text.Split('\n');
			string[] languages = lines[0].TrimEnd('\r').Split('\t');
			for(int i = 1; i < languages.Length; i++)
			{
				sTexts[languages[i].ToLowerInvariant()] = new Dictionary<string, string>();
			}

			for(int l = 1; l < lines.Length; l++)
			{
				string[] cells = lines[l].TrimEnd('\r').Split('\t');
				for(int i = 1; i < cells.Length && i < languages.Length; i++)
				{
					if(cells[i].Length > 0)
					{
						sTexts[languages[i].ToLowerInvariant()][cells[0]] = cells[i];
					}
				}
			}
		}

		/// <summary>
		/// Returns the text in the current locale's language, else in English, else the key itself.
		/// </summary>
		public static string Get(string key)
		{
			string text;
			if(Lookup(Framework.GetCurrentLocale().LanguageCode.ToLowerInvariant(), key, out text) || Lookup("en", key, out text))
			{
				return text;
			}
			return key;
		}

		/// <summary>
		/// Returns Get(key) with "{param}" replaced by value.
		/// </summary>
		public static string GetStringWithParams(string key, string param, string value)
		{
			return Get(key).Replace("{" + param + "}", value);
		}

		static bool Lookup(string language, string key, out string text)
		{
			Dictionary<string, string> texts;
			text = null;
			return sTexts.TryGetValue(language, out texts) && texts.TryGetValue(key, out text);
		}
	}
}

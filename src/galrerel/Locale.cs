namespace galrerel
{
	/// <summary>
	/// A language and country pair, such as "de" and "AT".
	/// </summary>
	public class Locale
	{
		public static Locale US { get; } = new Locale("en", "US");

		public string LanguageCode { get; private set; }

		public Locale(string lang, string country)
		{
			LanguageCode = lang;
		}
	}
}

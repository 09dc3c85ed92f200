namespace galrerel
{
	/// <summary>
	/// A registered plugin; the info text shows the disclaimers of all of them.
	/// </summary>
	public class PluginDescriptor
	{
		/// <summary>
		/// Language key of the plugin's disclaimer in the info text; empty when it has none.
		/// </summary>
		public string DisclaimerMacro { get; private set; }

		public PluginDescriptor(string name, string version, string disclaimerMacro)
		{
			DisclaimerMacro = disclaimerMacro;
		}
	}
}

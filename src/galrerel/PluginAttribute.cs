using System;

namespace galrerel
{
	/// <summary>
	/// Marks a plugin class; PluginRegistry.Startup calls its static RegisterPlugin().
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PluginAttribute : Attribute
	{
	}
}

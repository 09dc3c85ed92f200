using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galrerel
{
	/// <summary>
	/// Registered plugins and the module types they provide to each manager.
	/// </summary>
	public static class PluginRegistry
	{
		static bool sIsStarted = false;
		static List<PluginDescriptor> sPlugins = new List<PluginDescriptor>();
		static List<KeyValuePair<Type, ModuleDescriptor>> sModuleTypes = new List<KeyValuePair<Type, ModuleDescriptor>>();

		/// <summary>
		/// Starts the framework, registers every [Plugin] class (by full type name) and reads the
		/// generated module configurations. Runs once.
		/// </summary>
		public static void Startup()
		{
			if(sIsStarted)
			{
				return;
			}
			sIsStarted = true;

			Framework.Startup();

			IEnumerable<Type> pluginTypes = typeof(PluginRegistry).Assembly.GetTypes()
				.Where(t => t.IsDefined(typeof(PluginAttribute), false))
				.OrderBy(t => t.FullName, StringComparer.Ordinal);
			foreach(Type pluginType in pluginTypes)
			{
				pluginType.GetMethod("RegisterPlugin", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
			}

			miberen.GeneratedPluginConfigurations.readCoreFrameworkConfiguration();
			miberen.GeneratedPluginConfigurations.readDialogManagerConfiguration();
			miberen.GeneratedPluginConfigurations.readInterstitialManagerConfiguration();
		}

		public static void RegisterModuleType(ModuleDescriptor module, Type managerType)
		{
			sModuleTypes.Add(new KeyValuePair<Type, ModuleDescriptor>(managerType, module));
		}

		public static void RegisterPlugin(PluginDescriptor plugin)
		{
			sPlugins.Add(plugin);
		}

		public static IEnumerable<PluginDescriptor> GetRegisteredPlugins()
		{
			return sPlugins;
		}

		/// <summary>
		/// Returns the module registered for the manager under the module type, or null.
		/// </summary>
		public static ModuleDescriptor GetModuleType(Type managerType, string moduleType)
		{
			foreach(KeyValuePair<Type, ModuleDescriptor> entry in sModuleTypes)
			{
				if(entry.Key == managerType && entry.Value.ModuleType == moduleType)
				{
					return entry.Value;
				}
			}
			return null;
		}
	}
}

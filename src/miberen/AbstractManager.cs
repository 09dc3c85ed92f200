using System.Collections.Generic;
using galrerel;

namespace miberen
{
	/// <summary>
	/// Base of the framework managers: the configured modules with their backend data, the
	/// connectors Init created for them, and the delegates that hear the connectors' callbacks.
	/// </summary>
	public abstract class AbstractManager<TManager, TConnector, TDelegate> : IManager
		where TManager : new()
		where TConnector : AbstractBackendConnector
	{
		class Module
		{
			public string Type;
			public Platform Platform;
			public Dictionary<string, string> Data = new Dictionary<string, string>();
		}

		static TManager sInstance;

		Dictionary<string, Module> mModules = new Dictionary<string, Module>();
		Dictionary<string, TConnector> mConnectors = new Dictionary<string, TConnector>();
		List<TDelegate> mDelegates = new List<TDelegate>();
		Dictionary<string, List<TDelegate>> mModuleDelegates = new Dictionary<string, List<TDelegate>>();
		int mReceiverId = 0;

		public static TManager Instance
		{
			get
			{
				if(sInstance == null)
				{
					sInstance = new TManager();
				}
				return sInstance;
			}
		}

		public void CreateModule(string moduleId, string type, Platform platform)
		{
			mModules[moduleId] = new Module { Type = type, Platform = platform };
		}

		public void SetBackendData(string moduleId, string key, string value)
		{
			mModules[moduleId].Data[key] = value;
		}

		public Dictionary<string, string> GetBackendData(string moduleId)
		{
			return mModules[moduleId].Data;
		}

		/// <summary>
		/// Returns the module's type, or null for an unknown module.
		/// </summary>
		public string GetModuleType(string moduleId)
		{
			Module module;
			return mModules.TryGetValue(moduleId, out module) ? module.Type : null;
		}

		/// <summary>
		/// Adds a delegate that hears the callbacks of all modules.
		/// </summary>
		public void AddDelegate(TDelegate listener)
		{
			mDelegates.Add(listener);
		}

		/// <summary>
		/// Adds a delegate that hears the callbacks of one module.
		/// </summary>
		public void AddDelegate(TDelegate listener, string moduleId)
		{
			if(!mModuleDelegates.ContainsKey(moduleId))
			{
				mModuleDelegates[moduleId] = new List<TDelegate>();
			}
			mModuleDelegates[moduleId].Add(listener);
		}

		/// <summary>
		/// Connects each module of this platform that has no connector yet: the factory of its
		/// registered module type creates the connector, then Create and, when that succeeded, Init.
		/// </summary>
		public void Init()
		{
			foreach(KeyValuePair<string, Module> entry in new List<KeyValuePair<string, Module>>(mModules))
			{
				Module module = entry.Value;
				if(mConnectors.ContainsKey(entry.Key) || (module.Platform != Platform.ALL && module.Platform != Framework.GetPlatform()))
				{
					continue;
				}

				ModuleDescriptor descriptor = PluginRegistry.GetModuleType(typeof(TManager), module.Type);
				if(descriptor == null)
				{
					continue;
				}

				TConnector connector = (TConnector)descriptor.Factory(entry.Key, module.Type);
				if(connector.Create())
				{
					connector.Init();
					mConnectors[entry.Key] = connector;
				}
			}
		}

		/// <summary>
		/// The id under which NativeMessageHandler delivers callbacks to this manager.
		/// </summary>
		public int GetReceiverId()
		{
			if(mReceiverId == 0)
			{
				mReceiverId = NativeMessageHandler.RegisterReceiver(DeliverCallback);
			}
			return mReceiverId;
		}

		/// <summary>
		/// Disposes the connectors and drops them and all delegates; a later Init connects again.
		/// </summary>
		public void Dispose()
		{
			foreach(TConnector connector in mConnectors.Values)
			{
				connector.Dispose();
			}
			mConnectors.Clear();
			mDelegates.Clear();
			mModuleDelegates.Clear();
		}

		/// <summary>
		/// Returns the module's connector, or null when it has none.
		/// </summary>
		protected TConnector GetConnector(string moduleId)
		{
			TConnector connector;
			mConnectors.TryGetValue(moduleId, out connector);
			return connector;
		}

		/// <summary>
		/// Calls the delegate method that matches the event.
		/// </summary>
		protected abstract void CallDelegate(TDelegate listener, int eventId, string moduleId, string[] args);

		void DeliverCallback(int eventId, string moduleId, string[] args)
		{
			List<TDelegate> listeners = new List<TDelegate>(mDelegates);
			List<TDelegate> moduleListeners;
			if(mModuleDelegates.TryGetValue(moduleId, out moduleListeners))
			{
				listeners.AddRange(moduleListeners);
			}
			foreach(TDelegate listener in listeners)
			{
				CallDelegate(listener, eventId, moduleId, args);
			}
		}
	}
}

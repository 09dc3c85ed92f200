namespace galrerel
{
	/// <summary>
	/// A module type and the factory that creates its backend connector.
	/// </summary>
	public class ModuleDescriptor
	{
		public delegate miberen.AbstractBackendConnector factoryFunc(string moduleId, string moduleType);

		public string ModuleType { get; private set; }
		public factoryFunc Factory { get; private set; }

		public ModuleDescriptor(string moduleType, factoryFunc factory)
		{
			ModuleType = moduleType;
			Factory = factory;
		}
	}
}

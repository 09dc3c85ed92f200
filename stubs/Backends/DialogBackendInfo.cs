// Stand-in for the info dialog backend (module type "info"): shows the framework's default info
// text in a system dialog.
using System;
using galrerel;

namespace miberen
{
	[Plugin]
	public class DialogBackendInfo : DialogConnector
	{
		public DialogBackendInfo(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType(new ModuleDescriptor("info", new ModuleDescriptor.factoryFunc(DialogBackendInfo.CreateBackend)), typeof(DialogManager));
			PluginRegistry.RegisterPlugin(new PluginDescriptor("DialogBackend-Info", "1.0.0", String.Empty));
		}

		public static DialogConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new DialogBackendInfo(moduleIdentifier, moduleType, String.Empty);
		}

		public override bool Create()
		{
			return true;
		}

		public override void Init()
		{
		}

		public override void Dispose()
		{
		}

		public override void RequestDialog(DialogManager.RequestType requestType)
		{
			Framework.DisplaySystemDialog(Language.Get("T_INFO_HEADER"), Framework.GetDefaultInfoText(null));
		}

		public override void SendDialogButtonPressed(int button)
		{
			NativeMessageHandler.FireNativeCallback(DialogManager.Instance.GetReceiverId(), (int)DialogManager.Event.OnDialogButtonPressed,
				ModuleIdentifier, new string[] { button.ToString() });
		}
	}
}

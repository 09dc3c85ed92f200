// Stand-in for the rate-me dialog backend (module type "rateme"): asks for a rating; button 0
// (yes) opens the store's rating page, button 1 (later) does nothing more.
using System;
using galrerel;

namespace miberen
{
	[Plugin]
	public class DialogBackendRateMe : DialogConnector
	{
		public DialogBackendRateMe(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterModuleType(new ModuleDescriptor("rateme", new ModuleDescriptor.factoryFunc(DialogBackendRateMe.CreateBackend)), typeof(DialogManager));
			PluginRegistry.RegisterPlugin(new PluginDescriptor("DialogBackend-Rateme", "1.0.0", String.Empty));
		}

		public static DialogConnector CreateBackend(string moduleIdentifier, string moduleType)
		{
			return new DialogBackendRateMe(moduleIdentifier, moduleType, String.Empty);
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
			Framework.DisplaySystemDialog(Language.Get("T_RATING_HEADER"), Language.Get("T_RATING_TEXT"),
				Language.Get("T_RATING_YES"), () => DialogManager.Instance.SendDialogButtonPressed(0, ModuleIdentifier),
				Language.Get("T_RATING_LATER"), () => DialogManager.Instance.SendDialogButtonPressed(1, ModuleIdentifier));
		}

		public override void SendDialogButtonPressed(int button)
		{
			if(button == 0)
			{
				Framework.OpenRateMe(Framework.GetPackageName());
			}
			NativeMessageHandler.FireNativeCallback(DialogManager.Instance.GetReceiverId(), (int)DialogManager.Event.OnDialogButtonPressed,
				ModuleIdentifier, new string[] { button.ToString() });
		}
	}
}

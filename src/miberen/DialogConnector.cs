/*
 * Abstract base of dialog backends. DialogManager looks one up by module id and forwards a dialog
 * request or a button press to it.
 */
namespace miberen
{
	/// <summary>
	/// Backend connector of a dialog module.
	/// </summary>
	public abstract class DialogConnector : AbstractBackendConnector
	{
		public DialogConnector(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public abstract void RequestDialog(galrerel.DialogManager.RequestType requestType);
		public abstract void SendDialogButtonPressed(int button);
	}
}

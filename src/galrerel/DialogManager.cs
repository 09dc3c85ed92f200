using System;
using miberen;

namespace galrerel
{
	/// <summary>
	/// Manages the dialog modules and passes their button presses to the delegates.
	/// </summary>
	public class DialogManager : AbstractManager<DialogManager, DialogConnector, DialogManager.Delegate>
	{
		public interface Delegate
		{
			void OnDialogButtonPressed(string moduleId, int buttonNumber);
		}

		public enum RequestType
		{
			DIALOG_REQUEST_TYPE_DEFAULT
		}

		/// <summary>
		/// Callback event ids; the button number is args[0].
		/// </summary>
		public enum Event
		{
			OnDialogButtonPressed
		}

		public void RequestDialog(RequestType requestType, string moduleId)
		{
			DialogConnector connector = GetConnector(moduleId);
			if(connector != null)
			{
				connector.RequestDialog(requestType);
			}
		}

		public void SendDialogButtonPressed(int button, string moduleId)
		{
			DialogConnector connector = GetConnector(moduleId);
			if(connector != null)
			{
				connector.SendDialogButtonPressed(button);
			}
		}

		protected override void CallDelegate(Delegate listener, int eventId, string moduleId, string[] args)
		{
			if((Event)eventId == Event.OnDialogButtonPressed)
			{
				listener.OnDialogButtonPressed(moduleId, Convert.ToInt32(args[0]));
			}
		}
	}
}

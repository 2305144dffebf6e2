using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.DotNet
{
	public class CommandWebLinkDownload : CommandButton, ISBDCommandWebLinkDownload
	{
		#region Members
		private string _strTarget;
		private string _strDestination;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor for the command description that uses a Download action to establish the web navigation
		/// for the link destination.
		/// </summary>
		/// <param name="application">
		/// Reference to the Application object.
		/// </param>
		/// <param name="name">
		/// The Command Name.
		/// </param>
		/// <param name="visible">
		/// Whether the Command is Visible or not.
		/// </param>
		/// <param name="enabled">
		/// Whether the Command is Enabled or not.
		/// </param>
		/// <param name="hotkey">
		/// The Hotkey to execute the command.
		/// </param>
		/// <param name="caption">
		/// The Command Caption.
		/// </param>
		/// <param name="tooltip">
		/// The Command Tooltip.
		/// </param>
		/// <param name="target">
		/// The Fille Source.
		/// </param>
		/// <param name="destination">
		/// The File Destination.
		/// </param>
		internal CommandWebLinkDownload (
			ISBDApplication application,
			string name,
			bool visible,
			bool enabled,
			string hotkey,
			string caption,
			string tooltip,
			string target,
			string destination) : 
			base(
			application,
			name,
			visible,
			enabled,
			hotkey,
			caption,
			tooltip,
			DALRONOCommandType.DALRONO_CMDTYPE_WEBLINK_DOWNLOAD)
		{
			// Source and destination are stored without validation; null or empty paths are
			// accepted.
			this._strTarget = target;
			this._strDestination = destination;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Sets or retrieves the file source for the download command.
		/// </summary>
		public string Target
		{
			get
			{
				return this._strTarget;
			}

			set
			{
				// Listeners are notified after the field changes, so they observe the new target.
				this._strTarget = value;
				OnPropertyChanged("Target", value);
			}
		}

		/// <summary>
		/// Sets or retrieves the file destination for the download command.
		/// </summary>
		public string Destination
		{
			get
			{
				return this._strDestination;
			}

			set
			{
				// Assigned before notifying, so the Destination getter reports the new path inside
				// handlers.
				this._strDestination = value;
				OnPropertyChanged("Destination", value);
			}
		}
		#endregion
	}
}

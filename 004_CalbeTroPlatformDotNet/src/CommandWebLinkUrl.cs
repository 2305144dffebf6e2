using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.DotNet
{
	public class CommandWebLinkUrl : CommandButton, ISBDCommandWebLinkUrl
	{
		#region Members
		private string _strTarget;
		private DALRONOWindowType _eStyle;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor for the command description that uses an URL to establish the web navigation
		/// for the link destination.
		/// </summary>
		/// <param name="application">
		/// Reference to the Application object.
		/// </param>
		/// <param name="name">
		/// The Command Name.
		/// </param>
		/// <param name="visible">
		/// Whether the command is Visible or not.
		/// </param>
		/// <param name="enabled">
		/// Whether the command is Enabled or not.
		/// </param>
		/// <param name="hotkey">
		/// The Hotkey to execute the command.
		/// </param>
		/// <param name="caption">
		/// The Command Caption.
		/// </param>
		/// <param name="tooltip">
		/// The Tooltip text to display.
		/// </param>
		/// <param name="target">
		/// The Target URL.
		/// </param>
		/// <param name="style">
		/// The Command Style.
		/// </param>
		internal CommandWebLinkUrl (
			ISBDApplication application,
			string name,
			bool visible,
			bool enabled,
			string hotkey,
			string caption,
			string tooltip,
			string target,
			DALRONOWindowType style) : 
			base(
			application,
			name,
			visible,
			enabled,
			hotkey,
			caption,
			tooltip,
			DALRONOCommandType.DALRONO_CMDTYPE_WEBLINK_URL)
		{
			// Target and style are stored without validation; null values are accepted.
			this._strTarget = target;
			this._eStyle = style;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Sets or Retrieves the Target URL.
		/// </summary>
		public string Target
		{
			get
			{
				return this._strTarget;
			}

			set
			{
				// The field is updated before the notification so listeners read the new value.
				this._strTarget = value;
				// OnPropertyChanged comes from CommandButton and notifies listeners with the
				// property name and the new value.
				OnPropertyChanged("Target", value);
			}
		}

		/// <summary>
		/// Sets or Retrieves the Command Style.
		/// </summary>
		public DALRONOWindowType Style
		{
			get
			{
				return this._eStyle;
			}

			set
			{
				// Assigned first so handlers that read Style see the new value.
				this._eStyle = value;
				OnPropertyChanged("Style", value);
			}
		}
		#endregion
	}
}

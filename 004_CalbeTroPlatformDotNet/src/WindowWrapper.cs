using System;
using System.Windows.Forms;

using CalbeTroCommon;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.DotNet
{
	/// <summary>
	/// Represents the windows form object that implements the ISBDWindow interface. Is the responsable
	/// to notify events regarding the window levels for the current active window.
	/// </summary>
	public class WindowWrapper : ISBDWindow2
	{
		private string _strMessage;

		private ISBDWindowManagerService _oService;
		/// <summary>
		/// The window may be any IWin32Window; form events are only tracked when it is a Form.
		/// </summary>
		private IWin32Window _oHandle;
		private Form _oForm;
		private ISBDWindowSite _oSite;

		private EventHandler _oClosed;
		private EventHandler _oTextChanged;
		private EventHandler _oVisibleChanged;

		private int _helpContext;

		/// <summary>
		/// Constructor for the ISBD Window wrapper object.
		/// </summary>
		public WindowWrapper(ISBDWindowManagerService service, IWin32Window handle)
		{
			if (service == null)
			{
				_strMessage = "service NULL in CalbeTro.Platform.DotNet.WindowWrapper(ISBDWindowManagerService service, IWin32Window handle)";
				DALRONOLogger.Log(LogLevel.LL_ERROR, _strMessage);
			}

			if(handle == null)
			{
				_strMessage = "handle NULL in CalbeTro.Platform.DotNet.WindowWrapper(ISBDWindowManagerService service, IWin32Window handle)";
				DALRONOLogger.Log(LogLevel.LL_ERROR, _strMessage);
			}

			_oService = service;
			_oHandle = handle;

			// For a non-Form handle no handlers are attached, so closing it never removes the
			// wrapper from the manager.
			_oForm = handle as Form;
			if (_oForm != null)
			{
				_oClosed = new EventHandler(winForm_Closed);
				_oForm.Closed += _oClosed;
				_oTextChanged = new EventHandler(winForm_TextChanged);
				_oForm.TextChanged += _oTextChanged;
				_oVisibleChanged = new EventHandler(winForm_VisibleChanged);
				_oForm.VisibleChanged += _oVisibleChanged;
			}
		}

		/// <summary>
		/// Sets the Help Context for the WindowWrapper.
		/// </summary>
		/// <param name="id">Help Context ID.</param>
		public void SetHelp(int id)
		{
			this._helpContext = id;
		}

		/// <summary>
		/// Notifies the close event as a base stone for the deactivate event for the current window.
		/// </summary>
		/// <param name="sender">Event sender for the current .NET window form.</param>
		/// <param name="e">Event Arguments passed to the current sender by the .NET side.</param>
		private void winForm_Closed(object sender, EventArgs e)
		{
			// VisibleChanged is not detached here, so the form still holds a handler to this
			// wrapper after closing.
			_oForm.Closed -= _oClosed;
			_oForm.TextChanged -= _oTextChanged;
			object oWindow = this;
			// Removal goes through an object reference, so the window collection must match by
			// this wrapper instance.
			_oService.Windows.Remove(ref oWindow);
		}

		/// <summary>
		/// Implements the callback that notifies when the window has changed its text value.
		/// </summary>
		/// <param name="sender">Event sender for the current .NET window form.</param>
		/// <param name="e">Event Arguments passed to the current sender by the .NET side.</param>
		private void winForm_TextChanged(object sender, EventArgs e)
		{
			// Notifications are skipped while no site is set or when the site does not implement
			// ISBDPropertyNotify.
			ISBDPropertyNotify oPropNotify = _oSite as ISBDPropertyNotify;
			if (oPropNotify != null)
			{
				oPropNotify.OnPropertyChanged(this, new PropertyChangedDetails((int)DALRONOPropertyType.DALRONO_PROP_TITLE));
			}
		}

		/// <summary>
		/// Raises the notification that the window visibility has changed.
		/// </summary>
		/// <param name="sender">Event sender for the current .NET window form.</param>
		/// <param name="e">Event Arguments passed to the current sender by the .NET side.</param>
		private void winForm_VisibleChanged(object sender, EventArgs e)
		{
			ISBDPropertyNotify oPropNotify = _oSite as ISBDPropertyNotify;
			if (oPropNotify != null)
			{
				oPropNotify.OnPropertyChanged(this, new PropertyChangedDetails((int)DALRONOPropertyType.DALRONO_PROP_VISIBLE));
			}
		}

		#region ISBDWindow & ISBDWindowBase Implementation
		/// <summary>
		/// Retrieves the window handle for the current window form if it still exists.
		/// </summary>
		public IntPtr hWnd
		{
			get
			{
				// A disposed form gives a zero handle rather than throwing; a non-Form handle is
				// always asked directly.
				if (_oForm != null && _oForm.IsDisposed)
				{
					return IntPtr.Zero;
				}

				// Reading Form.Handle before the form is created forces the native window to be
				// created.
				return _oHandle.Handle;
			}
		}

		/// <summary>
		/// Retrieves the name for the current window form.
		/// </summary>
		public string Name
		{
			get
			{
				// The name is the handle value as decimal text, so it changes if the native window
				// is recreated.
				return _oHandle.Handle.ToString();
			}
		}

		/// <summary>
		/// Retrieves the help context for the current window form.
		/// </summary>
		public int HelpContext
		{
			get
			{
				return this._helpContext;
			}
		}

		/// <summary>
		/// Property that retrieves or sets the site for the window based control.
		/// </summary>
		public ISBDWindowSite Site
		{
			get
			{
				return _oSite;
			}
			set
			{
				_oSite = value;
			}
		}

		/// <summary>
		/// Implements the event that represents the gain of focus event for the window.
		/// </summary>
		public void OnActivate(ISBDWindow Prev)
		{
			// Activation shows a hidden form; a visible form or a non-Form window is left as is.
			if (_oForm != null && !_oForm.Visible)
			{
				_oForm.Show();
			}
		}

		/// <summary>
		/// Implements the event that represents the loss of focus event for the window.
		/// </summary>
		public void OnDeactivate(ISBDWindow Next)
		{
		}

		/// <summary>
		/// Property that tells the window manager if the .NET window form supports being subclassed.
		/// </summary>
		bool ISBDWindow2.CanSubclass
		{
			get
			{
				// The window manager must not subclass these forms.
				return false;
			}
		}

		/// <summary>
		/// Details parameters for the PropertyChange event.
		/// This class is an adaptation of a ISBDPropertyNotifyDetails interface.
		/// </summary>
		private class PropertyChangedDetails : ISBDPropertyNotifyDetails
		{
			private int _iIdentifier;

			/// <summary>
			/// Constructor for the PropertyChangedDetails notificator.
			/// </summary>
			/// <param name="identifier">Property identifier for the Property Value.</param>
			public PropertyChangedDetails(int identifier)
			{
				_iIdentifier = identifier;
			}

			/// <summary>
			/// Retrieves the value for a specific property name.
			/// </summary>
			/// <param name="Name">Property Identifier.</param>
			/// <returns>Value for the specified property identifier.</returns>
			public object get_Item(string Name)
			{
				// Only the identifier is carried; no property values are supplied.
				return null;
			}

			/// <summary>
			/// Retrieves the identifier value for the specific property on the notification.
			/// </summary>
            public int Identifier
            {
                get
                {
                    return _iIdentifier;
                }
            }

			/// <summary>
			/// Informs about details regarding the source of the notification.
			/// </summary>
			/// <param name="Source">Source object for the notification.</param>
			/// <param name="Details">Details source for the notification.</param>
			public void Parent(out object Source, out ISBDPropertyNotifyDetails Details)
			{
				// Notifications have no parent chain, so both outputs are null.
				Source = null;
				Details = null;
			}
		}
		#endregion
	}
}

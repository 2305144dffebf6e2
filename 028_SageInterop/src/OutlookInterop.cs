/*
 * Wraps an Outlook automation session that is reached only through late binding. The constructor
 * creates the Outlook application from its ProgID, gets the MAPI namespace, logs on to the given
 * profile and makes the Inbox the current folder. ItemCount, Item, FolderID and BrowseForFolder
 * all read or replace that shared current folder. OutlookItem wraps one mail item and keeps a back
 * reference to its OutlookInterop, so Move can resolve folder IDs through the same namespace, and
 * OutlookAttachments caches the item's attachments when the item is wrapped. Body, To, sender
 * name, resolved sender address and sending go through a short-lived SafeMail wrapper over an
 * SGHMMAIL.SafeMailItem COM object.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;

namespace Sage.Interop
{
	/// <summary>
	///  This is a class wrapper for the Outlook interop commands
	/// </summary>
	public sealed class OutlookInterop : IDisposable
	{
		/// <summary>
		/// Internal instance of the Outlook Interop
		/// </summary>
		private object _outlookApp;
		/// <summary>
		/// Internal instance to the MAPI namespace in Outlook
		/// </summary>
		private object _namespace;
        /// <summary>
        /// Internal instance to the currently selected folder.
        /// </summary>
        private object _currentFolder;

        /// <summary>
        /// Internal instance to the current MAPI session.
        /// </summary>
        private object _currentSession;
		/// <summary>
		/// Internaly flag indiciating the status of the MAPI profile
		/// </summary>
		private bool _isConnected;

		/// <summary>
		/// Constructor for the Outlook class
		/// </summary>
		/// <param name="MAPIProfile"></param>
		/// <param name="MAPIPassword"></param>
		public OutlookInterop(string MAPIProfile, string MAPIPassword)
		{
            // Only the empty string is rejected here. A null profile passes this check and is
            // handed on to Logon, where any failure is caught, traced and rethrown by the block
            // below.
            if (MAPIProfile == string.Empty)
                throw new Exception("Invalid profile specified.");

            // Any failure inside this block is traced, _outlookApp is cleared and the exception is
            // rethrown, so the caller never receives a partly connected instance. Clearing
            // _outlookApp also makes Dispose and the other members see the instance as having no
            // application.
            try
            {
                // A null type is treated as Outlook being absent and is reported with the
                // OutlookNotInstalled resource text, not the generic message used for an empty
                // profile.
                Type type = COMInterop.GetTypeFromProgID("Outlook.Application");
                if (type == null)
                    throw new Exception(Properties.Resources.OutlookNotInstalled);

                //Instantiate the Outlook Application
                _outlookApp = Activator.CreateInstance(type);

                //Get the MAPI namespace
                _namespace = COMInterop.InvokeMethod(
                          _outlookApp,
                          "GetNamespace",
                          new object[] { "MAPI" });

                //Check that this is not the default profile being overriden
                object existingExplorer = null;
                // ActiveExplorer is read only when the Application property comes back non-null. A
                // non-null explorer means an Outlook window is already open, and that open window
                // fixes which profile is in use, so the profile check below runs only in that
                // case.
                if (COMInterop.GetProperty(_outlookApp, "Application", null) != null)
                    existingExplorer = COMInterop.GetProperty(_outlookApp, "ActiveExplorer", null);

                // With a window open, the requested profile has to match the one the
                // SGHMMAIL.MAPIUtils object reports as current. Otherwise the constructor throws
                // instead of logging on to a second profile. Without a window, the code goes
                // straight to Logon.
                if (existingExplorer != null)
                {
                    // This MAPIUtils instance is used only for the profile comparison and the
                    // Cleanup call. It is held in a local and never stored in a field.
                    object mapiUtils = Activator.CreateInstance(COMInterop.GetTypeFromProgID("SGHMMAIL.MAPIUtils"));

                    // The != comparison on strings is ordinal and case-sensitive, so a requested
                    // name that differs from the current profile only in letter case is refused.
                    // ToString is called on the property result directly, so a null result throws
                    // and is caught, traced and rethrown.
                    if (MAPIProfile != COMInterop.GetProperty(mapiUtils, "CurrentProfileName", null).ToString())
                        throw new Exception(
                            "Unable to connect to specified profile as another profile is currently active.");

                    // Cleanup is reached only when the names matched, because a mismatch has
                    // already thrown above.
                    COMInterop.InvokeMethod(mapiUtils, "Cleanup", null);
                }

                //Log on to MAPI
                COMInterop.InvokeMethod(
                          _namespace,
                          "Logon",
                          new object[] { MAPIProfile, MAPIPassword });

                // The flag is set right after Logon returns. It is what IsConnected reports and
                // what gates the two Logoff calls in Dispose.
                _isConnected = true;

                //Get the inbox
                _currentFolder = COMInterop.InvokeMethod(
                                    _namespace,
                                    "GetDefaultFolder",
                                    new object[] { OlDefaultFolders.olFolderInbox });
                // The Session object is kept apart from _namespace, and Dispose sends Logoff to
                // both of them in turn.
                _currentSession = COMInterop.GetProperty(_outlookApp, "Session", null);
            }
            catch (Exception e)
            {
                // The message goes to Trace and is flushed at once, so it is written out even
                // though the exception then leaves the constructor.
                Trace.WriteLine("Error in OutlookInterop Constructor: " + e.Message);
                Trace.Flush();
                _outlookApp = null;
                throw;
            }
		}
		#region Public Interface

		/// <summary>
		/// Destructor, to make sure everything is cleaned up.
		/// </summary>
		~OutlookInterop()
		{
            // The finalizer only drops references and makes no COM calls. A caller that needs MAPI
            // logged off has to call Dispose explicitly.
            _isConnected = false;
            _currentFolder = null;
            _namespace = null;
            _outlookApp = null;
        }

		/// <summary>
		/// Disposes of the object
		/// </summary>
		public void Dispose()
		{
            // A null _outlookApp marks an instance that was already disposed or whose constructor
            // failed, so a second Dispose call returns here without touching COM.
            if (_outlookApp == null)
                return;

            try
            {
                //Log off MAPI
                if (_isConnected)
                {
                    // Logoff goes first to the namespace and then to the session object, both
                    // inside one try. If the first call throws, the second is skipped and the
                    // field clearing below is skipped too, because the catch only traces.
                    COMInterop.InvokeMethod(_namespace,
                                        "Logoff",
                                        null);
                    COMInterop.InvokeMethod(_currentSession,
                                        "Logoff",
                                        null);
                }
            
            // Clearing _outlookApp is what lets a later Dispose return at the guard above. The
            // other fields are cleared so no member keeps using the released COM objects.
            _isConnected = false;
            _currentFolder = null;
            _namespace = null;
            _currentSession = null;
            _outlookApp = null;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error in OutlookInterop.Dispose: " + e.Message);
                Trace.Flush();
            }
		}

		/// <summary>
		/// Returns the number of items in the container
		/// </summary>
        public int ItemCount
        {
            // The folder's Items collection and its Count are read afresh on every call, so the
            // value reflects the folder at that moment. A missing folder and a COM error both give
            // 0, so callers cannot tell an empty folder from a failure.
            get
            {
                if (_currentFolder == null)
                    return 0;

                int value = 0;
                try
                {
                    // Items is fetched by late-bound property get on the folder object itself, not
                    // through COMInterop. The Count result is unboxed to int, so a non-int result
                    // also ends in the catch and gives 0.
                    object items = _currentFolder.GetType().InvokeMember("Items", BindingFlags.GetProperty, null, _currentFolder, null);
                    value = (int)items.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, items, null);
                }
                catch (Exception e)
                {
					Trace.WriteLine("Error in OutlookInterop.ItemCount: " + e.Message);
                    return 0;
                }
                return value;
            }
        }

        /// <summary>
        /// The getter reports the current folder's EntryID. The setter replaces the current folder,
        /// which is the state that ItemCount, Item and BrowseForFolder share.
        /// </summary>
        public string FolderID
        {
            get
            {
                if (_currentFolder == null)
                    return String.Empty;

                string value = String.Empty;
                try
                {
                    // Any error leaves value at String.Empty, so a failure reaches callers as an
                    // empty ID rather than an exception.
                    value = _currentFolder.GetType().InvokeMember("EntryID", BindingFlags.GetProperty, null, _currentFolder, null).ToString();
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookInterop.FolderID (get): " + e.Message);
                }

                return value;
            }
            set
            {
                // GetFolderFromID takes an entry ID and an optional store ID. Missing.Value in the
                // second slot leaves the store unspecified.
                object[] targs = new object[2];

                try
                {
                    //Open the folder
                    targs[0] = value;
                    targs[1] = Missing.Value;
                    // On failure the assignment never happens, so _currentFolder keeps its
                    // previous folder and the exception goes back to the caller.
                    _currentFolder = _namespace.GetType().InvokeMember("GetFolderFromID", BindingFlags.GetProperty, null, _namespace, targs);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookInterop.ItemCount (set): " + e.Message);
                    throw e;
                }
            }
        }

		/// <summary>
		/// Returns whether the current MAPI profile is connected
		/// </summary>
		public bool IsConnected
		{
			get
			{
				// This only reports the flag that the constructor set after Logon and Dispose
				// cleared. No live check is made against MAPI.
				return this._isConnected;
			}
		}

		/// <summary>
		/// Create a new Outlook item, which can be sent with the SMail object
		/// </summary>
		/// <returns></returns>
		public OutlookItem CreateItem()
		{
			// CreateItem is always called with olMailItem (0), so each item made here is a new
			// mail message. It is wrapped with this instance as its owner.
			object[] targs = new object[1];
			targs[0] = OlItemType.olMailItem;

			try
			{
                // The OutlookItem constructor reads the new item's Attachments straight away. A
                // failure there, or a null _outlookApp after Dispose, makes this call throw; the
                // exception is traced and rethrown.
                return new OutlookItem(
				_outlookApp.GetType().InvokeMember(
					"CreateItem",
					BindingFlags.InvokeMethod,
					null,
					_outlookApp,
					targs), this);
			}
			catch (Exception e)
			{
				Trace.WriteLine("Error in OutlookInterop.CreateItem: " + e.Message);
				throw;
			}
		}


		/// <summary>
		/// Maintains a list of the items in the Outlook interop
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public OutlookItem Item(int Index)
		{
            // Index is passed to the Outlook Items collection, which starts at 1, so Item(1) is
            // the first item in the current folder. This differs from OutlookAttachments.Item,
            // which indexes a zero-based List.
            if (_currentFolder == null)
                return null;

			object[] targs = new object[1];
			targs[0] = Index;


			try
			{
				// Items is fetched again on every call, so a loop from 1 to ItemCount makes two
				// COM property reads per item, plus the Attachments read inside each new
				// OutlookItem.
				object items = _currentFolder.GetType().InvokeMember(
					"Items",
					BindingFlags.GetProperty,
					null,
					_currentFolder,
					null);

				return new OutlookItem(items.GetType().InvokeMember(
					"Item",
					BindingFlags.GetProperty,
					null,
					items,
					targs), this);

			}
			catch (Exception e)
			{
				// Errors return null, the same result as having no current folder, so callers have
				// to null-check the returned item.
				Trace.WriteLine("Error in OutlookInterop.Item: " + e.Message);
				return null;
			}
		}

		/// <summary>
		/// Opens the Outlook dialog to find a folder location
		/// </summary>
		/// <returns></returns>
		public string BrowseForFolder()
		{
			// PickFolder opens Outlook's folder picker. A null result, which is what a cancelled
			// picker gives, leaves the current folder unchanged and the method returns an empty
			// string.
			try
			{
				object folders = _namespace.GetType().InvokeMember(
					"PickFolder",
					BindingFlags.InvokeMethod,
					null,
					_namespace,
					null);

				if (folders != null)
				{
					// The chosen folder becomes the current folder before its EntryID is read.
					// ItemCount and Item therefore switch to it even if reading EntryID then
					// throws and the method returns an empty string.
					this._currentFolder = folders;
					return this._currentFolder.GetType().InvokeMember(
							"EntryID",
							BindingFlags.GetProperty,
							null,
							this._currentFolder,
							null).ToString();
				}
                // An empty return value covers both a cancelled picker and an error in the catch
                // below, so callers cannot tell the two apart.
                return string.Empty;
			}
			catch (Exception e)
			{
				Trace.WriteLine("An error occurred in OutlookInterop.BrowseForFolder: " + e.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// Calls the Outlook 'Send/Receive' method, whether the Outlook UI is open
		/// or not.
		/// </summary>
		public void SendReceive()
		{
			object activeExplorer;
			try
			{
				// ActiveExplorer is read on each call because a window can be opened or closed
				// after construction. A null explorer means no Outlook window is open.
				activeExplorer = _outlookApp.GetType().InvokeMember(
					"ActiveExplorer",
					BindingFlags.GetProperty,
					null,
					_outlookApp,
					null);

				// With no window, SendNoUI starts a sync object through the namespace. With a
				// window, SendWithUI presses the Send/Receive toolbar control on that window.
				if (activeExplorer == null)
					this.SendNoUI();
				else
					this.SendWithUI(activeExplorer);
			}
			catch (Exception e)
			{
				// Errors from either path are traced once inside the path and again here, then
				// rethrown to the caller.
				Trace.WriteLine("Error in OutlookInterop.SendReceive: " + e.Message);
				throw;
			}
		}

		/// <summary>
		/// Gets the ID of the default mail folder.
		/// </summary>
		/// <returns></returns>
		public string GetInboxID()
		{
			try
			{
                // The default Inbox is looked up again rather than read from _currentFolder, so
                // the ID returned is the same whichever folder is current.
                object[] args = new object[] { OlDefaultFolders.olFolderInbox };
				return COMInterop.GetProperty(
						COMInterop.InvokeMethod(
							this._namespace,
                            "GetDefaultFolder",
                            args),
						"EntryID",
						null).ToString();
			}
			catch (Exception e)
			{
				Trace.WriteLine("Error in OutlookInterop.GetInboxID: " + e.Message);
				Trace.Flush();
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the friendly name of the folder from the MAPI folder ID.
		/// </summary>
		/// <param name="FolderID"></param>
		/// <returns></returns>
		public string GetFolderNameFromID(string FolderID)
		{
			try
			{
				// A null store ID goes with the folder ID. A lookup that fails, or a null name
				// that makes ToString throw, ends in the catch and returns an empty name.
				return COMInterop.GetProperty(
					COMInterop.InvokeMethod(this._namespace,
						"GetFolderFromID",
						new object[] {FolderID, null}),
					"Name",
					null).ToString();
			}
			catch (Exception e)
			{
				Trace.WriteLine("Error in OutlookInterop.GetFolderNameFromID: " + e.Message);
				Trace.Flush();
				return string.Empty;
			}
		}

        public object GetFolderFromID(string FolderID)
        {
            try
            {
                // Unlike GetFolderNameFromID, this method rethrows instead of returning a
                // fallback. Move relies on that to report bad IDs. The raw folder object is
                // returned so it can be passed to other COM calls.
                return COMInterop.InvokeMethod(this._namespace,
                        "GetFolderFromID",
                        new object[] { FolderID, null });
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error in OutlookInterop.GetFolderNameFromID: " + e.Message);
                Trace.Flush();
                throw;
            }
        }

		/// <summary>
		/// Gets a flag indicating the whether the MAPI folder ID is of the expected type.
		/// </summary>
		/// <param name="FolderID"></param>
		/// <param name="ExpectedType"></param>
		/// <returns></returns>
		public bool IsFolderType(string FolderID, OlItemType ExpectedType)
		{
			// An empty ID returns false before any COM call. A null ID still reaches
			// GetFolderFromID, and any error from that call is caught below as false.
			if (FolderID == string.Empty)
					return false;

			try
			{
				object folder = COMInterop.InvokeMethod(this._namespace,
							"GetFolderFromID",
							new object[] {FolderID, null});

				// A null folder and an exception both give false, so false can mean either a wrong
				// type or an unusable ID.
				if (folder == null)
					return false;

				//Since the CLSIDs are not unique on this value, we need to cast
				//the result as a string first and then to the enum
				OlItemType scannedType =
					(OlItemType)Enum.Parse(typeof(OlItemType),
											COMInterop.GetProperty(folder, 
																"DefaultItemType", 
																null).ToString());
				// Enum.Parse accepts either numeric text or a member name. For example, a
				// DefaultItemType whose text is "0" parses to olMailItem and matches when
				// olMailItem is expected. Text that parses to neither makes Enum.Parse throw, and
				// the catch returns false.
				return scannedType == ExpectedType;
			}
			catch (Exception e)
			{
				Trace.WriteLine("Error in OutlookInterop.GetFolderNameFromID: " + e.Message);
				Trace.Flush();
				return false;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Runs Send/Receive by executing the button on the open Outlook explorer.
		/// </summary>
		/// <param name="ActiveExplorer"></param>
		private void SendWithUI(object ActiveExplorer)
		{
			// The explorer is checked again here even though SendReceive only calls this method
			// with a non-null explorer.
			if (ActiveExplorer == null)
				throw new NullReferenceException("Active Explorer is null");

			object commandBars, sendReceiveButton;
			// FindControl receives four arguments: the control type, a numeric control ID and two
			// omitted arguments, and only the ID depends on the version. GetOutlookVersion returns
			// -1 on any registry problem, so an unknown version takes the else branch and uses
			// 5488, while version 11 or later uses 7095.
			object[] targs = new object[4];
			targs[0] = MsoControlType.msoControlButton;

			//The Send/Receive button ID depends on the Outlook version
			if (GetOutlookVersion() >= 11)
				targs[1] = 7095;
			else
				targs[1] = 5488;

			// Missing.Value marks the last two FindControl parameters as omitted, so those
			// optional arguments take their defaults.
			targs[2] = Missing.Value;
			targs[3] = Missing.Value;

			try
			{
				// The three calls, CommandBars, then FindControl, then Execute, depend on each
				// other in that order. If FindControl returns null, calling GetType on the result
				// throws, and that exception is traced and rethrown like any other.
				commandBars = ActiveExplorer.GetType().InvokeMember(
					"CommandBars",
					BindingFlags.GetProperty,
					null,
					ActiveExplorer,
					null);

				sendReceiveButton = commandBars.GetType().InvokeMember(
					"FindControl",
					BindingFlags.InvokeMethod,
					null,
					commandBars,
					targs);

				// Execute triggers the found control as if it had been clicked in the open window.
				// No result is read back.
				sendReceiveButton.GetType().InvokeMember(
					"Execute",
					BindingFlags.InvokeMethod,
					null,
					sendReceiveButton,
					null);
			}
			catch (Exception e)
			{
				Trace.WriteLine("Error in OutlookInterop.SendWithUI: " + e.Message);
				throw;
			}
		}

		/// <summary>
		/// Runs Send/Receive through the first sync object of the namespace.
		/// </summary>
		private void SendNoUI()
		{
			// The namespace is null only after Dispose, and a plain exception is raised then,
			// before any COM call is made.
			if (_namespace == null)
				throw new Exception("Namespace is null.");

			object syncObjects, syncObject;
			object[] targs = new object[1];
			// The 1 is a collection position, and Outlook collections start at 1, so only the
			// first sync object in SyncObjects is started.
			targs[0] = 1;

			try
			{
				// Logon is invoked on the namespace with no arguments before the sync objects are
				// read.
				_namespace.GetType().InvokeMember(
					"Logon",
					BindingFlags.InvokeMethod,
					null,
					_namespace,
					null);

				syncObjects = _namespace.GetType().InvokeMember(
					"SyncObjects",
					BindingFlags.GetProperty,
					null,
					_namespace,
					null);

				// If SyncObjects is empty, fetching position 1 fails inside the try, and the error
				// is traced and rethrown to SendReceive.
				syncObject = syncObjects.GetType().InvokeMember(
					"Item",
					BindingFlags.GetProperty,
					null,
					syncObjects,
					targs);

				// Start is the last of the four dependent calls. A failure at any step stops the
				// sequence there and is traced and rethrown.
				syncObject.GetType().InvokeMember(
					"Start",
					BindingFlags.InvokeMethod,
					null,
					syncObject,
					null);
			}
			catch (Exception e)
			{
				Trace.WriteLine("Error in OutlookInterop.SendNoUI: " + e.Message);
				throw;
			}
		}

		/// <summary>
		/// Reads the major version of the installed Outlook from the registry.
		/// </summary>
		/// <returns>The major version, or -1 if it cannot be determined.</returns>
		private int GetOutlookVersion()
		{
			// Reads the default value of the CurVer key, whose text ends in a version number after
			// the last dot, and returns that number. Any problem gives -1, and SendWithUI treats
			// -1 like an old version.
			RegistryKey key = null;
			try
			{
				// The key is opened read-only. A missing key returns -1 before anything is read.
				key = Registry.ClassesRoot.OpenSubKey(@"Outlook.Application\\CurVer", false);
				if (key == null)
					return -1;

				// When the key has no default value, the fallback text is used instead. Its last
				// dot is followed by "9", so the method then returns 9.
				string version = key.GetValue(string.Empty, "@Outlook.Application.9").ToString();
				key.Close();

				// For example, "Outlook.Application.11" has its last dot just before "11". Remove
				// then keeps "11", and the method returns 11. Text with no dot returns -1.
				int position = version.LastIndexOf(".");
				if (position < 0)
					return -1;

				version = version.Remove(0, position + 1);
				// Convert.ToInt32 throws on non-numeric text after the last dot, and the catch
				// turns that into -1.
				return Convert.ToInt32(version);
			}
			catch (Exception e)
			{
				// The key may already be closed here if the failure came after the Close above.
				// Closing it a second time only matters for failures that occur before that Close.
				if (key != null)
					key.Close();

				Trace.WriteLine("Error in OutlookInterop.GetOfficeVersion: " + e.Message);
				return -1;
			}
		}
		#endregion

		#region SafeMail Items
        /// <summary>
        /// Implementation of a single email item.
        /// </summary>
        public sealed class OutlookItem : IDisposable
        {
            /// <summary>
            /// Internal holder for the outlook mail item.
            /// </summary>
            private object _item;
            /// <summary>
            /// Maintains a link to the attachments collection for easy access.
            /// </summary>
            private OutlookAttachments _attachments;

            /// <summary>
            /// This field holds only what was last written through HTMLBody and is never filled
            /// from the item. For an item read from a folder, the getter returns null until the
            /// setter is used.
            /// </summary>
            private string _htmlBody;

            /// <summary>
            /// Maintains a reference to the Outlook interop that created this object.
            /// </summary>
            private OutlookInterop _outlookApp;

            /// <summary>
            /// Constructor for the Outlook item
            /// </summary>
            /// <param name="item"></param>
            public OutlookItem(object item, OutlookInterop OutlookApp)
            {
                // Both arguments are checked before any use. The item's Attachments collection is
                // then read straight away, so each OutlookItem builds its attachment cache when it
                // is constructed, and an item without Attachments cannot be wrapped.
                try
                {
                    // The owner reference is required because Move resolves folders through it.
                    // The check also runs before the item check, so a null owner is reported
                    // first.
                    if (OutlookApp == null)
                        throw new Exception("Not a valid Outlook application");

                    if (item == null)
                        throw new Exception("Not a valid mail item");

                    _item = item;
                    _outlookApp = OutlookApp;

                    //Cascade the attachments collection.
                    _attachments =
                        new OutlookAttachments(
                            _item.GetType().InvokeMember(
                                "Attachments",
                                BindingFlags.GetProperty,
                                null,
                                _item,
                                null));
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookInterop.OutlookItem.Constructor: " + e.Message);
                    Trace.Flush();
                    throw e;
                }
            }

            /// <summary>
            /// Destructor to ensure disposal of the object
            /// </summary>
            ~OutlookItem()
            {
				// The finalizer disposes only the attachments wrapper, whose Dispose just clears
				// references, and it makes no COM calls.
				if (_attachments != null)
					this._attachments.Dispose();
            }

            /// <summary>
            /// Disposes of the object interface
            /// </summary>
            public void Dispose()
            {
                // A null _item marks an item that was already disposed or deleted. Delete also
                // clears _item, so calling Dispose after Delete returns here and the attachments
                // wrapper is not disposed.
                if (_item == null)
                    return;

                // This call sits outside the try, so an exception from the attachments Dispose
                // reaches the caller instead of being traced.
                _attachments.Dispose();

                try
                {

                    _attachments = null;
                    _item = null;

                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookInterop.OutlookItem.Dispose: " + e.Message);
                    Trace.Flush();
                }
            }

            /// <summary>
            /// A pointer to the attachments collection.
            /// </summary>
            public OutlookAttachments Attachments
            {
                get
                {
                    // This returns the cache built at construction. Attachments added to the
                    // underlying item by other code afterwards are not in it; Add on this
                    // collection does add them.
                    return _attachments;
                }
            }

            /// <summary>
            /// Sets the item to an unread state, or retrieves the unread state of the message.
            /// </summary>
            public bool Unread
            {
                get
                {
                    try
                    {
                        // UnRead is read and written directly on the Outlook item. A failed read
                        // returns false, which looks the same as a read message, while a failed
                        // write is only traced.
                        return (bool)_item.GetType().InvokeMember(
                            "UnRead",
                            BindingFlags.GetProperty,
                            null,
                            _item,
                            null);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.OutlookItem.Unread (get): " + e.Message);
                        Trace.Flush();
                        return false;
                    }
                }
                set
                {
                    object[] targs = new object[1];
                    targs[0] = value;
                    try
                    {
                        _item.GetType().InvokeMember(
                            "UnRead",
                            BindingFlags.SetProperty,
                            null,
                            _item,
                            targs);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.OutlookItem.Unread (set): " + e.Message);
                        Trace.Flush();
                    }

                }
            }

            /// <summary>
            /// Sets or retrieves the internal message ID.
            /// </summary>
            public int InternalID
            {
                get
                {
                    // The ID is kept in a user property named SageTE on the item. The getter
                    // returns 0 when that property is absent, empty or not an integer, so 0 cannot
                    // be told apart from a missing ID.
                    object[] targs = new object[1];
                    targs[0] = "SageTE";
                    try
                    {
                        object userProperties = _item.GetType().InvokeMember(
                            "UserProperties",
                            BindingFlags.GetProperty,
                            null,
                            _item,
                            null);

                        object userProp = userProperties.GetType().InvokeMember(
                                            "Item",
                                            BindingFlags.GetProperty,
                                            null,
                                            userProperties,
                                            targs);

                        // A null result from UserProperties.Item means the item has no SageTE
                        // property yet, and the getter reports that as 0.
                        if (userProp == null)
                            return 0;

                        // The value is round-tripped through text because the property is created
                        // as olText. int.Parse turns, for example, "42" back into 42, while "abc"
                        // throws and the catch returns 0.
                        return int.Parse(userProp.GetType().InvokeMember(
                                        "Value",
                                        BindingFlags.GetProperty,
                                        null,
                                        userProp,
                                        null).ToString());
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.Item.InternalID (get): " + e.Message);
                        Trace.Flush();
                        return 0;
                    }
                }
                set
                {
                    // The setter first calls Add for SageTE as olText on every set, then fetches
                    // the property by name, writes the value and saves the item. A failure at any
                    // step is only traced, so the caller is not told that the ID was not stored.
                    object[] targs = new object[4];
                    try
                    {
                        object userProperties = _item.GetType().InvokeMember(
                            "UserProperties",
                            BindingFlags.GetProperty,
                            null,
                            _item,
                            null);

                        targs[0] = "SageTE";
                        targs[1] = OlUserPropertyType.olText;
                        // The last two Add arguments are passed as null, so only the name and type
                        // are given explicitly.
                        targs[2] = null;
                        targs[3] = null;
                        userProperties.GetType().InvokeMember(
                                "Add",
                                BindingFlags.InvokeMethod,
                                null,
                                userProperties,
                                targs);

                        // A new one-slot array replaces the four-slot one because Item takes a
                        // single name argument. The same array is then reused to carry the value
                        // for the Value setter.
                        targs = new object[1];
                        targs[0] = "SageTE";
                        object userProp = userProperties.GetType().InvokeMember(
                                            "Item",
                                            BindingFlags.GetProperty,
                                            null,
                                            userProperties,
                                            targs);
                        // The int is written into a property that was created as olText, which is
                        // why the getter parses it back from text.
                        targs[0] = value;
                        userProp.GetType().InvokeMember(
                                        "Value",
                                        BindingFlags.SetProperty,
                                        null,
                                        userProp,
                                        targs);


                        // Save runs on every set, so writing InternalID commits all pending
                        // changes on the item, not only this property.
                        _item.GetType().InvokeMember(
                            "Save",
                            BindingFlags.InvokeMethod,
                            null,
                            _item,
                            null);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.Item.InternalID (set): " + e.Message);
                        Trace.Flush();
                    }
                }
            }

            /// <summary>
            /// Sets or retrieves the subject of the email item.
            /// </summary>
            public string Subject
            {
                get
                {
                    // A null item gives null, while a COM failure, including a null Subject that
                    // makes ToString throw, gives an empty string. Callers checking for a missing
                    // item must test for null, not for empty.
                    if (_item == null)
                        return null;

                    try
                    {
                        return _item.GetType().InvokeMember("Subject",
                            BindingFlags.GetProperty,
                            null,
                            _item,
                            null).ToString();
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.Subject (get): " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
                set
                {
                    // The setter ignores a null item and only traces COM errors, so a failed write
                    // leaves the subject unchanged without any signal to the caller.
                    if (_item == null)
                        return;

                    object[] targs = new object[1];
                    targs[0] = value;
                    try
                    {
                        _item.GetType().InvokeMember("Subject",
                            BindingFlags.SetProperty,
                            null,
                            _item,
                            targs);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.Subject (set): " + e.Message);
                        Trace.Flush();
                    }
                }
            }

            /// <summary>
            /// Retrieves the received time, or sets the sent date of the email item.
            /// </summary>
            public DateTime ReceivedTime
            {
                get
                {
                    if (_item == null)
                        return DateTime.MinValue;

                    try
                    {
                        // The COM date is turned into text and parsed back, both under the current
                        // culture. A failure returns DateTime.MinValue, the same value as for a
                        // null item.
                        return DateTime.Parse(
                                        _item.GetType().InvokeMember(
                                            "ReceivedTime",
                                            BindingFlags.GetProperty,
                                            null,
                                            _item,
                                            null).ToString());
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.SentDate (get): " + e.Message);
                        Trace.Flush();
                        return DateTime.MinValue;
                    }
                }
                set
                {
                    if (_item == null)
                        return;

                    object[] targs = new object[1];
                    // The DateTime is boxed into the argument array and passed to the COM setter
                    // unchanged, with no culture conversion.
                    targs[0] = value;
                    try
                    {
                        _item.GetType().InvokeMember(
                            "SentDate",
                            BindingFlags.SetProperty,
                            null,
                            _item,
                            targs);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.SentDate (set): " + e.Message);
                        Trace.Flush();
                    }
                }
            }

            public string SenderAddress
            {

                get
                {
                    // This property reads and writes SenderEmailAddress directly on the item
                    // through COMInterop. SenderEmailAddress, in contrast, reads a resolved
                    // address through SafeMail.
                    if (_item == null)
                        return null;
                    try
                    {
                        // A null property value makes ToString throw, which the catch turns into
                        // an empty string.
                        return COMInterop.GetProperty(
                                _item, "SenderEmailAddress", null).ToString();
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.Subject (get): " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
                set
                {
                    if (_item == null)
                        return;

                    object[] targs = new object[1];
                    targs[0] = value;
                    try
                    {
                        // The one-element array goes to COMInterop.SetProperty as the argument
                        // list for the property write.
                        COMInterop.SetProperty(
                                _item, "SenderEmailAddress", targs);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.Subject (set): " + e.Message);
                        Trace.Flush();
                    }
                }
            }

            /// <summary>
            /// Retrieves the body of the email item.
            /// </summary>
            public string Body
            {
                get
                {
                    // A fresh SafeMail is built and disposed for each read, and this property has
                    // no setter. A null body from the wrapper is returned as String.Empty.
                    if (_item == null)
                        return null;

                    try
                    {
                        // SafeMail.Body catches its own errors and returns empty text. The catch
                        // here is therefore reached mainly when creating or attaching the SafeMail
                        // wrapper fails.
                        SafeMail msg = new SafeMail(this);
                        string body = msg.Body;
                        msg.Dispose();
                        return body ?? String.Empty;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.Body (get): " + e.Message);
                        return string.Empty;
                    }
                }
            }

            public string HTMLBody
            {
                get
                {
                    return _htmlBody;
                }
                set
                {
                    if (_item == null)
                        return;

                    // _htmlBody is updated before the COM write, so the getter returns the new
                    // text even when writing it to the item fails.
                    _htmlBody = value;
                    object[] targs = new object[1];
                    targs[0] = value;
                    try
                    {
                        _item.GetType().InvokeMember("HTMLBody",
                            BindingFlags.SetProperty,
                            null,
                            _item,
                            targs);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.HTMLBody (set): " + e.Message);
                        Trace.Flush();
                    }
                }
            }

            public string SenderName
            {
                get
                {
                    // This getter has no null check and no catch. If creating the SafeMail wrapper
                    // fails, the exception reaches the caller, while errors reading the name
                    // inside SafeMail come back as an empty string.
                    SafeMail msg = new SafeMail(this);
                    string senderName = msg.SenderName;
                    msg.Dispose();
                    return senderName;
                }
            }

            /// <summary>
            /// Retrieves the sender email address of the email item.
            /// </summary>
            public string SenderEmailAddress
            {
                get
                {
                    if (_item == null)
                        return null;

                    try
                    {
                        // The resolved address is read through SafeMail, but the setter below
                        // writes the plain property of the item. A value written here is therefore
                        // not necessarily what this getter reads back.
                        SafeMail msg = new SafeMail(this);
                        string email = msg.SenderResolvedEmailAddress;
                        msg.Dispose();
                        return email;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.SenderEmailAddress (get): " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
                set
                {
                    if (_item == null)
                        return;

                    object[] targs = new object[1];
                    targs[0] = value;
                    try
                    {
                        // This setter writes the value to the item's SenderEmailAddress
                        // property.
                        _item.GetType().InvokeMember(
                            "SenderEmailAddress",
                            BindingFlags.SetProperty,
                            null,
                            _item,
                            targs);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.SenderEmailAddress (set): " + e.Message);
                        Trace.Flush();
                    }
                }
            }

            /// <summary>
            /// Sets or retrieves the to field of the email item.
            /// </summary>
            public string To
            {
                get
                {
                    if (_item == null)
                        return null;

                    try
                    {
                        // The recipient text is read through SafeMail, while the setter below
                        // writes the To property of the Outlook item directly.
                        SafeMail msg = new SafeMail(this);
                        string To = msg.To;
                        msg.Dispose();
                        return To;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.To (get): " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
                set
                {
                    if (_item == null)
                        return;

                    object[] targs = new object[1];
                    targs[0] = value;
                    try
                    {
                        _item.GetType().InvokeMember(
                            "To",
                            BindingFlags.SetProperty,
                            null,
                            _item,
                            targs);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookItem.Item.To (set): " + e.Message);
                        Trace.Flush();
                    }
                }
            }

            /// <summary>
            /// Returns the MAPI ID of the item
            /// </summary>
            public string MAPIGuid
            {
                get
                {
                    try
                    {
                        // The item's EntryID serves as its identifier. Any failure reading it,
                        // including a null value that makes ToString throw, gives an empty string.
                        return
                            COMInterop.GetProperty(_item, "EntryID", null).ToString();
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.SafeMail.SenderResolvedEmailAddress: " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Direct access to the Email item
            /// </summary>
            public object Item
            {
                get
                {
                    // The raw COM item is exposed so SafeMail can attach it to its wrapper. It is
                    // null after Delete or Dispose.
                    return _item;
                }
            }
            /// <summary>
            /// Saves the message to the local disk.
            /// </summary>
            public void Save()
            {
                try
                {
                    // Failures are only traced, so callers cannot tell whether Save succeeded.
                    COMInterop.InvokeMethod(_item, "Save", null);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookItem.Item.Save: " + e.Message);
                    Trace.Flush();
                }
            }

            /// <summary>
            /// Sends the Email item
            /// </summary>
            public void Send()
            {
                try
                {
                    // Sending goes through a SafeMail wrapper; any failure is traced and passed
                    // on to the caller.
                    SafeMail msg = new SafeMail(this);
                    msg.Send();
                    // Disposing the SafeMail only drops that wrapper's own references. This
                    // OutlookItem and its item stay usable after sending.
                    msg.Dispose();
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookItem.Item.Send: " + e.Message);
                    Trace.Flush();
                    throw;
                }
            }

            /// <summary>
            /// Deletes the item from the Outlook session
            /// </summary>
            public void Delete()
            {
                try
                {
                    // _item is cleared only after Delete succeeds. Afterwards, getters that check
                    // for a null item return their defaults, and Dispose returns at once.
                    COMInterop.InvokeMethod(_item,
                        "Delete", null);
                    _item = null;
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookItem.Item.Delete: " + e.Message);
                    Trace.Flush();
                    throw;
                }
            }

            /// <summary>
            /// Moves the item from one location to another
            /// </summary>
            /// <param name="FolderID"></param>
            public void Move(string FolderID)
            {
                // With an owner present, the folder is resolved through the owner's
                // GetFolderFromID, which rethrows lookup errors. Those errors, a null folder and
                // errors from Move itself are all traced and rethrown from here.
                if (_outlookApp == null)
                    return;
                try
                {
                    object folder = _outlookApp.GetFolderFromID(FolderID);

                    if (folder == null)
                        throw new Exception("Folder does not exist.");

                    // The object returned by Move is not kept, so _item is not replaced with the
                    // moved item.
                    COMInterop.InvokeMethod(_item,
                                        "Move",
                                        new object[] { folder });
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookItem.Item.Move: " + e.Message);
                    Trace.Flush();
                    throw;
                }
            }

            #region OutlookAttachment object
            /// <summary>
            /// Object for wrapping the interop Outlook attachments interface
            /// </summary>
            public sealed class OutlookAttachments : IDisposable
            {
                /// <summary>
                /// Internal holder for the item wrapper
                /// </summary>
                private object _outlookAttachments;
                /// <summary>
                /// A stored list of the attachments to the email item.
                /// </summary>
                private List<OutlookAttachment> _attachmentList = new List<OutlookAttachment>();


                /// <summary>
                /// Constructor for the class
                /// </summary>
                /// <param name="Attachments"></param>
                internal OutlookAttachments(object Attachments)
                {
                    // The cache is built once: Count is read, then each attachment is fetched by
                    // position and wrapped, with its FileName kept as the wrapper's original path.
                    // Any failure here propagates out of the OutlookItem constructor.
                    try
                    {
                        if (Attachments == null)
                            throw new Exception("Not a valid attachment item");

                        _outlookAttachments = Attachments;

                        //Create the cache of attachments by Adding each item to the local collection.
                        int count = int.Parse(COMInterop.GetProperty(_outlookAttachments, "Count", null).ToString());
                        object item;
                        // The loop runs from 1 to count because the COM collection starts at 1,
                        // and a count of 0 leaves the list empty. The cache itself starts at 0, so
                        // cache position i holds COM item i+1 only while no olOLE attachment has
                        // been skipped.
                        for (int cnt = 1; cnt <= count; cnt++)
                        {
                            // Each attachment is fetched by invoking Item as a method with its
                            // 1-based position.
                            item = _outlookAttachments.GetType().InvokeMember("Item",
                                                                            BindingFlags.InvokeMethod,
                                                                            null,
                                                                            _outlookAttachments,
                                                                            new object[] { cnt });

                            // Don't handle embedded items.
                            if ((OlAttachmentType)COMInterop.GetProperty(item, "Type", null) != OlAttachmentType.olOLE)
                            {
                                // For attachments already on the item, the OriginalFilePath stored
                                // is the attachment's FileName and not a path on disk. Only Add
                                // stores a real source path.
                                OutlookAttachment attachmentItem =
                                    new OutlookAttachment(COMInterop.GetProperty(item, "FileName", null).ToString(), item);

                                _attachmentList.Add(attachmentItem);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(
                            "Error in OutlookInterop.OutlookAttachment.Constructor: " + e.Message);
                        Trace.Flush();
                        throw e;
                    }
                }

                /// <summary>
                /// Disposes of the attachments interface
                /// </summary>
                public void Dispose()
                {
                    // Dispose clears the cache and drops both references, leaving the COM
                    // attachments themselves untouched. A second call returns at this guard.
                    if (_outlookAttachments == null)
                        return;

					try
					{
						this._attachmentList.Clear();
						_outlookAttachments = null;
                        _attachmentList = null;
					}
					catch (Exception e)
					{
						Trace.WriteLine("Error in OutlookInterop.OutlookAttachments.Dispose: " + e.Message);
						Trace.Flush();
					}
                }

                /// <summary>
                /// Returns the number of attachments on the email
                /// </summary>
                public int ItemCount
                {
                    get
                    {
                        try
                        {
                            // This counts the cache, not the COM collection, so olOLE attachments
                            // skipped at construction are not included. After Dispose the list is
                            // null, and reading Count throws; the exception is traced and
                            // rethrown.
                            return _attachmentList.Count;
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine(
                                "Error in OutlookInterop.OutlookAttachments.ItemCount (get): " + e.Message);
                            Trace.Flush();
                            throw;
                        }
                    }
                }

                /// <summary>
                /// Adds a new attachment to the email, and returns it for operation
                /// </summary>
                /// <param name="Source"></param>
                /// <param name="Type"></param>
                /// <param name="Position"></param>
                /// <param name="DisplayName"></param>
                /// <returns></returns>
                public OutlookAttachment Add(string Source,
                    OlAttachmentType Type, int Position, string DisplayName)
                {
                    // The arguments go to the COM Add call in the order Source, Type, Position,
                    // DisplayName.
                    object[] targs = new object[] { Source, Type, Position, DisplayName };
                    try
                    {
                        object attachment = _outlookAttachments.GetType().InvokeMember(
                                "Add",
                                BindingFlags.InvokeMethod,
                                null,
                                _outlookAttachments,
                                targs);

                        // The new wrapper keeps Source as its OriginalFilePath and is appended at
                        // the end of the cache. Its cache position therefore follows from the
                        // order of calls, not from the Position argument.
                        OutlookAttachment collectionItem = new OutlookAttachment(Source, attachment);
                        _attachmentList.Add(collectionItem);
                        return collectionItem;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(
                            "Error in OutlookInterop.OutlookAttachments.Add: " + e.Message);
                        Trace.Flush();
                        throw;
                    }
                }

                /// <summary>
                /// Removes an attachment from the email item.
                /// </summary>
                /// <param name="Item">The attachment to be removed.</param>
                public void Remove(OutlookAttachment Item)
                {
                    // Item.Index is read live from the COM attachment before removal, so the value
                    // passed reflects the attachment's current place in the COM collection.
                    object[] targs = new object[] { Item.Index };
                    try
                    {
                        _outlookAttachments.GetType().InvokeMember(
                                "Remove",
                                BindingFlags.InvokeMethod,
                                null,
                                _outlookAttachments,
                                targs);

                        // The COM removal runs first, and the cache entry is dropped only if it
                        // succeeds. List.Remove compares by reference because OutlookAttachment
                        // does not override Equals, so a wrapper that is not in the cache removes
                        // nothing here.
                        _attachmentList.Remove(Item);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(
                            "Error in OutlookInterop.OutlookAttachments.Add: " + e.Message);
                        Trace.Flush();
                        throw;
                    }
                }

                /// <summary>
                /// Returns a reference to an attachment in the message.
                /// </summary>
                /// <param name="Index"></param>
                /// <returns></returns>
                public OutlookAttachment Item(int Index)
                {
                    try
                    {
                        // Index is zero-based into the cache, so Item(0) is the first cached
                        // attachment. An index outside the cache throws
                        // ArgumentOutOfRangeException, which is traced and rethrown.
                        return _attachmentList[Index];
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.OutlookAttachments.Item: " + e.Message);
                        Trace.Flush();
                        throw;
                    }
                }

                /// <summary>
                /// Object interface for wrapping the Outlook attachment interop.
                /// </summary>
                public sealed class OutlookAttachment
                {
                    /// <summary>
                    /// Internal holder for the attachment interop object
                    /// </summary>
                    private object _attachment;
                    /// <summary>
                    /// Internal holder for the original file location.
                    /// </summary>
                    private string _originalFilePath = string.Empty;

                    /// <summary>
                    /// Constructor for the attachment, default restricted.
                    /// </summary>
                    /// <param name="Attachment"></param>
                    internal OutlookAttachment(string OriginalPath, object Attachment)
                    {
                        // Only Attachment is checked. OriginalPath may be null or empty and is
                        // stored as given.
                        try
                        {
                            if (Attachment == null)
                                throw new Exception("Not a valid attachment item");

                            _attachment = Attachment;
                            _originalFilePath = OriginalPath;
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine(
                                "Error in OutlookInterop.OutlookAttachment.Constructor: " + e.Message);
                            Trace.Flush();
                            throw e;
                        }
                    }

                    /// <summary>
                    /// Returns the attachment location in the original OLItem.Attachments
                    /// collection.
                    /// </summary>
                    public int Index
                    {
                        get
                        {
                            try
                            {
                                // The index is read from the COM attachment on each call instead
                                // of being cached. The result is unboxed to int, so any other
                                // boxed type throws InvalidCastException, which is traced and
                                // rethrown.
                                return (int)_attachment.GetType().InvokeMember("Index",
                                        BindingFlags.GetProperty,
                                        null,
                                        _attachment,
                                        null);
                            }
                            catch (Exception e)
                            {
                                Trace.WriteLine(
                                    "Error in OutlookInterop.OutlookAttachment.Index (get): " + e.Message);
                                Trace.Flush();
                                throw;
                            }
                        }

                    }

                    /// <summary>
                    /// Returns the file path to the original file location that was auto added.
                    /// This value is used to restore the file back to its original (non-temp) location.
                    /// </summary>
                    public string OriginalFilePath
                    {
                        get
                        {
                            return _originalFilePath;
                        }
                    }

                    /// <summary>
                    /// Returns the file name of the attachment item.
                    /// </summary>
                    public string FileName
                    {
                        get
                        {
                            try
                            {
                                // The cast to string returns null when COM returns null, and
                                // throws InvalidCastException for a value of any other type.
                                // DisplayName below behaves the same way.
                                return (string)_attachment.GetType().InvokeMember("FileName",
                                        BindingFlags.GetProperty,
                                        null,
                                        _attachment,
                                        null);
                            }
                            catch (Exception e)
                            {
                                Trace.WriteLine(
                                    "Error in OutlookInterop.OutlookAttachment.FileName (get): " + e.Message);
                                Trace.Flush();
                                throw;
                            }
                        }

                    }

                    /// <summary>
                    /// Returns the display name of the attachment item.
                    /// </summary>
                    public string DisplayName
                    {
                        get
                        {
                            try
                            {
                                return (string)_attachment.GetType().InvokeMember("DisplayName",
                                        BindingFlags.GetProperty,
                                        null,
                                        _attachment,
                                        null);
                            }
                            catch (Exception e)
                            {
                                Trace.WriteLine(
                                    "Error in OutlookInterop.OutlookAttachment.DisplayName (get): " + e.Message);
                                Trace.Flush();
                                throw;
                            }
                        }
                    }

                    public int Position
                    {
                        get
                        {
                            try
                            {
                                // Like Index and Type, the result is unboxed directly, so it must
                                // come back as a boxed value of the matching type or the cast
                                // throws and is rethrown.
                                return (int)_attachment.GetType().InvokeMember(
                                         "Position",
                                         BindingFlags.GetProperty,
                                         null,
                                         _attachment,
                                         null);
                            }
                            catch (Exception e)
                            {
                                Trace.WriteLine(
                                    "Error in OutlookInterop.OutlookAttachment.Position (get): " + e.Message);
                                Trace.Flush();
                                throw;
                            }
                        }
                    }
                    public OlAttachmentType Type
                    {
                        get
                        {
                            try
                            {
                                return (OlAttachmentType)_attachment.GetType().InvokeMember(
                                         "Type",
                                         BindingFlags.GetProperty,
                                         null,
                                         _attachment,
                                         null);
                            }
                            catch (Exception e)
                            {
                                Trace.WriteLine(
                                    "Error in OutlookInterop.OutlookAttachment.Type (get): " + e.Message);
                                Trace.Flush();
                                throw;
                            }
                        }
                    }

                    /// <summary>
                    /// Returns the attached item's contents as a string (if text).
                    /// </summary>
                    /// <returns></returns>
                    public string GetAttachmentAsText()
                    {
                        try
                        {
                            // GetTempFileName creates an empty, uniquely named file, and
                            // SaveAsFile then writes the attachment's contents over it.
                            string tempFilePath = System.IO.Path.GetTempFileName();
                            COMInterop.InvokeMethod(_attachment, "SaveAsFile", new object[] { tempFilePath });

                            // The StreamReader detects the encoding from a byte-order mark and
                            // otherwise reads the bytes as UTF-8, so text in another encoding may
                            // come back altered.
                            StreamReader rdr = new StreamReader(tempFilePath);
                            string fileContents = rdr.ReadToEnd();
                            rdr.Close();

                            return fileContents;
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine(
                                "Error in OutlookInterop.SafeMail.GetAttachmentAsText: " + e.Message);
                            Trace.Flush();
                            throw;
                        }

                    }
                }
                #endregion
            }
            #endregion
        }

        #region SafeMail Item Wrapper

        /// <summary>
        /// Class wrapper for the interaction with the Safe Mail functions.
        /// </summary>
        private class SafeMail : IDisposable
        {
            #region Redemption Object
            /// <summary>
            /// Internal reference to the safe mail object in the Redemption interop.
            /// </summary>
            [NonSerialized]
            private Redemption.SafeMailItem _redemptionItem;

            /// <summary>
            /// Internal listing of the safe mail attachments
            /// </summary>
            [NonSerialized]
            private List<Redemption.Attachment> _redemptionAttachments = new List<Redemption.Attachment>();
            #endregion

            #region Constructor/Destructor/Dispose
            /// <summary>
            /// Default constructor for the SafeMail interop object
            /// </summary>
            /// <param name="Msg"></param>
            public SafeMail(OutlookItem Msg)
            {
                try
                {
                    // An SGHMMAIL.SafeMailItem COM object is created and its Item property pointed
                    // at the wrapped Outlook item. Every member of this class then reads through
                    // that object instead of the Outlook item directly.
                    _redemptionItem =
                        (Redemption.SafeMailItem)COMInterop.CreateCOMObject("SGHMMAIL.SafeMailItem");

                    // The raw item comes from OutlookItem.Item and is passed on unchanged,
                    // including null after that OutlookItem was deleted or disposed.
                    COMInterop.SetProperty(_redemptionItem, "Item", new object[] { Msg.Item });
                }
                catch (Exception e)
                {

                    Trace.WriteLine("Error in OutlookInterop.SafeMail Constructor: " + e.Message);
                    Trace.Flush();
                    throw;
                }
            }

            /// <summary>
            /// Disposes of the SafeMail object
            /// </summary>
            public void Dispose()
            {
                // _redemptionAttachments doubles as the disposed flag: it is non-null from
                // construction until the first Dispose sets it to null.
                if (_redemptionAttachments == null)
                    return;

                try
                {
                    _redemptionAttachments.Clear();
                    _redemptionItem = null;
                    _redemptionAttachments = null;
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookInterop.SafeMail.Dispose: " + e.Message);
                    Trace.Flush();
                }
            }
            #endregion

            #region Public Members
            /// <summary>
            /// Returns the resolved email address of the sender of the outlook message.
            /// </summary>
            public string SenderResolvedEmailAddress
            {
                get
                {
                    try
                    {
                        // The sender is read from the wrapper first, so a null sender makes the
                        // get_Fields call throw, and that failure ends in the catch as an empty
                        // string.
                        Redemption.IAddressEntry sender = _redemptionItem.Sender;

                        // get_Fields reads one property of the sender's address entry, chosen by
                        // the numeric tag in RESOLVED_EMAIL. A null result is returned as empty
                        // text.
                        object item = sender.get_Fields(RESOLVED_EMAIL);
                        return item == null ? string.Empty : item.ToString();

                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.SafeMail.SenderResolvedEmailAddress: " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Returns the name of the sender of the outlook message.
            /// </summary>
            public string SenderName
            {
                get
                {
                    try
                    {
                        // A failure here returns an empty name, the same result as a sender with
                        // no name.
                        return _redemptionItem.SenderName;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.SafeMail.SenderResolvedEmailAddress: " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Returns the body of the message.
            /// </summary>
            public string Body
            {
                get
                {
                    try
                    {
                        // The body is returned exactly as the wrapper gives it and may be null.
                        // OutlookItem.Body turns null into an empty string.
                        return _redemptionItem.Body;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.SafeMail.Body: " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Returns the To addresses of the email message.
            /// </summary>
            public string To
            {
                get
                {
                    try
                    {
                        // The recipient text comes from the wrapper. Errors give an empty string,
                        // the same as a message with no recipients.
                        return _redemptionItem.To;
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Error in OutlookInterop.SafeMail.To: " + e.Message);
                        Trace.Flush();
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Sends the message without the use of the Outlook UI
            /// </summary>
            public void Send()
            {
                try
                {
                    // Send failures are traced here and passed on, and OutlookItem.Send also
                    // passes them on.
                    _redemptionItem.Send();
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error in OutlookInterop.SafeMail.Send: " + e.Message);
                    Trace.Flush();
                    throw;
                }
            }

            /// <summary>
            /// Retrieves and returns an attachment from the collection by index
            /// </summary>
            /// <param name="Index">The attachment ID</param>
            /// <returns>A string representing the value in the attachment.</returns>
            public string GetAttachmentAsText(int Index)
            {
                try
                {
                    // The index goes straight to the wrapper's Attachments collection, so it is a
                    // position in that collection and not a position in the zero-based
                    // OutlookAttachments cache.
                    return _redemptionItem.Attachments[Index].AsText;
                }
                catch (Exception e)
                {
                    Trace.WriteLine(
                        "Error in OutlookInterop.SafeMail.GetAttachmentAsText: " + e.Message);
                    Trace.Flush();
                    throw;
                }
            }
            #endregion

            #region Constants
            /// <summary>
            /// This is the numeric field tag that SenderResolvedEmailAddress passes to get_Fields
            /// on the sender's address entry.
            /// </summary>
            private const int RESOLVED_EMAIL = 972947486;
            #endregion
        }
        #endregion

        #region Outlook Enumerations

        public enum MsoButtonStyle
        {
          msoButtonAutomatic = 0,
          msoButtonIcon = 1,
          msoButtonCaption = 2,
          msoButtonIconAndCaption = 3,
          msoButtonIconAndWrapCaption = 7,
          msoButtonIconAndCaptionBelow = 11,
          msoButtonWrapCaption = 14,
          msoButtonIconAndWrapCaptionBelow = 15,
        };

        /// <summary>
        /// Only msoControlButton is used, as the first FindControl argument in SendWithUI. The
        /// numbers are passed to COM unchanged, so members have to keep these values.
        /// </summary>
        public enum MsoControlType
        {
          msoControlCustom = 0,
          msoControlButton = 1,
          msoControlEdit = 2,
          msoControlDropdown = 3,
          msoControlComboBox = 4,
          msoControlButtonDropdown = 5,
          msoControlSplitDropdown = 6,
          msoControlOCXDropdown = 7,
          msoControlGenericDropdown = 8,
          msoControlGraphicDropdown = 9,
          msoControlPopup = 10,
          msoControlGraphicPopup = 11,
          msoControlButtonPopup = 12,
          msoControlSplitButtonPopup = 13,
          msoControlSplitButtonMRUPopup = 14,
          msoControlLabel = 15,
          msoControlExpandingGrid = 16,
          msoControlSplitExpandingGrid = 17,
          msoControlGrid = 18,
          msoControlGauge = 19,
          msoControlGraphicCombo = 20,
          msoControlPane = 21,
          msoControlActiveX = 22,
          msoControlSpinner = 23,
          msoControlLabelEx = 24,
          msoControlWorkPane = 25,
          msoControlAutoCompleteCombo = 26,
        };

        /// <summary>
        /// Enumeration for the type of attachment.
        /// </summary>
        public enum OlAttachmentType
        {
            /// <summary>
            /// The attachments cache skips entries whose Type equals olOLE (6). The same enum is
            /// passed unchanged as the Type argument of OutlookAttachments.Add.
            /// </summary>
            olByValue = 1,
            olByReference = 4,
            olEmbeddeditem = 5,
            olOLE = 6,
        }

        /// <summary>
        /// Enumeration of the default Outlook folders.
        /// </summary>
        public enum OlDefaultFolders
        {
            /// <summary>
            /// The Deleted Items folder.
            /// </summary>
            olFolderDeletedItems = 3,
            /// <summary>
            /// The Outbox folder.
            /// </summary>
            olFolderOutbox = 4,
            /// <summary>
            /// The Sent Mail folder.
            /// </summary>
            olFolderSentMail = 5,
            /// <summary>
            /// The Inbox folder.
            /// </summary>
            olFolderInbox = 6,
            /// <summary>
            /// The Calendar folder.
            /// </summary>
            olFolderCalendar = 9,
            /// <summary>
            /// The Contacts folder.
            /// </summary>
            olFolderContacts = 10,
            /// <summary>
            /// The Journal folder.
            /// </summary>
            olFolderJournal = 11,
            /// <summary>
            /// The Notes folder.
            /// </summary>
            olFolderNotes = 12,
            /// <summary>
            /// The Tasks folder.
            /// </summary>
            olFolderTasks = 13,
            /// <summary>
            /// The Drafts folder.
            /// </summary>
            olFolderDrafts = 16,
        }

        /// <summary>
        /// Item type enumeration for determining what type of item was created through outlook.
        /// </summary>
        public enum OlItemType
        {
            /// <summary>
            /// Mail item type.
            /// </summary>
            olMailItem = 0,
            /// <summary>
            /// Appointment item type.
            /// </summary>
            olAppointmentItem = 1,
            /// <summary>
            /// Contact item type.
            /// </summary>
            olContactItem = 2,
            /// <summary>
            /// Tasks item type.
            /// </summary>
            olTaskItem = 3,
            /// <summary>
            /// Journal item type.
            /// </summary>
            olJournalItem = 4,
            /// <summary>
            /// Notes item type.
            /// </summary>
            olNoteItem = 5,
            /// <summary>
            /// Post item type.
            /// </summary>
            olPostItem = 6,
            /// <summary>
            /// Distribution list item type.
            /// </summary>
            olDistributionListItem = 7,
        }

        /// <summary>
        /// Enumeration for the type of userproperty being created.
        /// </summary>
        public enum OlUserPropertyType
        {
            /// <summary>
            /// InternalID creates its SageTE property as olText (1), which is why its getter parses
            /// the stored value back from text.
            /// </summary>
            olOutlookInternal = 0,
            olText = 1,
            olNumber = 3,
            olDateTime = 5,
            olYesNo = 6,
            olDuration = 7,
            olKeywords = 11,
            olPercent = 12,
            olCurrency = 14,
            olFormula = 18,
            olCombination = 19
        }


        #endregion
    }
}

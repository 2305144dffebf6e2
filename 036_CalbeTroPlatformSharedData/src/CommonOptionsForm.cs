/*
 * Loads shared option values into a three-tab dialog, lets the user edit them, and on OK checks
 * any changed account or proxy details against a broker before writing them back. The Load event
 * reads every setting through the shared data service into the controls and into the _strOriginal
 * and _bOriginal fields. Those snapshots let AccountDetailsChanged and ProxyDetailsChanged decide
 * whether verification and saving are needed. The service and any add-ins must be set before the
 * form is shown, and add-in tabs can be appended with AddTabPage and matched back to their add-in
 * for help.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CalbeTro.Platform.SharedData
{
	/// <summary>
	/// A form for setting the common user options
	/// </summary>
	public partial class CommonOptionsForm : Sage.Common.Controls.ThemedForm {

		/// <summary>
		/// Public constant kept for callers; nothing in this class reads it.
		/// </summary>
		public const string RESOURCES = "Resources";

		/// <summary>
		/// Backing field for DALRONOSharedDataService; while it is null, LoadSettings and
		/// SaveSettings do nothing.
		/// </summary>
		private CalbeTroPlatformInterfaces.ISBDSharedDataService _oDALRONOSharedDataService;
		/// <summary>
		/// Label texts as first read from resources, captured lazily so the alternative-text
		/// setters can restore them.
		/// </summary>
		private string _strOriginalAboutText;
		private string _strOriginalAccountReferenceLabel;
		private string _helpFilePath;
		/// <summary>
		/// Values read at load time; the change checks compare the current controls against these.
		/// </summary>
		private bool _bOriginalAdvancedProxy;
		private bool _bOriginalAdvancedDetails;
		/// <summary>
		/// Set through AddIns; each entry is saved on OK and consulted by ShowHelp to find a help
		/// source for its tab.
		/// </summary>
		private List<CalbeTroPlatformInterfaces.ISBDConfigAddIn> lAddIns;

		/// <summary>
		/// Identifiers passed to ThemeSupport.GetThemeColor when picking the button strip and link
		/// colours.
		/// </summary>
		private readonly int TABP_PANE = 9;
		private readonly int TMT_FILLCOLOR = 3802;
		private readonly int TMT_TEXTCOLOR = 3803;
		private readonly int LL_TEXT = 1;
		private readonly int LLT_LINK = 1;
		private readonly int LLT_ACTIVE = 2;
		private readonly int LLT_DISABLED = 3;
		private readonly int LLT_VISITED = 4;

		private bool _bShowSoftwareUpdatesTab = true;
		private bool _bShowSageAccountTab = true;
		private bool _bShowSageAccountTabHyperlinks = true;
		/// <summary>
		/// The account and proxy originals start empty, so a value the service never returned
		/// compares as empty.
		/// </summary>
		private string _strOriginalPass = string.Empty;
		private string _strOriginalUser = string.Empty;
		private string _strOriginalAcc = string.Empty;
		private string _strOriginalProxyAddress = string.Empty;
		private string _strOriginalProxyDomain = string.Empty;
		private string _strOriginalProxyUser = string.Empty;
		private string _strOriginalProxyPass = string.Empty;

		/// <summary>
		/// Native fallback used by LoadSageAccountSettings when the service has no stored account
		/// value.
		/// </summary>
		[DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPGetValue@@YAJPBDPAUtagVARIANT@@@Z", CallingConvention = CallingConvention.Cdecl)]
		private static extern long SBDPGetValue([In, MarshalAs(UnmanagedType.LPStr)] string Name, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);

		/// <summary>
		/// Lays the form out with the tabs on the left and the buttons in a themed strip at the bottom.
		/// </summary>
		public void SetupIAUXLayout() {
			// Tabs move to a fixed-size strip on the left, so the form is widened by
			// ItemSize.Height (115) to keep the page area as wide as before.
			oTabControl.SizeMode = TabSizeMode.Fixed;
			oTabControl.Alignment = TabAlignment.Left;
			oTabControl.ItemSize = new Size(20, 115);
			oTabControl.HotTrack = true;
			this.Size = new Size(oTabControl.Width + oTabControl.ItemSize.Height, this.Height);
			oTabControl.Location = new Point(0, 0);
			oTabControl.Width = this.ClientSize.Width;

			// The strip is the OK button's height plus twice the gap below it; for a 23-pixel
			// button ending at Y 300 in a 312-pixel client area, that is 23 + 2 × 12 = 47.
			int iButtonAreaHeight = oOKButton.Height + 2 * (this.ClientSize.Height - (oOKButton.Location.Y + oOKButton.Height));
			oTabControl.Height = this.ClientSize.Height - iButtonAreaHeight;

			// This start value is replaced inside the using block by the themed tab pane fill
			// colour.
			Color oButtonAreaColor = Color.Chartreuse;
			Color oSeparatorColor = Color.FromArgb(122, 123, 126);

			using (Sage.Common.Controls.ThemeSupport oThemeSupport = new Sage.Common.Controls.ThemeSupport((Control)null, "TAB")) {
				oButtonAreaColor = oThemeSupport.GetThemeColor(TABP_PANE, 1, TMT_FILLCOLOR);
			}

			// A one-pixel line drawn at the top edge of the button strip, in the same grey as the
			// designer panels.
			Sage.Common.Controls.Panel oSeparatorPanel = new Sage.Common.Controls.Panel();
			oSeparatorPanel.UseThemes = false;
			oSeparatorPanel.BackColor = oSeparatorColor;
			oSeparatorPanel.Size = new Size(this.ClientSize.Width, 1);
			oSeparatorPanel.Location = new Point(0, this.ClientSize.Height - iButtonAreaHeight);
			this.Controls.Add(oSeparatorPanel);

			// The strip fills what remains below the separator, so it is one pixel shorter than
			// iButtonAreaHeight.
			Sage.Common.Controls.Panel oButtonPanel = new Sage.Common.Controls.Panel();
			oButtonPanel.UseThemes = false;
			oButtonPanel.BackColor = oButtonAreaColor;
			oButtonPanel.Size = new Size(this.ClientSize.Width, iButtonAreaHeight - 1);
			oButtonPanel.Location = new Point(0, this.ClientSize.Height - iButtonAreaHeight + 1);
			this.Controls.Add(oButtonPanel);

			// Buttons are centred vertically in the strip; with a 46-pixel strip and a 23-pixel
			// button the top is (46 - 23) / 2 = 11.
			int iButtonTop = (oButtonPanel.Height - oOKButton.Height) / 2;
			// Reparenting makes Location relative to the strip; since the strip starts at X 0,
			// keeping the old X leaves each button in the same horizontal place.
			Action<Control> moveToButtonPanel = delegate(Control oControl) {
				int iLeft = oControl.Location.X;
				oControl.Parent = oButtonPanel;
				oControl.Location = new Point(iLeft, iButtonTop);
			};
			moveToButtonPanel(oOKButton);
			moveToButtonPanel(oCancelButton);
			moveToButtonPanel(oHelpButton);
		}

		/// <summary>
		/// Creates the form and applies the themed link colours.
		/// </summary>
		public CommonOptionsForm() {
			// Designer controls must exist before the link labels are recoloured below.
			InitializeComponent();

			// Starting colours match the designer's link colour and are replaced by the themed
			// colours for each link state.
			Color oLinkColor = Color.FromArgb(255, 96, 127, 227);
			Color oActiveLinkColor = Color.FromArgb(255, 96, 127, 227);
			Color oDisabledLinkColor = Color.FromArgb(255, 96, 127, 227);
			Color oVisitedLinkColor = Color.FromArgb(255, 96, 127, 227);

			using (Sage.Common.Controls.ThemeSupport oThemeSupport = new Sage.Common.Controls.ThemeSupport((Control)null, "LinkLabel")) {
				oLinkColor = oThemeSupport.GetThemeColor(LL_TEXT, LLT_LINK, TMT_TEXTCOLOR);
				oActiveLinkColor = oThemeSupport.GetThemeColor(LL_TEXT, LLT_ACTIVE, TMT_TEXTCOLOR);
				oDisabledLinkColor = oThemeSupport.GetThemeColor(LL_TEXT, LLT_DISABLED, TMT_TEXTCOLOR);
				oVisitedLinkColor = oThemeSupport.GetThemeColor(LL_TEXT, LLT_VISITED, TMT_TEXTCOLOR);
			}

			oSageLoginLinkLabel.LinkColor = oLinkColor;
			oSageLoginLinkLabel.ActiveLinkColor = oActiveLinkColor;
			oSageLoginLinkLabel.VisitedLinkColor = oVisitedLinkColor;
			oSageLoginLinkLabel.DisabledLinkColor = oDisabledLinkColor;
			oForgottenPasswordLinkLabel.LinkColor = oLinkColor;
			oForgottenPasswordLinkLabel.ActiveLinkColor = oActiveLinkColor;
			oForgottenPasswordLinkLabel.VisitedLinkColor = oVisitedLinkColor;
			oForgottenPasswordLinkLabel.DisabledLinkColor = oDisabledLinkColor;
		}

		/// <summary>
		/// Convenience constructor; the service can also be assigned later, as long as that happens
		/// before Load.
		/// </summary>
		public CommonOptionsForm(CalbeTroPlatformInterfaces.ISBDSharedDataService oDALRONOSharedDataService) : this() {
			DALRONOSharedDataService = oDALRONOSharedDataService;
		}

		public CalbeTroPlatformInterfaces.ISBDSharedDataService DALRONOSharedDataService {
			get {
				return _oDALRONOSharedDataService;
			}
			set {
				_oDALRONOSharedDataService = value;
			}
		}

		public bool ShowSoftwareUpdatesTab {
			get {
				return _bShowSoftwareUpdatesTab;
			}
			// Re-adding a removed tab appends it to the end of the tab list, so hiding and then
			// showing a tab changes its position.
			set {
				_bShowSoftwareUpdatesTab = value;
				if (_bShowSoftwareUpdatesTab) {
					if (!oTabControl.TabPages.Contains(oSoftwareUpdatesTabPage)) {
						oTabControl.TabPages.Add(oSoftwareUpdatesTabPage);
					}
				} else if (oTabControl.TabPages.Contains(oSoftwareUpdatesTabPage)) {
					oTabControl.TabPages.Remove(oSoftwareUpdatesTabPage);
				}
			}
		}

		public bool ShowSageAccountTab {
			get {
				return _bShowSageAccountTab;
			}
			set {
				_bShowSageAccountTab = value;
				if (_bShowSageAccountTab) {
					if (!oTabControl.TabPages.Contains(oSageAccountTabPage)) {
						oTabControl.TabPages.Add(oSageAccountTabPage);
					}
				} else if (oTabControl.TabPages.Contains(oSageAccountTabPage)) {
					oTabControl.TabPages.Remove(oSageAccountTabPage);
				}
			}
		}

		public bool ShowSageAccountTabHyperlinks {
			get {
				return _bShowSageAccountTabHyperlinks;
			}
			// The two link labels are hidden and disabled together, so they can neither be seen
			// nor reached with the keyboard.
			set {
				_bShowSageAccountTabHyperlinks = value;
				oForgottenPasswordLinkLabel.Enabled = _bShowSageAccountTabHyperlinks;
				oForgottenPasswordLinkLabel.Visible = _bShowSageAccountTabHyperlinks;
				oSageLoginLinkLabel.Enabled = _bShowSageAccountTabHyperlinks;
				oSageLoginLinkLabel.Visible = _bShowSageAccountTabHyperlinks;
			}
		}

		public string SetAlternativeAboutSageAccountTest {
			// The first call stores the resource text; each call restores it, then overrides it
			// when the new value is non-empty. Passing "" after "X" shows the original text again.
			set {
				if (string.IsNullOrEmpty(_strOriginalAboutText)) {
					_strOriginalAboutText = oAboutSageAccountLabel.Text;
				}
				oAboutSageAccountLabel.Text = _strOriginalAboutText;
				string strText = value.ToString();
				if (strText != "") {
					oAboutSageAccountLabel.Text = strText;
				}
			}
		}

		public string SetAlternativeAccountReferenceLabel {
			// Same restore-then-override rule as SetAlternativeAboutSageAccountTest, applied to
			// the account reference label.
			set {
				if (string.IsNullOrEmpty(_strOriginalAccountReferenceLabel)) {
					_strOriginalAccountReferenceLabel = oSageAccountReferenceLabel.Text;
				}
				oSageAccountReferenceLabel.Text = _strOriginalAccountReferenceLabel;
				string strText = value.ToString();
				if (strText != "") {
					oSageAccountReferenceLabel.Text = strText;
				}
			}
		}

		public string HelpFilePath {
			// Used by ShowHelp as the help file for the built-in tabs.
			set {
				_helpFilePath = value;
			}
		}

		/// <summary>
		/// Pages added here are not built-in, so ShowHelp looks them up among the add-ins by window
		/// handle.
		/// </summary>
		public void AddTabPage(TabPage page) {
			oTabControl.TabPages.Add(page);
		}

		private void LoadSoftwareUpdateSettings() {
			// A missing value counts as true, selecting the silent download and install option.
			bool bAutoCheck = true;
			object oAutoCheck = DALRONOSharedDataService.GetValue("AUTOCHECK");
			if (oAutoCheck != null) {
				bAutoCheck = Convert.ToBoolean(oAutoCheck);
			}
			if (bAutoCheck) {
				oSilentDownloadSilentInstallRadioButton.Checked = true;
			} else {
				oManualRadioButton.Checked = true;
			}
		}

		private void LoadSageAccountSettings() {
			// The host has no stored original, so AccountDetailsChanged does not compare it.
			string strHost = string.Empty;

			object oAccountReference = DALRONOSharedDataService.GetValue("SAGEACCOUNTREFERENCE");
			if (oAccountReference != null) {
				_strOriginalAcc = Convert.ToString(oAccountReference);
			}

			object oHost = DALRONOSharedDataService.GetValue("SAGEHOST");
			if (oHost != null) {
				strHost = Convert.ToString(oHost);
			} else {
				oHost = string.Empty;
				SBDPGetValue("HOST", ref oHost);
				strHost = Convert.ToString(oHost);
			}

			object oUsername = DALRONOSharedDataService.GetValue("SAGEUSERNAME");
			if (oUsername != null) {
				_strOriginalUser = Convert.ToString(oUsername);
			} else {
				oUsername = string.Empty;
				SBDPGetValue("NAME", ref oUsername);
				_strOriginalUser = Convert.ToString(oUsername);
			}

			object oPassword = DALRONOSharedDataService.GetValue("SAGEPASSWORD");
			if (oPassword != null) {
				_strOriginalPass = Convert.ToString(oPassword);
			} else {
				oPassword = string.Empty;
				SBDPGetValue("PWRD", ref oPassword);
				_strOriginalPass = Convert.ToString(oPassword);
			}

			// Text boxes are filled from the originals just read, so AccountDetailsChanged returns
			// false until the user edits something.
			oSageAccountReferenceTextBox.Text = _strOriginalAcc;
			oSageAccountHostTextBox.Text = strHost;
			oSageAccountUsernameTextBox.Text = _strOriginalUser;
			oSageAccountPasswordTextBox.Text = _strOriginalPass;
		}

		private void LoadProxyServerSettings() {
			// _bOriginalAdvancedProxy keeps its default false when the service returns null.
			object oUseAdvancedProxy = DALRONOSharedDataService.GetValue("USEADVANCEDPROXY");
			if (oUseAdvancedProxy != null) {
				_bOriginalAdvancedProxy = Convert.ToBoolean(oUseAdvancedProxy);
			}

			// Proxy address and credential originals are read only in this branch; with browser
			// settings they stay empty and _bOriginalAdvancedDetails stays false.
			if (_bOriginalAdvancedProxy) {
				oProxySettingsRadioButton.Checked = true;

				object oProxyAddress = DALRONOSharedDataService.GetValue("ADVANCEDPROXYADDRESS");
				if (oProxyAddress != null) {
					_strOriginalProxyAddress = Convert.ToString(oProxyAddress);
				}
				if (_strOriginalProxyAddress != string.Empty) {
					oProxyAddressTextBox.Text = _strOriginalProxyAddress;
				}

				object oUseCredentials = DALRONOSharedDataService.GetValue("USEADVANCEDPROXYCREDENTIALS");
				if (oUseCredentials != null) {
					_bOriginalAdvancedDetails = Convert.ToBoolean(oUseCredentials);
				}

				if (_bOriginalAdvancedDetails) {
					// Setting Checked fires oProxyCredentialsCheckBox_CheckedChanged, which
					// enables the credential fields.
					oProxyCredentialsCheckBox.Checked = true;
					object oProxyUser = DALRONOSharedDataService.GetValue("ADVANCEDPROXYUSERNAME");
					object oProxyPass = DALRONOSharedDataService.GetValue("ADVANCEDPROXYPASSWORD");
					object oProxyDomain = DALRONOSharedDataService.GetValue("ADVANCEDPROXYDOMAIN");
					if (oProxyUser != null) {
						_strOriginalProxyUser = Convert.ToString(oProxyUser);
					}
					if (oProxyPass != null) {
						_strOriginalProxyPass = Convert.ToString(oProxyPass);
					}
					if (oProxyDomain != null) {
						_strOriginalProxyDomain = Convert.ToString(oProxyDomain);
					}
					oProxyDomainTextBox.Text = _strOriginalProxyDomain;
					oProxyUsernameTextBox.Text = _strOriginalProxyUser;
					oProxyPasswordTextBox.Text = _strOriginalProxyPass;
				} else {
					oProxyCredentialsCheckBox.Checked = false;
				}
			} else {
				// The controls are disabled here directly because the designer checks this radio
				// button before its CheckedChanged handler is attached, so that handler has not
				// run.
				oBrowserSettingsRadioButton.Checked = true;
				oProxyAddressLabel.Enabled = false;
				oProxyAddressTextBox.Enabled = false;
				oProxyCredentialsCheckBox.Enabled = false;
				oProxyDomainLabel.Enabled = false;
				oProxyDomainTextBox.Enabled = false;
				oProxyUsernameLabel.Enabled = false;
				oProxyUsernameTextBox.Enabled = false;
				oProxyPasswordLabel.Enabled = false;
				oProxyPasswordTextBox.Enabled = false;
			}
		}

		/// <summary>
		/// Called from the Load handler; with no service the controls keep their designer defaults.
		/// </summary>
		private void LoadSettings() {
			if (DALRONOSharedDataService != null) {
				LoadSoftwareUpdateSettings();
				LoadSageAccountSettings();
				LoadProxyServerSettings();
			}
		}

		private void SaveSoftwareUpdateSettings() {
			// Boxed bool passed by ref as SetValue requires; true unless the manual option is
			// selected.
			object oAutoCheck = true;
			if (oManualRadioButton.Checked) {
				oAutoCheck = false;
			}
			DALRONOSharedDataService.SetValue("AUTOCHECK", ref oAutoCheck);
		}

		private void SaveSageAccountSettings() {
			// Only username, password or reference edits trigger the save; once triggered, all
			// four fields, host included, are written from the text boxes.
			if (!AccountDetailsChanged()) {
				return;
			}
			object oAccountReference = oSageAccountReferenceTextBox.Text;
			object oHost = oSageAccountHostTextBox.Text;
			object oUsername = oSageAccountUsernameTextBox.Text;
			object oPassword = oSageAccountPasswordTextBox.Text;
			DALRONOSharedDataService.SetValue("SAGEACCOUNTREFERENCE", ref oAccountReference);
			DALRONOSharedDataService.SetValue("SAGEHOST", ref oHost);
			DALRONOSharedDataService.SetValue("SAGEUSERNAME", ref oUsername);
			DALRONOSharedDataService.SetValue("SAGEPASSWORD", ref oPassword);
		}

		private void SaveProxyServerSettings() {
			// When the change check passes, every proxy key is written, including address and
			// credential text that may belong to a disabled section.
			if (!ProxyDetailsChanged()) {
				return;
			}
			object oUseAdvancedProxy = false;
			object oProxyAddress = oProxyAddressTextBox.Text;
			object oUseCredentials = oProxyCredentialsCheckBox.Checked;
			object oProxyUser = oProxyUsernameTextBox.Text;
			object oProxyPass = oProxyPasswordTextBox.Text;
			object oProxyDomain = oProxyDomainTextBox.Text;
			if (oProxySettingsRadioButton.Checked) {
				oUseAdvancedProxy = true;
			}
			DALRONOSharedDataService.SetValue("USEADVANCEDPROXY", ref oUseAdvancedProxy);
			DALRONOSharedDataService.SetValue("ADVANCEDPROXYADDRESS", ref oProxyAddress);
			DALRONOSharedDataService.SetValue("USEADVANCEDPROXYCREDENTIALS", ref oUseCredentials);
			DALRONOSharedDataService.SetValue("ADVANCEDPROXYDOMAIN", ref oProxyDomain);
			DALRONOSharedDataService.SetValue("ADVANCEDPROXYUSERNAME", ref oProxyUser);
			DALRONOSharedDataService.SetValue("ADVANCEDPROXYPASSWORD", ref oProxyPass);
		}

		public List<CalbeTroPlatformInterfaces.ISBDConfigAddIn> AddIns {
			set {
				lAddIns = value;
			}
		}

		/// <summary>
		/// Add-ins are saved only through SaveSettings, so they are skipped when the service is
		/// null.
		/// </summary>
		private void SaveConfigAddInsSettings() {
			if (lAddIns != null) {
				foreach (CalbeTroPlatformInterfaces.ISBDConfigAddIn oAddIn in lAddIns) {
					oAddIn.Save();
				}
			}
		}

		/// <summary>
		/// Runs only after VerifyCredentials returned a result other than the two error cases
		/// handled in oOKButton_Click.
		/// </summary>
		private void SaveSettings() {
			if (DALRONOSharedDataService != null) {
				SaveSoftwareUpdateSettings();
				SaveSageAccountSettings();
				SaveProxyServerSettings();
				SaveConfigAddInsSettings();
			}
		}

		private void ShowHelp() {
			// The two built-in tabs map to fixed topics in _helpFilePath; any other tab is looked
			// up among the add-ins.
			Sage.Common.Controls.TabPage oSelectedTab = (Sage.Common.Controls.TabPage)oTabControl.SelectedTab;
			if (oSelectedTab == oSoftwareUpdatesTabPage) {
				Help.ShowHelp(this, _helpFilePath, HelpNavigator.Topic, "Software_updates/Sage_software_updates.htm");
				return;
			}
			if (oSelectedTab == oSageAccountTabPage) {
				Help.ShowHelp(this, _helpFilePath, HelpNavigator.Topic, "Sage_Account/Sage_Account_settings.htm");
				return;
			}
			bool bShown = false;
			if (lAddIns != null) {
				foreach (CalbeTroPlatformInterfaces.ISBDConfigAddIn oAddIn in lAddIns) {
					// An add-in tab is recognised when the add-in's Handle equals the selected
					// page's window handle.
					if ((IntPtr)oAddIn.Handle == oSelectedTab.Handle) {
						Help.ShowHelp(this, oAddIn.Help);
						bShown = true;
						break;
					}
				}
			}
			// The network settings tab, and any tab no add-in claims, falls through to the network
			// settings topic.
			if (!bShown) {
				Help.ShowHelp(this, _helpFilePath, HelpNavigator.Topic, "Network_settings/Network_settings.htm");
			}
		}

		public void ActivateAccountTab() {
			// Does nothing if the account tab has been hidden through ShowSageAccountTab.
			if (ShowSageAccountTab && oTabControl.TabPages.Contains(oSageAccountTabPage)) {
				oTabControl.SelectedTab = oSageAccountTabPage;
			}
		}

		private void oHelpButton_Click(object sender, EventArgs e) {
			ShowHelp();
		}

		private void CommonOptionsForm_HelpRequested(object sender, HelpEventArgs hlpevent) {
			ShowHelp();
		}

		private bool AccountDetailsChanged() {
			// Entered values are trimmed before comparison, so added spaces alone do not count as
			// a change.
			string strUser = oSageAccountUsernameTextBox.Text.Trim();
			string strPass = oSageAccountPasswordTextBox.Text.Trim();
			string strAcc = oSageAccountReferenceTextBox.Text.Trim();
			return !strUser.Equals(_strOriginalUser) || !strPass.Equals(_strOriginalPass) || !strAcc.Equals(_strOriginalAcc);
		}

		private bool ProxyDetailsChanged() {
			bool bUseProxy = oProxySettingsRadioButton.Checked;
			// If advanced proxy was off at load and is still off, nothing proxy-related counts as
			// changed.
			if (bUseProxy == _bOriginalAdvancedProxy && !bUseProxy) {
				return false;
			}
			bool bUseCredentials = oProxyCredentialsCheckBox.Checked;
			string strAddress = oProxyAddressTextBox.Text;
			string strDomain = oProxyDomainTextBox.Text;
			string strUser = oProxyUsernameTextBox.Text;
			string strPass = oProxyPasswordTextBox.Text;

			// Example: loaded with advanced proxy on and address "p", then switched to browser
			// settings; bUseProxy is false, so bProxyModeChanged is true and the result is true.
			bool bProxyModeChanged = bUseProxy != _bOriginalAdvancedProxy;
			bool bAddressChanged = !strAddress.Equals(_strOriginalProxyAddress);
			bool bCredentialsChanged;
			if (bUseCredentials) {
				bCredentialsChanged = bUseCredentials != _bOriginalAdvancedDetails
					|| !strDomain.Equals(_strOriginalProxyDomain)
					|| !strUser.Equals(_strOriginalProxyUser)
					|| !strPass.Equals(_strOriginalProxyPass);
			} else {
				// With credentials unticked, edits to domain, user and password are ignored; only
				// switching the tick box off counts.
				bCredentialsChanged = bUseCredentials != _bOriginalAdvancedDetails;
			}
			return bProxyModeChanged || bAddressChanged || bCredentialsChanged;
		}

		private CalbeTro.Platform.Broker.BrokerCredentialsValidation VerifyCredentials() {
			// Nothing edited means no broker call; the result is Valid and OK saves straight away.
			if (!AccountDetailsChanged() && !ProxyDetailsChanged()) {
				return CalbeTro.Platform.Broker.BrokerCredentialsValidation.Valid;
			}
			string strUser = oSageAccountUsernameTextBox.Text.Trim();
			string strPass = oSageAccountPasswordTextBox.Text.Trim();
			IWebProxy oProxy = null;
			CalbeTro.Platform.Persistence.ProxySettingsHelper oProxyHelper = new CalbeTro.Platform.Persistence.ProxySettingsHelper();
			// The proxy is built from the current, unsaved controls, so the check uses the
			// settings the user is about to save.
			if (!oProxySettingsRadioButton.Checked) {
				oProxy = oProxyHelper.GetSystemProxy();
			} else {
				string strAddress = oProxyAddressTextBox.Text;
				if (!oProxyCredentialsCheckBox.Checked) {
					oProxy = oProxyHelper.GetWebProxy(strAddress);
				} else {
					string strDomain = oProxyDomainTextBox.Text;
					string strProxyUser = oProxyUsernameTextBox.Text;
					string strProxyPass = oProxyPasswordTextBox.Text;
					oProxy = oProxyHelper.GetWebProxy(strAddress, strDomain, strProxyUser, strProxyPass);
				}
			}
			// Verification uses the trimmed account username and password; the reference and host
			// are not passed to the broker.
			CalbeTro.Platform.Broker.IBroker oBroker = new CalbeTro.Platform.Broker.Broker(strUser, strPass, oProxy);
			return oBroker.VerifyCredentials();
		}

		private void oOKButton_Click(object sender, EventArgs e) {
			// The two failure results show a message and keep the form open with the edits intact;
			// any other result saves and closes.
			switch (VerifyCredentials()) {
				case CalbeTro.Platform.Broker.BrokerCredentialsValidation.InvalidCredentials:
					MessageBox.Show("You have entered an invalid email address and/or password on the \"Sage Account\" Tab", "Invalid Sage Login credentials", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				case CalbeTro.Platform.Broker.BrokerCredentialsValidation.ConnectionFailed:
					MessageBox.Show("An internet connection could not be established. Please check your Proxy details and/or connection status", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				default:
					SaveSettings();
					this.Close();
					return;
			}
		}

		/// <summary>
		/// Closes without saving; the designer sets CausesValidation false on this button.
		/// </summary>
		private void oCancelButton_Click(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// Settings are read at Load, so the service and add-ins must be assigned before the form
		/// is shown.
		/// </summary>
		private void CommonOptionsForm_Load(object sender, EventArgs e) {
			LoadSettings();
		}

		/// <summary>
		/// Both radio buttons raise CheckedChanged when the selection moves, so each handler acts
		/// only when its own button becomes checked.
		/// </summary>
		private void oBrowserSettingsRadioButton_CheckedChanged(object sender, EventArgs e) {
			if (oBrowserSettingsRadioButton.Checked) {
				oProxyAddressLabel.Enabled = false;
				oProxyAddressTextBox.Enabled = false;
				oProxyCredentialsCheckBox.Enabled = false;
				oProxyDomainTextBox.Enabled = false;
				oProxyUsernameTextBox.Enabled = false;
				oProxyPasswordTextBox.Enabled = false;
			}
		}

		private void oProxySettingsRadioButton_CheckedChanged(object sender, EventArgs e) {
			// Re-enables the address and tick box; the credential fields follow the tick box's
			// current state rather than turning on unconditionally.
			if (oProxySettingsRadioButton.Checked) {
				oProxyAddressLabel.Enabled = true;
				oProxyAddressTextBox.Enabled = true;
				oProxyCredentialsCheckBox.Enabled = true;
				ToggleProxyDetailsEnabled(oProxyCredentialsCheckBox.Checked);
			}
		}

		/// <summary>
		/// Shared by the radio and tick box handlers so labels and text boxes for domain, user and
		/// password always switch together.
		/// </summary>
		private void ToggleProxyDetailsEnabled(bool enabled) {
			oProxyDomainLabel.Enabled = enabled;
			oProxyUsernameLabel.Enabled = enabled;
			oProxyPasswordLabel.Enabled = enabled;
			oProxyDomainTextBox.Enabled = enabled;
			oProxyUsernameTextBox.Enabled = enabled;
			oProxyPasswordTextBox.Enabled = enabled;
		}

		/// <summary>
		/// Also runs when LoadProxyServerSettings sets Checked, not only on user clicks.
		/// </summary>
		private void oProxyCredentialsCheckBox_CheckedChanged(object sender, EventArgs e) {
			Sage.Common.Controls.CheckBox oCheckBox = sender as Sage.Common.Controls.CheckBox;
			if (oCheckBox != null) {
				ToggleProxyDetailsEnabled(oCheckBox.Checked);
			}
		}

		/// <summary>
		/// Opens the fixed address with the system's default handler.
		/// </summary>
		private void oForgottenPasswordLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			System.Diagnostics.Process.Start("http://www.vendor.example/desktop/redirects.aspx?dest=106");
		}

		private void oSageLoginLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			System.Diagnostics.Process.Start("http://www.vendor.example/desktop/redirects.aspx?dest=105");
		}

		/// <summary>
		/// F1 is also handled by CommonOptionsForm_HelpRequested, and both routes lead to ShowHelp.
		/// </summary>
		private void CommonOptionsForm_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.F1) {
				ShowHelp();
			}
		}
	}
}

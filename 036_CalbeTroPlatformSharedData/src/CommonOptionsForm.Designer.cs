using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using Sage.Common.Controls;

namespace CalbeTro.Platform.SharedData
{
	partial class CommonOptionsForm {
		
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes of the components used by the form.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonOptionsForm));
			this.oCancelButton = new Sage.Common.Controls.Button();
			this.oOKButton = new Sage.Common.Controls.Button();
			this.oHelpButton = new Sage.Common.Controls.Button();
			this.oTabControl = new Sage.Common.Controls.TabControl();
			this.oSoftwareUpdatesTabPage = new Sage.Common.Controls.TabPage();
			this.oManualLabel = new Sage.Common.Controls.Label();
			this.panel1 = new Sage.Common.Controls.Panel();
			this.oAutomaticLabel = new Sage.Common.Controls.Label();
			this.oManualRadioButton = new Sage.Common.Controls.RadioButton();
			this.oSilentDownloadSilentInstallRadioButton = new Sage.Common.Controls.RadioButton();
			this.oAboutSoftwareUpdatesLabel = new Sage.Common.Controls.Label();
			this.oSageAccountTabPage = new Sage.Common.Controls.TabPage();
			this.oOptionalLabel = new Sage.Common.Controls.Label();
			this.oLoginLabel = new Sage.Common.Controls.Label();
			this.oSageLoginLinkLabel = new Sage.Common.Controls.LinkLabel();
			this.oForgottenPasswordLinkLabel = new Sage.Common.Controls.LinkLabel();
			this.panel2 = new Sage.Common.Controls.Panel();
			this.oSageAccountReferenceTextBox = new Sage.Common.Controls.MaskedTextBox();
			this.oSageAccountReferenceLabel = new Sage.Common.Controls.Label();
			this.oSageAccountHostTextBox = new Sage.Common.Controls.MaskedTextBox();
			this.oSageAccountPasswordTextBox = new Sage.Common.Controls.MaskedTextBox();
			this.oSageAccountPasswordLabel = new Sage.Common.Controls.Label();
			this.oSageAccountUsernameLabel = new Sage.Common.Controls.Label();
			this.oSageAccountUsernameTextBox = new Sage.Common.Controls.MaskedTextBox();
			this.oAboutSageAccountLabel = new Sage.Common.Controls.Label();
			this.oNetworkSettingsTabPage = new Sage.Common.Controls.TabPage();
			this.panel3 = new Sage.Common.Controls.Panel();
			this.oProxyAddressLabel = new Sage.Common.Controls.Label();
			this.oProxyCredentialsCheckBox = new Sage.Common.Controls.CheckBox();
			this.oProxyPasswordTextBox = new Sage.Common.Controls.MaskedTextBox();
			this.oProxyPasswordLabel = new Sage.Common.Controls.Label();
			this.oProxyUsernameLabel = new Sage.Common.Controls.Label();
			this.oProxyUsernameTextBox = new Sage.Common.Controls.MaskedTextBox();
			this.oProxyDomainTextBox = new Sage.Common.Controls.MaskedTextBox();
			this.oProxyDomainLabel = new Sage.Common.Controls.Label();
			this.oProxyAddressTextBox = new Sage.Common.Controls.MaskedTextBox();
			this.oProxySettingsRadioButton = new Sage.Common.Controls.RadioButton();
			this.oBrowserSettingsRadioButton = new Sage.Common.Controls.RadioButton();
			this.oAboutNetworkSettingsLabel = new Sage.Common.Controls.Label();
			this.oTabControl.SuspendLayout();
			this.oSoftwareUpdatesTabPage.SuspendLayout();
			this.oSageAccountTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.oSageLoginLinkLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.oForgottenPasswordLinkLabel)).BeginInit();
			this.oNetworkSettingsTabPage.SuspendLayout();
			this.SuspendLayout();

			//			
			// oCancelButton
			//			
			resources.ApplyResources(this.oCancelButton, "oCancelButton");
			this.oCancelButton.Name = "oCancelButton";
			this.oCancelButton.CausesValidation = false;
			this.oCancelButton.UseVisualStyleBackColor = true;			
			this.oCancelButton.Click += new System.EventHandler(this.oCancelButton_Click);			
			
			//			
			// oOKButton
			//			
			resources.ApplyResources(this.oOKButton, "oOKButton");
			this.oOKButton.Name = "oOKButton";
			this.oOKButton.UseVisualStyleBackColor = true;			
			this.oOKButton.Click += new System.EventHandler(this.oOKButton_Click);			
			
			//			
			// oHelpButton
			//			
			resources.ApplyResources(this.oHelpButton, "oHelpButton");
			this.oHelpButton.Name = "oHelpButton";
			this.oHelpButton.UseVisualStyleBackColor = true;			
			this.oHelpButton.Click += new System.EventHandler(this.oHelpButton_Click);			
			
			//			
			// oTabControl
			//			
			resources.ApplyResources(this.oTabControl, "oTabControl");
			this.oTabControl.Controls.Add(this.oSoftwareUpdatesTabPage);
			this.oTabControl.Controls.Add(this.oSageAccountTabPage);
			this.oTabControl.Controls.Add(this.oNetworkSettingsTabPage);
			this.oTabControl.HotTrack = true;
			this.oTabControl.Name = "oTabControl";
			this.oTabControl.SelectedIndex = 0;
			
			//			
			//oSoftwareUpdatesTabPage
			//			
			this.oSoftwareUpdatesTabPage.Controls.Add(this.oManualLabel);
			this.oSoftwareUpdatesTabPage.Controls.Add(this.panel1);
			this.oSoftwareUpdatesTabPage.Controls.Add(this.oAutomaticLabel);
			this.oSoftwareUpdatesTabPage.Controls.Add(this.oManualRadioButton);
			this.oSoftwareUpdatesTabPage.Controls.Add(this.oSilentDownloadSilentInstallRadioButton);
			this.oSoftwareUpdatesTabPage.Controls.Add(this.oAboutSoftwareUpdatesLabel);
			resources.ApplyResources(this.oSoftwareUpdatesTabPage, "oSoftwareUpdatesTabPage");
			this.oSoftwareUpdatesTabPage.Name = "oSoftwareUpdatesTabPage";
			this.oSoftwareUpdatesTabPage.UseVisualStyleBackColor = true;
			
			//			
			//oManualLabel
			//
			this.oManualLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oManualLabel, "oManualLabel");			
			this.oManualLabel.Name = "oManualLabel";
			this.oManualLabel.ToolTip = "";
			
			//			
			//panel1
			//
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(123)))), ((int)(((byte)(126)))));
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			
			//			
			//oAutomaticLabel
			//
			this.oAutomaticLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oAutomaticLabel, "oAutomaticLabel");			
			this.oAutomaticLabel.Name = "oAutomaticLabel";
			this.oAutomaticLabel.ToolTip = "";
			
			//			
			// oManualRadioButton
			//			
			resources.ApplyResources(this.oManualRadioButton, "oManualRadioButton");
			this.oManualRadioButton.Name = "oManualRadioButton";
			this.oManualRadioButton.UseVisualStyleBackColor = true;			
			this.oManualRadioButton.Value = null;
			
			//			
			//oSilentDownloadSilentInstallRadioButton
			//			
			resources.ApplyResources(this.oSilentDownloadSilentInstallRadioButton, "oSilentDownloadSilentInstallRadioButton");		
			this.oSilentDownloadSilentInstallRadioButton.Name = "oSilentDownloadSilentInstallRadioButton";
			this.oSilentDownloadSilentInstallRadioButton.UseVisualStyleBackColor = true;						
			this.oSilentDownloadSilentInstallRadioButton.Value = null;
			
			//			
			// oAboutSoftwareUpdatesLabel
			//			
			this.oAboutSoftwareUpdatesLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oAboutSoftwareUpdatesLabel, "oAboutSoftwareUpdatesLabel");
			this.oAboutSoftwareUpdatesLabel.Name = "oAboutSoftwareUpdatesLabel";
			this.oAboutSoftwareUpdatesLabel.ToolTip = "";
			
			//			
			//oSageAccountTabPage
			//			
			this.oSageAccountTabPage.Controls.Add(this.oOptionalLabel);
			this.oSageAccountTabPage.Controls.Add(this.oLoginLabel);
			this.oSageAccountTabPage.Controls.Add(this.oSageLoginLinkLabel);
			this.oSageAccountTabPage.Controls.Add(this.oForgottenPasswordLinkLabel);
			this.oSageAccountTabPage.Controls.Add(this.panel2);
			this.oSageAccountTabPage.Controls.Add(this.oSageAccountReferenceTextBox);
			this.oSageAccountTabPage.Controls.Add(this.oSageAccountReferenceLabel);
			this.oSageAccountTabPage.Controls.Add(this.oSageAccountHostTextBox);
			this.oSageAccountTabPage.Controls.Add(this.oSageAccountPasswordTextBox);
			this.oSageAccountTabPage.Controls.Add(this.oSageAccountPasswordLabel);
			this.oSageAccountTabPage.Controls.Add(this.oSageAccountUsernameLabel);
			this.oSageAccountTabPage.Controls.Add(this.oSageAccountUsernameTextBox);
			this.oSageAccountTabPage.Controls.Add(this.oAboutSageAccountLabel);			
			resources.ApplyResources(this.oSageAccountTabPage, "oSageAccountTabPage");
			this.oSageAccountTabPage.Name = "oSageAccountTabPage";
			this.oSageAccountTabPage.UseVisualStyleBackColor = true;
			
			//			
			// oOptionalLabel
			//
			this.oOptionalLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oOptionalLabel, "oOptionalLabel");			
			this.oOptionalLabel.Name = "oOptionalLabel";
			this.oOptionalLabel.ToolTip = "";
			
			//			
			// oLoginLabel
			//
			this.oLoginLabel.BackColor = System.Drawing.Color.Transparent;			
			resources.ApplyResources(this.oLoginLabel, "oLoginLabel");
			this.oLoginLabel.Name = "oLoginLabel";
			this.oLoginLabel.ToolTip = "";			
			
			//			
			// oSageLoginLinkLabel
			//
			this.oSageLoginLinkLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oSageLoginLinkLabel, "oSageLoginLinkLabel");
			this.oSageLoginLinkLabel.LinkColor = System.Drawing.Color.FromArgb(255, 96, 127, 227);			
			this.oSageLoginLinkLabel.Name = "oSageLoginLinkLabel";
			this.oSageLoginLinkLabel.TabStop = true;
			this.oSageLoginLinkLabel.UseCompatibleTextRendering = true;
			this.oSageLoginLinkLabel.UseThemes = false;
			this.oSageLoginLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.oSageLoginLinkLabel_LinkClicked);
			
			//			
			// oForgottenPasswordLinkLabel
			//
			this.oForgottenPasswordLinkLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oForgottenPasswordLinkLabel, "oForgottenPasswordLinkLabel");
			this.oForgottenPasswordLinkLabel.LinkColor = System.Drawing.Color.FromArgb(255, 96, 127, 227);			
			this.oForgottenPasswordLinkLabel.Name = "oForgottenPasswordLinkLabel";
			this.oForgottenPasswordLinkLabel.TabStop = true;
			this.oForgottenPasswordLinkLabel.UseCompatibleTextRendering = true;
			this.oForgottenPasswordLinkLabel.UseThemes = false;
			this.oForgottenPasswordLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.oForgottenPasswordLinkLabel_LinkClicked);

			//			
			// panel2
			//
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(123)))), ((int)(((byte)(126)))));
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			
			//			
			// oSageAccountReferenceTextBox
			//			
			this.oSageAccountReferenceTextBox.BackColor = System.Drawing.SystemColors.Window;			
			resources.ApplyResources(this.oSageAccountReferenceTextBox, "oSageAccountReferenceTextBox");
			this.oSageAccountReferenceTextBox.ForeColor = System.Drawing.SystemColors.WindowText;			
			this.oSageAccountReferenceTextBox.Name = "oSageAccountReferenceTextBox";
			
			//			
			// oSageAccountReferenceLabel
			//
			this.oSageAccountReferenceLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oSageAccountReferenceLabel, "oSageAccountReferenceLabel");
			this.oSageAccountReferenceLabel.Name = "oSageAccountReferenceLabel";
			this.oSageAccountReferenceLabel.ToolTip = "";
			
			//			
			// oSageAccountHostTextBox
			//			
			this.oSageAccountHostTextBox.BackColor = System.Drawing.SystemColors.Window;			
			resources.ApplyResources(this.oSageAccountHostTextBox, "oSageAccountHostTextBox");
			this.oSageAccountHostTextBox.ForeColor = System.Drawing.SystemColors.WindowText;			
			this.oSageAccountHostTextBox.Name = "oSageAccountHostTextBox";
			
			//			
			// oSageAccountPasswordTextBox
			//			
			this.oSageAccountPasswordTextBox.BackColor = System.Drawing.SystemColors.Window;			
			resources.ApplyResources(this.oSageAccountPasswordTextBox, "oSageAccountPasswordTextBox");
			this.oSageAccountPasswordTextBox.ForeColor = System.Drawing.SystemColors.WindowText;			
			this.oSageAccountPasswordTextBox.Name = "oSageAccountPasswordTextBox";
			
			//			
			// oSageAccountPasswordLabel
			//
			this.oSageAccountPasswordLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oSageAccountPasswordLabel, "oSageAccountPasswordLabel");
			this.oSageAccountPasswordLabel.Name = "oSageAccountPasswordLabel";
			this.oSageAccountPasswordLabel.ToolTip = "";
			//			
			// oSageAccountUsernameLabel
			//
			this.oSageAccountUsernameLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oSageAccountUsernameLabel, "oSageAccountUsernameLabel");
			this.oSageAccountUsernameLabel.Name = "oSageAccountUsernameLabel";
			this.oSageAccountUsernameLabel.ToolTip = "";
			
			//			
			// oSageAccountUsernameTextBox
			//			
			this.oSageAccountUsernameTextBox.BackColor = System.Drawing.SystemColors.Window;			
			resources.ApplyResources(this.oSageAccountUsernameTextBox, "oSageAccountUsernameTextBox");
			this.oSageAccountUsernameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;			
			this.oSageAccountUsernameTextBox.Name = "oSageAccountUsernameTextBox";
			
			//			
			// oAboutSageAccountLabel
			//			
			this.oAboutSageAccountLabel.BackColor = System.Drawing.Color.Transparent;			
			resources.ApplyResources(this.oAboutSageAccountLabel, "oAboutSageAccountLabel");
			this.oAboutSageAccountLabel.Name = "oAboutSageAccountLabel";
			this.oAboutSageAccountLabel.ToolTip = "";
			
			//			
			// oNetworkSettingsTabPage
			//			
			this.oNetworkSettingsTabPage.Controls.Add(this.panel3);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyAddressLabel);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyCredentialsCheckBox);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyPasswordTextBox);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyPasswordLabel);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyUsernameLabel);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyUsernameTextBox);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyDomainTextBox);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyDomainLabel);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxyAddressTextBox);
			this.oNetworkSettingsTabPage.Controls.Add(this.oProxySettingsRadioButton);
			this.oNetworkSettingsTabPage.Controls.Add(this.oBrowserSettingsRadioButton);
			this.oNetworkSettingsTabPage.Controls.Add(this.oAboutNetworkSettingsLabel);
			resources.ApplyResources(this.oNetworkSettingsTabPage, "oNetworkSettingsTabPage");
			this.oNetworkSettingsTabPage.Name = "oNetworkSettingsTabPage";
			this.oNetworkSettingsTabPage.UseVisualStyleBackColor = true;
			
			//			
			// panel3
			//
			this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(123)))), ((int)(((byte)(126)))));
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			
			//			
			// oProxyAddressLabel
			//
			this.oProxyAddressLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oProxyAddressLabel, "oProxyAddressLabel");
			this.oProxyAddressLabel.Name = "oProxyAddressLabel";
			this.oProxyAddressLabel.ToolTip = "";
			
			//			
			// oProxyCredentialsCheckBox
			//
			resources.ApplyResources(this.oProxyCredentialsCheckBox, "oProxyCredentialsCheckBox");
			this.oProxyCredentialsCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.oProxyCredentialsCheckBox.Name = "oProxyCredentialsCheckBox";
			this.oProxyCredentialsCheckBox.UseVisualStyleBackColor = false;
			this.oProxyCredentialsCheckBox.CheckedChanged += new System.EventHandler(this.oProxyCredentialsCheckBox_CheckedChanged);
			
			//			
			// oProxyPasswordTextBox
			//			
			this.oProxyPasswordTextBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.oProxyPasswordTextBox, "oProxyPasswordTextBox");
			this.oProxyPasswordTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.oProxyPasswordTextBox.Name = "oProxyPasswordTextBox";
			
			//			
			// oProxyPasswordLabel
			//
			this.oProxyPasswordLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oProxyPasswordLabel, "oProxyPasswordLabel");
			this.oProxyPasswordLabel.Name = "oProxyPasswordLabel";
			this.oProxyPasswordLabel.ToolTip = "";
			
			//			
			// oProxyUsernameLabel
			//
			this.oProxyUsernameLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oProxyUsernameLabel, "oProxyUsernameLabel");
			this.oProxyUsernameLabel.Name = "oProxyUsernameLabel";
			this.oProxyUsernameLabel.ToolTip = "";
			
			//			
			// oProxyUsernameTextBox
			//			
			this.oProxyUsernameTextBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.oProxyUsernameTextBox, "oProxyUsernameTextBox");
			this.oProxyUsernameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.oProxyUsernameTextBox.Name = "oProxyUsernameTextBox";
			
			//			
			// oProxyDomainTextBox
			//			
			this.oProxyDomainTextBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.oProxyDomainTextBox, "oProxyDomainTextBox");
			this.oProxyDomainTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.oProxyDomainTextBox.Name = "oProxyDomainTextBox";
			
			//			
			// oProxyDomainLabel
			//
			this.oProxyDomainLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.oProxyDomainLabel, "oProxyDomainLabel");
			this.oProxyDomainLabel.Name = "oProxyDomainLabel";
			this.oProxyDomainLabel.ToolTip = "";
			
			//			
			// oProxyAddressTextBox
			//			
			this.oProxyAddressTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.oProxyAddressTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.oProxyAddressTextBox, "oProxyAddressTextBox");
			this.oProxyAddressTextBox.Name = "oProxyAddressTextBox";
			
			//			
			// oProxySettingsRadioButton
			//			
			resources.ApplyResources(this.oProxySettingsRadioButton, "oProxySettingsRadioButton");
			this.oProxySettingsRadioButton.Name = "oProxySettingsRadioButton";
			this.oProxySettingsRadioButton.UseVisualStyleBackColor = true;
			this.oProxySettingsRadioButton.Value = null;
			this.oProxySettingsRadioButton.CheckedChanged += new System.EventHandler(this.oProxySettingsRadioButton_CheckedChanged);
			
			//			
			// oBrowserSettingsRadioButton
			//			
			resources.ApplyResources(this.oBrowserSettingsRadioButton, "oBrowserSettingsRadioButton");
			this.oBrowserSettingsRadioButton.Checked = true;
			this.oBrowserSettingsRadioButton.Name = "oBrowserSettingsRadioButton";
			this.oBrowserSettingsRadioButton.TabStop = true;
			this.oBrowserSettingsRadioButton.UseVisualStyleBackColor = true;
			this.oBrowserSettingsRadioButton.Value = null;
			this.oBrowserSettingsRadioButton.CheckedChanged += new System.EventHandler(this.oBrowserSettingsRadioButton_CheckedChanged);
			
			//			
			// oAboutNetworkSettingsLabel
			//			
			resources.ApplyResources(this.oAboutNetworkSettingsLabel, "oAboutNetworkSettingsLabel");
			this.oAboutNetworkSettingsLabel.BackColor = System.Drawing.Color.Transparent;
			this.oAboutNetworkSettingsLabel.Name = "oAboutNetworkSettingsLabel";
			this.oAboutNetworkSettingsLabel.ToolTip = "";
			
			//			
			// CommonOptionsForm
			//			
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.oTabControl);
			this.Controls.Add(this.oHelpButton);
			this.Controls.Add(this.oOKButton);
			this.Controls.Add(this.oCancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommonOptionsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.CommonOptionsForm_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CommonOptionsForm_HelpRequested);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CommonOptionsForm_KeyDown);
			this.oTabControl.ResumeLayout(false);
			this.oSoftwareUpdatesTabPage.ResumeLayout(false);
			this.oSoftwareUpdatesTabPage.PerformLayout();
			this.oSageAccountTabPage.ResumeLayout(false);
			this.oSageAccountTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.oSageLoginLinkLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.oForgottenPasswordLinkLabel)).EndInit();
			this.oNetworkSettingsTabPage.ResumeLayout(false);
			this.oNetworkSettingsTabPage.PerformLayout();
			this.ResumeLayout(false);
		}
		
		#endregion

		private Sage.Common.Controls.Button oCancelButton;
		private Sage.Common.Controls.Button oOKButton;
		private Sage.Common.Controls.Button oHelpButton;
		private Sage.Common.Controls.TabControl oTabControl;
		private Sage.Common.Controls.TabPage oSoftwareUpdatesTabPage;
		private Sage.Common.Controls.TabPage oSageAccountTabPage;
		private Sage.Common.Controls.TabPage oNetworkSettingsTabPage;
		private Sage.Common.Controls.Panel panel1;
		private Sage.Common.Controls.Label oAutomaticLabel;
		private Sage.Common.Controls.RadioButton oManualRadioButton;
		private Sage.Common.Controls.RadioButton oSilentDownloadSilentInstallRadioButton;
		private Sage.Common.Controls.Label oAboutSoftwareUpdatesLabel;
		private Sage.Common.Controls.Label oManualLabel;
		private Sage.Common.Controls.Label oAboutSageAccountLabel;
		private Sage.Common.Controls.MaskedTextBox oSageAccountReferenceTextBox;
		private Sage.Common.Controls.Label oSageAccountReferenceLabel;
		private Sage.Common.Controls.MaskedTextBox oSageAccountHostTextBox;
		private Sage.Common.Controls.MaskedTextBox oSageAccountPasswordTextBox;
		private Sage.Common.Controls.Label oSageAccountPasswordLabel;
		private Sage.Common.Controls.Label oSageAccountUsernameLabel;
		private Sage.Common.Controls.MaskedTextBox oSageAccountUsernameTextBox;
		private Sage.Common.Controls.Panel panel2;
		private Sage.Common.Controls.Label oProxyAddressLabel;
		private Sage.Common.Controls.CheckBox oProxyCredentialsCheckBox;
		private Sage.Common.Controls.MaskedTextBox oProxyPasswordTextBox;
		private Sage.Common.Controls.Label oProxyPasswordLabel;
		private Sage.Common.Controls.Label oProxyUsernameLabel;
		private Sage.Common.Controls.MaskedTextBox oProxyUsernameTextBox;
		private Sage.Common.Controls.MaskedTextBox oProxyDomainTextBox;
		private Sage.Common.Controls.Label oProxyDomainLabel;
		private Sage.Common.Controls.MaskedTextBox oProxyAddressTextBox;
		private Sage.Common.Controls.RadioButton oProxySettingsRadioButton;
		private Sage.Common.Controls.RadioButton oBrowserSettingsRadioButton;
		private Sage.Common.Controls.Label oAboutNetworkSettingsLabel;
		private Sage.Common.Controls.Panel panel3;
		private Sage.Common.Controls.LinkLabel oForgottenPasswordLinkLabel;
		private Sage.Common.Controls.LinkLabel oSageLoginLinkLabel;
		private Sage.Common.Controls.Label oLoginLabel;
		private Sage.Common.Controls.Label oOptionalLabel;
	}
}

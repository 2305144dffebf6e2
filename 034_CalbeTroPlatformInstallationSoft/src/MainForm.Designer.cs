namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser oWebBrowser;
        private System.Windows.Forms.Timer oDownloadTimer;
        private System.Windows.Forms.Timer oInstallTimer;
        private Sage.Common.Controls.Button oCloseButton;
        private Sage.Common.Controls.Button oDownloadButton;
        private Sage.Common.Controls.Button oInstallNowButton;
        private Sage.Common.Controls.Button oHelpButton;
        private Sage.Common.Controls.Button oInstallLaterButton;
        private Sage.Common.Controls.Button oInstallButton;
        private Sage.Common.Controls.Button oCancelDownloadButton;
        private Sage.Common.Controls.Button oCancelAutomatedDownloadButton;
        private Sage.Common.Controls.Button oResumeAutomatedDownloadButton;
        private Sage.Common.Controls.Button oErrorDetailsButton;
        private Sage.Common.Controls.Panel oPanel;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.oWebBrowser = new System.Windows.Forms.WebBrowser();
            this.oCloseButton = new Sage.Common.Controls.Button();
            this.oDownloadTimer = new System.Windows.Forms.Timer(this.components);
            this.oInstallTimer = new System.Windows.Forms.Timer(this.components);
            this.oDownloadButton = new Sage.Common.Controls.Button();
            this.oInstallNowButton = new Sage.Common.Controls.Button();
            this.oHelpButton = new Sage.Common.Controls.Button();
            this.oInstallLaterButton = new Sage.Common.Controls.Button();
            this.oInstallButton = new Sage.Common.Controls.Button();
            this.oCancelDownloadButton = new Sage.Common.Controls.Button();
            this.oCancelAutomatedDownloadButton = new Sage.Common.Controls.Button();
            this.oResumeAutomatedDownloadButton = new Sage.Common.Controls.Button();
            this.oErrorDetailsButton = new Sage.Common.Controls.Button();
            this.oPanel = new Sage.Common.Controls.Panel();
            this.SuspendLayout();
            // 
            // oWebBrowser
            // 
            this.oWebBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.oWebBrowser, "oWebBrowser");
            this.oWebBrowser.Name = "oWebBrowser";
            this.oWebBrowser.ScrollBarsEnabled = false;
            this.oWebBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.oWebBrowser_Navigating);
            // 
            // oCloseButton
            // 
            resources.ApplyResources(this.oCloseButton, "oCloseButton");
            this.oCloseButton.Name = "oCloseButton";
            this.oCloseButton.UseVisualStyleBackColor = true;
            this.oCloseButton.Click += new System.EventHandler(this.oCloseButton_Click);
            // 
            // oDownloadButton
            // 
            resources.ApplyResources(this.oDownloadButton, "oDownloadButton");
            this.oDownloadButton.Name = "oDownloadButton";
            this.oDownloadButton.UseVisualStyleBackColor = true;
            this.oDownloadButton.Click += new System.EventHandler(this.oDownloadButton_Click);
            // 
            // oInstallNowButton
            // 
            resources.ApplyResources(this.oInstallNowButton, "oInstallNowButton");
            this.oInstallNowButton.Name = "oInstallNowButton";
            this.oInstallNowButton.UseVisualStyleBackColor = true;
            this.oInstallNowButton.Click += new System.EventHandler(this.oInstallNowButton_Click);
            // 
            // oHelpButton
            // 
            resources.ApplyResources(this.oHelpButton, "oHelpButton");
            this.oHelpButton.Name = "oHelpButton";
            this.oHelpButton.UseVisualStyleBackColor = true;
            this.oHelpButton.Click += new System.EventHandler(this.oHelpButton_Click);
            // 
            // oInstallLaterButton
            // 
            resources.ApplyResources(this.oInstallLaterButton, "oInstallLaterButton");
            this.oInstallLaterButton.Name = "oInstallLaterButton";
            this.oInstallLaterButton.UseVisualStyleBackColor = true;
            this.oInstallLaterButton.Click += new System.EventHandler(this.oInstallLaterButton_Click);
            // 
            // oInstallButton
            // 
            resources.ApplyResources(this.oInstallButton, "oInstallButton");
            this.oInstallButton.Name = "oInstallButton";
            this.oInstallButton.UseVisualStyleBackColor = true;
            this.oInstallButton.Click += new System.EventHandler(this.oInstallButton_Click);
            // 
            // oCancelDownloadButton
            // 
            resources.ApplyResources(this.oCancelDownloadButton, "oCancelDownloadButton");
            this.oCancelDownloadButton.Name = "oCancelDownloadButton";
            this.oCancelDownloadButton.UseVisualStyleBackColor = true;
            this.oCancelDownloadButton.Click += new System.EventHandler(this.oCancelDownloadButton_Click);
            // 
            // oCancelAutomatedDownloadButton
            // 
            resources.ApplyResources(this.oCancelAutomatedDownloadButton, "oCancelAutomatedDownloadButton");
            this.oCancelAutomatedDownloadButton.Name = "oCancelAutomatedDownloadButton";
            this.oCancelAutomatedDownloadButton.UseVisualStyleBackColor = true;
            this.oCancelAutomatedDownloadButton.Click += new System.EventHandler(this.oCancelAutomatedDownloadButton_Click);
            // 
            // oResumeAutomatedDownloadButton
            // 
            resources.ApplyResources(this.oResumeAutomatedDownloadButton, "oResumeAutomatedDownloadButton");
            this.oResumeAutomatedDownloadButton.Name = "oResumeAutomatedDownloadButton";
            this.oResumeAutomatedDownloadButton.UseVisualStyleBackColor = true;
            this.oResumeAutomatedDownloadButton.Click += new System.EventHandler(this.oResumeAutomatedDownloadButton_Click);
            // 
            // oErrorDetailsButton
            // 
            resources.ApplyResources(this.oErrorDetailsButton, "oErrorDetailsButton");
            this.oErrorDetailsButton.Name = "oErrorDetailsButton";
            this.oErrorDetailsButton.UseVisualStyleBackColor = true;
            this.oErrorDetailsButton.Click += new System.EventHandler(this.oErrorDetailsButton_Click);
            // 
            // oPanel
            // 
            resources.ApplyResources(this.oPanel, "oPanel");
            this.oPanel.Name = "oPanel";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.oErrorDetailsButton);
            this.Controls.Add(this.oResumeAutomatedDownloadButton);
            this.Controls.Add(this.oCancelAutomatedDownloadButton);
            this.Controls.Add(this.oCancelDownloadButton);
            this.Controls.Add(this.oInstallNowButton);
            this.Controls.Add(this.oInstallLaterButton);
            this.Controls.Add(this.oInstallButton);
            this.Controls.Add(this.oHelpButton);
            this.Controls.Add(this.oDownloadButton);
            this.Controls.Add(this.oCloseButton);
            this.Controls.Add(this.oWebBrowser);
            this.Controls.Add(this.oPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

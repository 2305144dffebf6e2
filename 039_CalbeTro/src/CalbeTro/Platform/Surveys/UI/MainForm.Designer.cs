namespace CalbeTro.Platform.Surveys.UI
{
    partial class MainForm
    {
        private System.Windows.Forms.WebBrowser oBrowser;
        private System.Windows.Forms.Panel oBottomPanel;
        private System.Windows.Forms.Label oAddressLabel;
        private System.Windows.Forms.Button oCloseButton;

        private void InitializeComponent()
        {
            this.oBrowser = new System.Windows.Forms.WebBrowser();
            this.oBottomPanel = new System.Windows.Forms.Panel();
            this.oAddressLabel = new System.Windows.Forms.Label();
            this.oCloseButton = new System.Windows.Forms.Button();
            this.oBottomPanel.SuspendLayout();
            this.SuspendLayout();
            // oBrowser
            this.oBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oBrowser.Name = "oBrowser";
            this.oBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.oBrowser_Navigated);
            // oAddressLabel
            this.oAddressLabel.AutoEllipsis = true;
            this.oAddressLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oAddressLabel.Name = "oAddressLabel";
            this.oAddressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // oCloseButton
            this.oCloseButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.oCloseButton.Name = "oCloseButton";
            this.oCloseButton.Size = new System.Drawing.Size(100, 28);
            this.oCloseButton.Click += new System.EventHandler(this.oCloseButton_Click);
            // oBottomPanel
            this.oBottomPanel.Controls.Add(this.oAddressLabel);
            this.oBottomPanel.Controls.Add(this.oCloseButton);
            this.oBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.oBottomPanel.Name = "oBottomPanel";
            this.oBottomPanel.Size = new System.Drawing.Size(784, 28);
            // MainForm
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.oBrowser);
            this.Controls.Add(this.oBottomPanel);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.oBottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

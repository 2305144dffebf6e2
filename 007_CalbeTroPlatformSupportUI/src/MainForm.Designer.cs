namespace CalbeTro.Platform.Support.UI
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._toolStrip = new System.Windows.Forms.ToolStrip();
            this._saveButton = new System.Windows.Forms.ToolStripButton();
            this._printButton = new System.Windows.Forms.ToolStripButton();
            this._refreshButton = new System.Windows.Forms.ToolStripButton();
            this._emailButton = new System.Windows.Forms.ToolStripButton();
            this._helpButton = new System.Windows.Forms.ToolStripButton();
            this._closeButton = new System.Windows.Forms.ToolStripButton();
            this._webBrowser = new System.Windows.Forms.WebBrowser();
            this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this._toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolStrip
            // 
            this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._saveButton,
            this._printButton,
            this._refreshButton,
            this._emailButton,
            this._closeButton,
            this._helpButton});
            this._toolStrip.Name = "_toolStrip";
            // 
            // _saveButton
            // 
            this._saveButton.Image = global::CalbeTro.Platform.Support.UI.Properties.Resources._24px_save;
            this._saveButton.Name = "_saveButton";
            this._saveButton.Text = "Save";
            this._saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // _printButton
            // 
            this._printButton.Image = global::CalbeTro.Platform.Support.UI.Properties.Resources._24px_print;
            this._printButton.Name = "_printButton";
            this._printButton.Text = "Print";
            this._printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // _refreshButton
            // 
            this._refreshButton.Image = global::CalbeTro.Platform.Support.UI.Properties.Resources._24px_refresh;
            this._refreshButton.Name = "_refreshButton";
            this._refreshButton.Text = "Refresh";
            this._refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // _emailButton
            // 
            this._emailButton.Image = global::CalbeTro.Platform.Support.UI.Properties.Resources._24px_email;
            this._emailButton.Name = "_emailButton";
            this._emailButton.Text = "E-mail to support";
            this._emailButton.Click += new System.EventHandler(this.emailButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._closeButton.Image = global::CalbeTro.Platform.Support.UI.Properties.Resources.close_24;
            this._closeButton.Name = "_closeButton";
            this._closeButton.Text = "Close";
            this._closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // _helpButton
            // 
            this._helpButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._helpButton.Image = global::CalbeTro.Platform.Support.UI.Properties.Resources.help_24;
            this._helpButton.Name = "_helpButton";
            this._helpButton.Text = "Help";
            this._helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // _webBrowser
            // 
            this._webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._webBrowser.IsWebBrowserContextMenuEnabled = false;
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // _saveFileDialog
            // 
            this._saveFileDialog.DefaultExt = "html";
            this._saveFileDialog.Filter = "Web page (*.html)|*.html|XML file (*.xml)|*.xml";
            this._saveFileDialog.Title = "Save System Information";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this._webBrowser);
            this.Controls.Add(this._toolStrip);
            this.Name = "MainForm";
            this.Text = "System Information";
            this._toolStrip.ResumeLayout(false);
            this._toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip _toolStrip;
        private System.Windows.Forms.ToolStripButton _saveButton;
        private System.Windows.Forms.ToolStripButton _printButton;
        private System.Windows.Forms.ToolStripButton _refreshButton;
        private System.Windows.Forms.ToolStripButton _emailButton;
        private System.Windows.Forms.ToolStripButton _closeButton;
        private System.Windows.Forms.ToolStripButton _helpButton;
        private System.Windows.Forms.WebBrowser _webBrowser;
        private System.Windows.Forms.SaveFileDialog _saveFileDialog;
    }
}

namespace CalbeTro.Platform.Surveys.UI
{
    partial class PromptForm
    {
        private System.Windows.Forms.Label oHeadingLabel;
        private System.Windows.Forms.Label oPromptLabel;
        private System.Windows.Forms.RadioButton oYesRadio;
        private System.Windows.Forms.RadioButton oNoRadio;
        private System.Windows.Forms.RadioButton oDeferRadio;
        private System.Windows.Forms.Button oOkButton;
        private System.Windows.Forms.Button oCancelButton;
        private System.Windows.Forms.LinkLabel oHelpLink;
        private System.Windows.Forms.LinkLabel oPrivacyLink;

        private void InitializeComponent()
        {
            this.oHeadingLabel = new System.Windows.Forms.Label();
            this.oPromptLabel = new System.Windows.Forms.Label();
            this.oYesRadio = new System.Windows.Forms.RadioButton();
            this.oNoRadio = new System.Windows.Forms.RadioButton();
            this.oDeferRadio = new System.Windows.Forms.RadioButton();
            this.oOkButton = new System.Windows.Forms.Button();
            this.oCancelButton = new System.Windows.Forms.Button();
            this.oHelpLink = new System.Windows.Forms.LinkLabel();
            this.oPrivacyLink = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // oHeadingLabel
            this.oHeadingLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.oHeadingLabel.Location = new System.Drawing.Point(12, 9);
            this.oHeadingLabel.Name = "oHeadingLabel";
            this.oHeadingLabel.Size = new System.Drawing.Size(400, 24);
            // oPromptLabel
            this.oPromptLabel.Location = new System.Drawing.Point(12, 40);
            this.oPromptLabel.Name = "oPromptLabel";
            this.oPromptLabel.Size = new System.Drawing.Size(400, 130);
            // oYesRadio
            this.oYesRadio.Location = new System.Drawing.Point(12, 176);
            this.oYesRadio.Name = "oYesRadio";
            this.oYesRadio.Size = new System.Drawing.Size(400, 20);
            this.oYesRadio.Checked = true;
            // oNoRadio
            this.oNoRadio.Location = new System.Drawing.Point(12, 200);
            this.oNoRadio.Name = "oNoRadio";
            this.oNoRadio.Size = new System.Drawing.Size(400, 20);
            // oDeferRadio
            this.oDeferRadio.Location = new System.Drawing.Point(12, 224);
            this.oDeferRadio.Name = "oDeferRadio";
            this.oDeferRadio.Size = new System.Drawing.Size(400, 20);
            // oHelpLink
            this.oHelpLink.Location = new System.Drawing.Point(12, 262);
            this.oHelpLink.Name = "oHelpLink";
            this.oHelpLink.Size = new System.Drawing.Size(60, 20);
            this.oHelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.oHelpLink_LinkClicked);
            // oPrivacyLink
            this.oPrivacyLink.Location = new System.Drawing.Point(80, 262);
            this.oPrivacyLink.Name = "oPrivacyLink";
            this.oPrivacyLink.Size = new System.Drawing.Size(150, 20);
            this.oPrivacyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.oPrivacyLink_LinkClicked);
            // oOkButton
            this.oOkButton.Location = new System.Drawing.Point(256, 258);
            this.oOkButton.Name = "oOkButton";
            this.oOkButton.Size = new System.Drawing.Size(75, 23);
            this.oOkButton.Click += new System.EventHandler(this.oOkButton_Click);
            // oCancelButton
            this.oCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.oCancelButton.Location = new System.Drawing.Point(337, 258);
            this.oCancelButton.Name = "oCancelButton";
            this.oCancelButton.Size = new System.Drawing.Size(75, 23);
            // PromptForm
            this.AcceptButton = this.oOkButton;
            this.CancelButton = this.oCancelButton;
            this.ClientSize = new System.Drawing.Size(424, 293);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.oHeadingLabel, this.oPromptLabel, this.oYesRadio, this.oNoRadio, this.oDeferRadio,
                this.oHelpLink, this.oPrivacyLink, this.oOkButton, this.oCancelButton});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PromptForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}

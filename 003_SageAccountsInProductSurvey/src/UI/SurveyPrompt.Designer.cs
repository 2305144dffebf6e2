using Sage.Accounts.InProductSurvey;

namespace Sage.Accounts.InProductSurvey.UI
{
    partial class SurveyPrompt
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyPrompt));
            this.MessagePanel = new Sage.Common.Controls.Panel();
            this.Description = new Sage.Common.Controls.Label();
            this.Prompt = new Sage.Common.Controls.Label();
            this.Title = new Sage.Common.Controls.Label();
            this.ButtomPanel = new Sage.Common.Controls.Panel();
            this.NeverButton = new Sage.Common.Controls.Button();
            this.LaterButton = new Sage.Common.Controls.Button();
            this.NowButton = new Sage.Common.Controls.Button();
            this.MessagePanel.SuspendLayout();
            this.ButtomPanel.SuspendLayout();
            this.SuspendLayout();

            // MessagePanel
            // 
            this.MessagePanel.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MessagePanel.BackColor = System.Drawing.SystemColors.Window;
            this.MessagePanel.Controls.Add(this.Description);
            this.MessagePanel.Controls.Add(this.Prompt);
            this.MessagePanel.Controls.Add(this.Title);
            this.MessagePanel.Location = new System.Drawing.Point(0, 0);
            this.MessagePanel.Name = "MessagePanel";
            this.MessagePanel.Size = new System.Drawing.Size(594, 179);
            this.MessagePanel.TabIndex = 2;

            // Description
            // 
            this.Description.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Description.AutoSize = false;
            this.Description.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Description.Location = new System.Drawing.Point(13, 40);
            this.Description.Name = "Description";
            this.Description.Size = new System.Drawing.Size(569, 45);
            this.Description.TabIndex = 2;
            this.Description.Text = "Sage would like to hear your feedback";
            this.Description.ToolTip = "";
            // 
            // Prompt
            // 
            this.Prompt.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Prompt.AutoSize = false;
            this.Prompt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Prompt.Location = new System.Drawing.Point(12, 92);
            this.Prompt.Name = "Prompt";
            this.Prompt.Size = new System.Drawing.Size(570, 13);
            this.Prompt.TabIndex = 1;
            this.Prompt.Text = "Do you want to complete this survey?";
            this.Prompt.ToolTip = "";
            // 
            // Title
            // 
            this.Title.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Title.AutoSize = false;
            this.Title.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Title.Location = new System.Drawing.Point(12, 9);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(570, 19);
            this.Title.TabIndex = 0;
            this.Title.Text = "A survey from Sage is available";
            this.Title.ToolTip = "";
            // 
            // ButtomPanel
            // 
            this.ButtomPanel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtomPanel.Controls.Add(this.NeverButton);
            this.ButtomPanel.Controls.Add(this.LaterButton);
            this.ButtomPanel.Controls.Add(this.NowButton);
            this.ButtomPanel.Location = new System.Drawing.Point(0, 172);
            this.ButtomPanel.Name = "ButtomPanel";
            this.ButtomPanel.Size = new System.Drawing.Size(594, 48);
            this.ButtomPanel.TabIndex = 3;
            // 
            // NeverButton
            // 
            this.NeverButton.Alignment = Sage.Common.Controls.ButtonAlignmentInContainer.Right;
            this.NeverButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NeverButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.NeverButton.Location = new System.Drawing.Point(394, 13);
            this.NeverButton.Name = "NeverButton";
            this.NeverButton.Size = new System.Drawing.Size(75, 23);
            this.NeverButton.TabIndex = 1;
            this.NeverButton.Text = "&No";
            this.NeverButton.UseVisualStyleBackColor = true;
            this.NeverButton.Click += new System.EventHandler(this.NeverButton_Click);
            // 
            // LaterButton
            // 
            this.LaterButton.Alignment = Sage.Common.Controls.ButtonAlignmentInContainer.Right;
            this.LaterButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.LaterButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.LaterButton.Location = new System.Drawing.Point(475, 13);
            this.LaterButton.Name = "LaterButton";
            this.LaterButton.Size = new System.Drawing.Size(107, 23);
            this.LaterButton.TabIndex = 2;
            this.LaterButton.Text = "&Remind Me Later";
            this.LaterButton.UseVisualStyleBackColor = true;
            this.LaterButton.Click += new System.EventHandler(this.LaterButton_Click);
            // 
            // NowButton
            // 
            this.NowButton.Alignment = Sage.Common.Controls.ButtonAlignmentInContainer.Right;
            this.NowButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NowButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.NowButton.Location = new System.Drawing.Point(313, 13);
            this.NowButton.Name = "NowButton";
            this.NowButton.Size = new System.Drawing.Size(75, 23);
            this.NowButton.TabIndex = 0;
            this.NowButton.Text = "&Yes";
            this.NowButton.UseVisualStyleBackColor = true;
            this.NowButton.Click += new System.EventHandler(this.NowButton_Click);
            // 
            // SurveyPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 220);
            this.Controls.Add(this.ButtomPanel);
            this.Controls.Add(this.MessagePanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(610, 259);
            this.Name = "SurveyPrompt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "A survey from Sage is available";
            this.MessagePanel.ResumeLayout(false);
            this.ButtomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Sage.Common.Controls.Panel MessagePanel;
        private Sage.Common.Controls.Panel ButtomPanel;
        private Sage.Common.Controls.Button NeverButton;
        private Sage.Common.Controls.Button LaterButton;
        private Sage.Common.Controls.Button NowButton;
        private Sage.Common.Controls.Label Title;
        private Sage.Common.Controls.Label Prompt;
        private Sage.Common.Controls.Label Description;
    }
}

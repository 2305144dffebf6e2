/*
 * Asks the user, in a modal fixed-size dialog, whether to restart the computer now to finish
 * applying updates, and returns the choice. GetUserResponse builds the form and blocks on
 * ShowDialog until a button handler records Yes or No and closes it, then reads Response.
 */
using Sage.Common.Controls;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Button = Sage.Common.Controls.Button;
using Label = Sage.Common.Controls.Label;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    public class SystemRestartForm : ThemedForm
    {
        public UserResponse Response
        {
            get { return _response; }
        }

        /// <summary>
        /// Private, so callers go through GetUserResponse.
        /// </summary>
        private SystemRestartForm()
        {
            InitializeComponent();
        }

        public static UserResponse GetUserResponse(IWin32Window owner)
        {
            var form = new SystemRestartForm();
            form.ShowDialog(owner);
            // ShowDialog has returned by now, so Response holds whatever the closing button
            // stored.
            return form.Response;
        }

        private void _yesButton_Click(object sender, EventArgs e)
        {
            // Set before Close, so the value is in place when ShowDialog returns.
            _response = UserResponse.Yes;
            Close();
        }

        private void _noButton_Click(object sender, EventArgs e)
        {
            _response = UserResponse.No;
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _infoText = new Label();
            _yesButton = new Button();
            _noButton = new Button();
            SuspendLayout();
            // 
            // _infoText
            // 
            _infoText.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            _infoText.BackColor = Color.Transparent;
            _infoText.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _infoText.Location = new Point(27, 20);
            _infoText.Name = "_infoText";
            _infoText.Size = new Size(284, 39);
            _infoText.TabIndex = 0;
            _infoText.Text = "You must restart your computer to fully apply all updates.\r\n\r\nDo you want to rest" +
    "art now?";
            _infoText.ToolTip = "";
            // 
            // _yesButton
            // 
            _yesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _yesButton.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _yesButton.Location = new Point(126, 113);
            _yesButton.Name = "_yesButton";
            _yesButton.Size = new Size(90, 25);
            _yesButton.TabIndex = 1;
            _yesButton.Text = "Yes";
            _yesButton.UseVisualStyleBackColor = true;
            _yesButton.Click += _yesButton_Click;
            // 
            // _noButton
            // 
            _noButton.Anchor = ((System.Windows.Forms.AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _noButton.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _noButton.Location = new Point(222, 113);
            _noButton.Name = "_noButton";
            _noButton.Size = new Size(90, 25);
            _noButton.TabIndex = 2;
            _noButton.Text = "No";
            _noButton.UseVisualStyleBackColor = true;
            _noButton.Click += _noButton_Click;
            // 
            // SystemRestartForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 148);
            ControlBox = false;
            Controls.Add(_noButton);
            Controls.Add(_yesButton);
            Controls.Add(_infoText);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "SystemRestartForm";
            Text = "System Restart Required";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Keeps the enum's default value if the dialog closes without either button; ControlBox is
        /// false, so the title bar has no close box.
        /// </summary>
        private UserResponse _response;
        private IContainer components;
        private Label _infoText;
        private Button _yesButton;
        private Button _noButton;
    }
}

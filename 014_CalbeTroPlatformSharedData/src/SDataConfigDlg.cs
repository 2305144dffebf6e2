/*
 * A settings tab that shows whether the service behind a ServiceConfiguration is running and lets
 * the user change its port, applying the change by restarting the service through
 * SDataControlConfigHelper. The constructor copies the stored port and SSL setting into the
 * controls and leaves Apply disabled. Each port edit is compared with the stored port to set
 * unsavedChanges and Apply, and raises DataChanged. Save, reached from Apply or from OK when the
 * port differs, passes the port text and the HTTPS state to the helper and sets ServiceRestarted.
 * A Validating handler rejects ports outside 128–65535 and restores the stored value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using Sage.Common.Controls;
using Sage.Integration.Server.Model;
using CalbeTro.Platform.SharedData.Properties;
using Sage.SData.Service.Config;
namespace CalbeTro.Platform.SharedData
{
    public class SDataConfigDlg : Sage.Common.Controls.TabPage
    {
        /// <summary>
        /// Arguments for ThemeSupport.GetThemeColor in the constructor, which reads the link text
        /// colour for the normal, active, disabled and visited states.
        /// </summary>
        private readonly int LL_TEXT = 1;
        private readonly int LLT_LINK = 1;
        private readonly int LLT_ACTIVE = 2;
        private readonly int LLT_DISABLED = 3;
        private readonly int LLT_VISITED = 4;
        private readonly int TMT_TEXTCOLOR = 3803;

        /// <summary>
        /// Holds the stored port, the SSL flag and the running state. It is read again at each
        /// comparison, so "unchanged" always means equal to the last saved port.
        /// </summary>
        private ServiceConfiguration oConfig;
        private bool isWFEnabled;
        /// <summary>
        /// True only while the port text differs from the configured port. Protocol changes enable
        /// Apply but do not set this flag, and OK saves only when it is set.
        /// </summary>
        private bool unsavedChanges;
        /// <summary>
        /// Backing delegate for DataChanged. Its add and remove accessors replace it with
        /// Interlocked.CompareExchange.
        /// </summary>
        private PortChangeHandler dataChanged;
        /// <summary>
        /// Set by the Restart button and by a successful Save, never cleared in this class, and
        /// exposed through ServiceRestarted.
        /// </summary>
        private bool serviceRestarted;

        private System.ComponentModel.IContainer components;
        private Sage.Common.Controls.LinkLabel lbStartStop;
        private Sage.Common.Controls.Label lbSDataDescription;
        private Sage.Common.Controls.RadioButton rbHttp;
        private Sage.Common.Controls.RadioButton rbHttps;
        private Sage.Common.Controls.MaskedTextBox tbPortNumber;
        private Sage.Common.Controls.Label lbPortNumber;
        private Sage.Common.Controls.LinkLabel lbSDataDescription2;
        private Sage.Common.Controls.Label lbRecommended;
        private Sage.Common.Controls.Label lbStatus;
        private Sage.Common.Controls.ThemedTextBox tbStatus;
        private Sage.Common.Controls.Button btnRestart;
        private Sage.Common.Controls.Button btnApply;
        private System.Windows.Forms.LinkLabel llSSLInfo;
        private Sage.Common.Controls.Label lbSDataDisclaimer;
        private Sage.Common.Controls.Button btnCheckPort;
        private Sage.Common.Controls.Label lbSDataDisclaimer2;
        private Sage.Common.Controls.Label lbSDataDisclaimer3;
        private System.Windows.Forms.LinkLabel llStillHavingProblems;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // draw our separation line
            Color desiredColor = Color.FromArgb(122, 123, 126);
            // The separator sits halfway between the bottom of the second description and the top
            // of rbHttp. With the designer layout, 41 + 32 = 73, then 73 + (117 - 73) / 2 = 95,
            // using integer division.
            int lineY = lbSDataDescription2.Location.Y + lbSDataDescription2.Height;
            int averageY = lineY + (this.rbHttp.Location.Y - lineY) / 2;
            e.Graphics.DrawLine(
                new Pen(desiredColor),
                new Point(10, averageY),
                new Point(this.Size.Width - 10, averageY)
            );

            // The second line is drawn 10 pixels above the disclaimer, at 254 - 10 = 244 with the
            // designer layout.
            lineY = this.lbSDataDisclaimer.Location.Y;
            averageY = lineY - 10;
            e.Graphics.DrawLine(
                new Pen(desiredColor),
                new Point(10, averageY),
                new Point(this.Size.Width - 10, averageY)
            );

        }

        public bool Dirty
        {
            // Dirty reports whether Apply is currently enabled, which tracks unsaved edits.
            get { return this.btnApply.Enabled; }
            set { this.btnApply.Enabled = false; }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        public SDataConfigDlg(ServiceConfiguration config)
        {
            InitializeComponent();

            Color linkColor = Color.FromArgb(255, 96, 127, 227);
            Color activeLinkColor = Color.FromArgb(255, 96, 127, 227);
            Color visitedLinkColor = Color.FromArgb(255, 96, 127, 227);
            Color disabledLinkColor = Color.FromArgb(255, 96, 127, 227);
            // A ThemeSupport built with no control and the "LinkLabel" class supplies the four
            // state colours. These are copied onto both link labels so that they match the current
            // theme.
            using (var linkLabel = new ThemeSupport((Control)null, "LinkLabel"))
            {
                // Learn the linkcolor of the SData Services box for this theme.
                linkColor = linkLabel.GetThemeColor(LL_TEXT, LLT_LINK, TMT_TEXTCOLOR);
                activeLinkColor = linkLabel.GetThemeColor(LL_TEXT, LLT_ACTIVE, TMT_TEXTCOLOR);
                disabledLinkColor = linkLabel.GetThemeColor(LL_TEXT, LLT_DISABLED, TMT_TEXTCOLOR);
                visitedLinkColor = linkLabel.GetThemeColor(LL_TEXT, LLT_VISITED, TMT_TEXTCOLOR);
            }
            oConfig = config;
            this.Text = Resources.WindowCaption;
            this.lbSDataDescription.Text = Resources.InfoText;
            this.rbHttp.Text = Resources.httpLabel;
            this.rbHttps.Text = Resources.httpsLabel;
            this.lbPortNumber.Text = Resources.PortNumber;
            this.lbRecommended.Text = Resources.RecommendedLabel;
            this.lbSDataDescription2.Text = Resources.Info2Text;
            this.lbSDataDescription2.LinkColor = linkColor;
            this.lbSDataDescription2.ActiveLinkColor = activeLinkColor;
            this.lbSDataDescription2.VisitedLinkColor = visitedLinkColor;
            this.lbSDataDescription2.DisabledLinkColor = disabledLinkColor;
            this.btnApply.Text = Resources.btnApply;
            this.lbSDataDisclaimer.Text = Resources.DisclaimerLabel;
            this.lbSDataDisclaimer2.Text = Resources.DisclaimerLabel2;
            this.lbSDataDisclaimer3.Text = Resources.DisclaimerLabel3;
            this.btnCheckPort.Text = Resources.CheckPort;
            this.btnCheckPort.UseHotKey = true;
            this.btnCheckPort.UseMnemonic = true;
            this.btnRestart.UseHotKey = true;
            this.btnRestart.UseMnemonic = true;
            // Recolor link to match linkLabel for this theme.
            this.llStillHavingProblems.LinkColor = linkColor;
            this.llStillHavingProblems.ActiveLinkColor = activeLinkColor;
            this.llStillHavingProblems.VisitedLinkColor = visitedLinkColor;
            this.llStillHavingProblems.DisabledLinkColor = disabledLinkColor;

            // The firewall button is enabled only while the helper reports that the service has no
            // firewall access. It is hidden entirely unless the helper reports the firewall as
            // enabled.
            btnCheckPort.Enabled = !SDataControlConfigHelper.HasSDataWFAccess();
            this.lbStatus.Text = Resources.lbStatus;
            llSSLInfo.Text = Resources.lbSSLInfo;
            llSSLInfo.LinkArea = new LinkArea( 35,4 );
            this.btnRestart.Text = Resources.btnRestart;
            this.lbStartStop.Text = oConfig.IsServiceRunning ? Resources.StopSDataText : Resources.StartSDataText;
            this.tbStatus.Text = oConfig.IsServiceRunning ? Resources.tbStatus_On : Resources.tbStatus_Off;
            
            // Validation is attached here rather than in the designer. The handler receives
            // CancelEventArgs, so it can keep focus in the box.
            this.tbPortNumber.Validating += tbPortNumber_Leave;

            // Setting the text runs tbPortNumber_TextChanged. The text then equals the stored
            // port, so unsavedChanges and Apply both start false.
            this.tbPortNumber.Text = oConfig.GetValue(Setting.ServicePort);
            var protocol = oConfig.GetValue(Setting.Ssl);
            // This is an exact, case-sensitive match on "True", so any other stored value selects
            // HTTP. Checking a radio button enables Apply, which is why Apply is disabled again
            // afterwards.
            if (protocol.Equals("True"))
                this.rbHttps.Checked = true;
            else
                this.rbHttp.Checked = true;

            this.btnApply.Enabled = false;

            // HTTPS cannot be chosen and the SSL controls are hidden below, so rbHttps.Checked
            // only reflects the stored value.
            this.rbHttps.Enabled = false;
            this.llSSLInfo.Enabled = false;
            // This runs after the port text is loaded, so the label matches the initial port.
            UpdateRecommendedLabel();
            isWFEnabled = SDataControlConfigHelper.IsWFEnabled();
            this.btnCheckPort.Visible = isWFEnabled;
            
            unsavedChanges = false;

            // hiding the SLL options, not supported by the SData yet.
            this.rbHttp.Visible = false;
            this.rbHttps.Visible = false;
            this.llSSLInfo.Visible = false;
        }

        
        public void DisableApplyButton()
        {
            this.btnApply.Visible = false;
        }

        /// <summary>
        /// Rejects unparsable text and anything outside 128–65535. For example, "80" and "65536"
        /// both fail, and so does empty text. The mask "99999" and MaxLength 5 already limit input
        /// to five digits. Restoring the stored port runs TextChanged, which clears unsavedChanges.
        /// </summary>
        void tbPortNumber_Leave(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int val;
            // Validate the number.
            if (!Int32.TryParse(tbPortNumber.Text, out val) || val > 65535 || val < 128)
            {
                MessageBox.Show(Resources.HighestPortReached,
                            Resources.WindowCaption,
                            MessageBoxButtons.OK);
                // Reset the field to the last Port to be set.
                tbPortNumber.Text = oConfig.GetValue(Setting.ServicePort);
                e.Cancel = true;
            }
        }

        private void UpdateRecommendedLabel()
        {
            
            // This is a plain string comparison, so "05493" would not show the label.
            lbRecommended.Visible = tbPortNumber.Text == "5493";
        }

        private void lbStartStop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UpdateState(true);
        }

        /// <summary>
        /// Subscribers receive true when the port text differs from the stored port and false when
        /// it matches again.
        /// </summary>
        public delegate void PortChangeHandler(bool changed);
        public event PortChangeHandler DataChanged
        {
            add
            {
                PortChangeHandler handler = this.dataChanged;
                PortChangeHandler currentHandler;
                // The delegate is swapped without a lock. If another thread changed dataChanged between the
                // read and CompareExchange, the loop retries with the newer value.
                do
                {
                    currentHandler = handler;
                    PortChangeHandler value2 = (PortChangeHandler)Delegate.Combine(currentHandler, value);
                    handler = Interlocked.CompareExchange<PortChangeHandler>(ref this.dataChanged, value2, currentHandler);
                }
                while (handler != currentHandler);
            }
            remove
            {
                PortChangeHandler handler = this.dataChanged;
                PortChangeHandler currentHandler;
                // Removing a handler that was never added leaves dataChanged unchanged, and the loop ends on
                // its first pass.
                do
                {
                    currentHandler = handler;
                    PortChangeHandler value2 = (PortChangeHandler)Delegate.Remove(currentHandler, value);
                    handler = Interlocked.CompareExchange<PortChangeHandler>(ref this.dataChanged, value2, currentHandler);
                }
                while (handler != currentHandler);
            }
        }

        /// <summary>
        /// With restartService true, the service is stopped if running or started if not. The label
        /// text is chosen from the running state read before that call.
        /// </summary>
        private void UpdateState(bool restartService)
        {
            if (oConfig.IsServiceRunning)
            {
                if (restartService)
                    oConfig.StopService(false);
                this.lbStartStop.Text = Resources.StartSDataText;
            }
            else
            {
                if (restartService)
                    oConfig.StartService(false);
                this.lbStartStop.Text = Resources.StopSDataText;
            }
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            // The status text is read after the restart, so it shows the state the helper left
            // behind.
            SDataControlConfigHelper.RestartService();
            serviceRestarted = true;
            this.tbStatus.Text = oConfig.IsServiceRunning ? Resources.tbStatus_On : Resources.tbStatus_Off;
            UpdateState(false);
        }

        private void btnCheckPort_Click(object sender, EventArgs e)
        {
            // If access is already granted, the user is told so and nothing changes. Otherwise
            // access is requested only after OK, and on success the button is disabled so the
            // request is not repeated.
            if (SDataControlConfigHelper.HasSDataWFAccess())
            {
                MessageBox.Show(Resources.FirewallInfo_SDataAllowed,
                                Resources.WindowCaption,
                                MessageBoxButtons.OK);
                return;
            }

            if (MessageBox.Show(Resources.FirewallInfo,
                                Resources.WindowCaption,
                                MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                if (SDataControlConfigHelper.Grant_WF_AccessToSData())
                {
                    MessageBox.Show(Resources.SData_WF_Open_Ok, Resources.WindowCaption);
                    btnCheckPort.Enabled = false;
                }
                else
                {
                    MessageBox.Show(Resources.SData_WF_Open_Error, Resources.WindowCaption);
                }
            }
        }

        private void llSSLInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Open the product web page.
            System.Diagnostics.Process.Start("http://www.vendor.example");
        }

        /// <summary>
        /// Anything within this method are items that needs to trigger dirty region.
        /// </summary>
        private void rbHttps_CheckedChanged(object sender, EventArgs e)
        {
            // Any change to the protocol choice enables Apply, without comparing it to the stored
            // SSL value.
            this.btnApply.Enabled = true;
        }

        private void rbHttp_CheckedChanged(object sender, EventArgs e)
        {
            this.btnApply.Enabled = true;
        }



        private void tbPortNumber_TextChanged(object sender, EventArgs e)
        {
            // Dirty region is when there are unsaved changes in this tab, which will in turn make the Apply
            // button enabled.
            string currentPort = oConfig.GetValue(Setting.ServicePort);
            // For example, with a stored port of "5493", typing "5494" enables Apply and reports
            // true. Typing back "5493" disables Apply and reports false.
            this.btnApply.Enabled = unsavedChanges = currentPort.Equals(((System.Windows.Forms.TextBox)sender).Text) ? false : true;
            UpdateRecommendedLabel();
            // DataChanged is raised on every text change, including the resets done by validation
            // and ResetPort.
            if (this.dataChanged != null)
            {
                this.dataChanged(unsavedChanges);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {

            // Save already disables Apply and clears unsavedChanges. UpdateState(false) then
            // refreshes the start/stop label without touching the service.
            Save();
            // after saving the settings for the service, disable the button.
            this.btnApply.Enabled = false;
            UpdateState(false);
            //Saved Changes.
            unsavedChanges = false;
        }

        public void ResetPort()
        {
            // Restoring the stored text runs TextChanged, which disables Apply and raises
            // DataChanged with false.
            this.tbPortNumber.Text = oConfig.GetValue(Setting.ServicePort);
        }

        public void Save()
        {
            // Apply and the flag are cleared before the helper call. If the call throws, they stay
            // cleared, only a message is shown, and serviceRestarted is not set.
            try
            {
                this.btnApply.Enabled = false;
                unsavedChanges = false;
                SDataControlConfigHelper.RestartService(tbPortNumber.Text, rbHttps.Checked.ToString());
                serviceRestarted = true;
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.SettingsError);
            }
        }

        public void OK()
        {
            // Only port edits set this flag, so OK saves nothing after a protocol-only change.
            if (unsavedChanges)
            {
                Save();
                // Saved Changes.
                unsavedChanges = false;
            }
        }

        public bool ServiceRestarted { get { return serviceRestarted; } }

        private void lbSDataDescription2_Click(object sender, EventArgs e)
        {
            // Both links open the same topic in the same compiled help file.
            Help.ShowHelp(this, "SData_Help.chm", HelpNavigator.Topic, "SData_security.htm");
        }

        private void llStillHavingProblems_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "SData_Help.chm", HelpNavigator.Topic, "SData_security.htm");
        }

        protected override void Dispose(bool disposing)
        {
            // The components container exists only when the designer created it, so it is disposed
            // only when non-null and disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor replaces the "Text" placeholders with resource strings.
        /// lbStartStop, rbHttp and rbHttps start hidden, so rbHttp sharing lbStatus's location does
        /// not overlap visibly.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCheckPort = new Sage.Common.Controls.Button();
            this.lbStartStop = new Sage.Common.Controls.LinkLabel();
            this.lbSDataDescription = new Sage.Common.Controls.Label();
            this.rbHttp = new Sage.Common.Controls.RadioButton();
            this.rbHttps = new Sage.Common.Controls.RadioButton();
            this.tbPortNumber = new Sage.Common.Controls.MaskedTextBox();
            this.lbPortNumber = new Sage.Common.Controls.Label();
            this.lbSDataDescription2 = new Sage.Common.Controls.LinkLabel();
            this.lbRecommended = new Sage.Common.Controls.Label();
            this.lbStatus = new Sage.Common.Controls.Label();
            this.tbStatus = new Sage.Common.Controls.ThemedTextBox();
            this.btnRestart = new Sage.Common.Controls.Button();
            this.btnApply = new Sage.Common.Controls.Button();
            this.llSSLInfo = new System.Windows.Forms.LinkLabel();
            this.lbSDataDisclaimer = new Sage.Common.Controls.Label();
            this.lbSDataDisclaimer2 = new Sage.Common.Controls.Label();
            this.lbSDataDisclaimer3 = new Sage.Common.Controls.Label();
            this.llStillHavingProblems = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.lbStartStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbSDataDescription2)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCheckPort
            // 
            this.btnCheckPort.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCheckPort.Location = new Point(15, 207);
            this.btnCheckPort.Name = "btnCheckPort";
            this.btnCheckPort.Size = new Size(99, 23);
            this.btnCheckPort.TabIndex = 4;
            this.btnCheckPort.Text = "&Windows Firewall";
            this.btnCheckPort.UseVisualStyleBackColor = true;
            this.btnCheckPort.Click += new EventHandler(this.btnCheckPort_Click);
            // 
            // lbStartStop
            // 
            this.lbStartStop.AutoSize = true;
            this.lbStartStop.BackColor = Color.Transparent;
            this.lbStartStop.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbStartStop.Location = new Point(193, 244);
            this.lbStartStop.Name = "lbStartStop";
            this.lbStartStop.Size = new Size(0, 24);
            this.lbStartStop.TabIndex = 0;
            this.lbStartStop.Visible = false;
            this.lbStartStop.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbStartStop_LinkClicked);
            // 
            // lbSDataDescription
            // 
            this.lbSDataDescription.AutoSize = false;
            this.lbSDataDescription.BackColor = Color.Transparent;
            this.lbSDataDescription.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbSDataDescription.Location = new Point(9, 9);
            this.lbSDataDescription.Name = "lbSDataDescription";
            this.lbSDataDescription.Size = new Size(540, 32);
            this.lbSDataDescription.TabIndex = 1;
            this.lbSDataDescription.Text = "Text";
            this.lbSDataDescription.ToolTip = "";
            // 
            // rbHttp
            // 
            this.rbHttp.AutoSize = true;
            this.rbHttp.FlatStyle = FlatStyle.System;
            this.rbHttp.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rbHttp.Location = new Point(12, 117);
            this.rbHttp.Name = "rbHttp";
            this.rbHttp.Size = new Size(53, 18);
            this.rbHttp.TabIndex = 0;
            this.rbHttp.TabStop = true;
            this.rbHttp.Text = "Text";
            this.rbHttp.UseVisualStyleBackColor = true;
            this.rbHttp.Value = null;
            this.rbHttp.Visible = false;
            this.rbHttp.CheckedChanged += new EventHandler(this.rbHttp_CheckedChanged);
            // 
            // rbHttps
            // 
            this.rbHttps.FlatStyle = FlatStyle.System;
            this.rbHttps.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rbHttps.Location = new Point(15, 212);
            this.rbHttps.Name = "rbHttps";
            this.rbHttps.Size = new Size(536, 29);
            this.rbHttps.TabIndex = 1;
            this.rbHttps.TabStop = true;
            this.rbHttps.Text = "Text";
            this.rbHttps.UseVisualStyleBackColor = true;
            this.rbHttps.Value = null;
            this.rbHttps.Visible = false;
            this.rbHttps.CheckedChanged += new EventHandler(this.rbHttps_CheckedChanged);
            // 
            // tbPortNumber
            // 
            this.tbPortNumber.BackColor = SystemColors.Window;
            this.tbPortNumber.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbPortNumber.ForeColor = SystemColors.WindowText;
            this.tbPortNumber.Format = "99999";
            this.tbPortNumber.Location = new Point(91, 161);
            this.tbPortNumber.MaxLength = 5;
            this.tbPortNumber.Name = "tbPortNumber";
            this.tbPortNumber.Size = new Size(60, 21);
            this.tbPortNumber.TabIndex = 3;
            this.tbPortNumber.TextChanged += new EventHandler(this.tbPortNumber_TextChanged);
            // 
            // lbPortNumber
            // 
            this.lbPortNumber.BackColor = Color.Transparent;
            this.lbPortNumber.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbPortNumber.Location = new Point(12, 164);
            this.lbPortNumber.Name = "lbPortNumber";
            this.lbPortNumber.Size = new Size(29, 13);
            this.lbPortNumber.TabIndex = 3;
            this.lbPortNumber.Text = "Text";
            this.lbPortNumber.ToolTip = "";
            // 
            // lbSDataDescription2
            // 
            this.lbSDataDescription2.BackColor = Color.Transparent;
            this.lbSDataDescription2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbSDataDescription2.LinkArea = new LinkArea(95, 20);
            this.lbSDataDescription2.Location = new Point(9, 41);
            this.lbSDataDescription2.Name = "lbSDataDescription2";
            this.lbSDataDescription2.Size = new Size(540, 32);
            this.lbSDataDescription2.TabIndex = 1;
            this.lbSDataDescription2.Text = "Text";
            this.lbSDataDescription2.UseCompatibleTextRendering = true;
            this.lbSDataDescription2.Click += new EventHandler(this.lbSDataDescription2_Click);
            // 
            // lbRecommended
            // 
            this.lbRecommended.BackColor = Color.Transparent;
            this.lbRecommended.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbRecommended.Location = new Point(164, 164);
            this.lbRecommended.Name = "lbRecommended";
            this.lbRecommended.Size = new Size(29, 13);
            this.lbRecommended.TabIndex = 5;
            this.lbRecommended.Text = "Text";
            this.lbRecommended.ToolTip = "";
            // 
            // lbStatus
            // 
            this.lbStatus.BackColor = Color.Transparent;
            this.lbStatus.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbStatus.Location = new Point(12, 117);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new Size(29, 13);
            this.lbStatus.TabIndex = 6;
            this.lbStatus.Text = "Text";
            this.lbStatus.ToolTip = "";
            // 
            // tbStatus
            // 
            this.tbStatus.Enabled = false;
            this.tbStatus.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbStatus.Location = new Point(91, 112);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Size = new Size(177, 22);
            this.tbStatus.TabIndex = 7;
            // 
            // btnRestart
            // 
            this.btnRestart.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnRestart.Location = new Point(299, 112);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new Size(75, 23);
            this.btnRestart.TabIndex = 5;
            this.btnRestart.Text = "&Restart";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new EventHandler(this.btnRestart_Click);
            // 
            // btnApply
            // 
            this.btnApply.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.Location = new Point(474, 207);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Text";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // llSSLInfo
            // 
            this.llSSLInfo.AutoSize = true;
            this.llSSLInfo.Location = new Point(31, 141);
            this.llSSLInfo.Name = "llSSLInfo";
            this.llSSLInfo.Size = new Size(49, 13);
            this.llSSLInfo.TabIndex = 2;
            this.llSSLInfo.TabStop = true;
            this.llSSLInfo.Text = "llSSLInfo";
            this.llSSLInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llSSLInfo_LinkClicked);
            // 
            // lbSDataDisclaimer
            // 
            this.lbSDataDisclaimer.AutoSize = false;
            this.lbSDataDisclaimer.BackColor = Color.Transparent;
            this.lbSDataDisclaimer.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbSDataDisclaimer.Location = new Point(82, 254);
            this.lbSDataDisclaimer.Name = "lbSDataDisclaimer";
            this.lbSDataDisclaimer.Size = new Size(469, 18);
            this.lbSDataDisclaimer.TabIndex = 8;
            this.lbSDataDisclaimer.Text = "Text";
            this.lbSDataDisclaimer.ToolTip = "";
            // 
            // lbSDataDisclaimer2
            // 
            this.lbSDataDisclaimer2.AutoSize = false;
            this.lbSDataDisclaimer2.BackColor = Color.Transparent;
            this.lbSDataDisclaimer2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbSDataDisclaimer2.Location = new Point(4, 254);
            this.lbSDataDisclaimer2.Name = "lbSDataDisclaimer2";
            this.lbSDataDisclaimer2.Size = new Size(76, 18);
            this.lbSDataDisclaimer2.TabIndex = 9;
            this.lbSDataDisclaimer2.Text = "Text";
            this.lbSDataDisclaimer2.ToolTip = "";
            // 
            // lbSDataDisclaimer3
            // 
            this.lbSDataDisclaimer3.AutoSize = false;
            this.lbSDataDisclaimer3.BackColor = Color.Transparent;
            this.lbSDataDisclaimer3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbSDataDisclaimer3.Location = new Point(4, 270);
            this.lbSDataDisclaimer3.Name = "lbSDataDisclaimer3";
            this.lbSDataDisclaimer3.Size = new Size(544, 18);
            this.lbSDataDisclaimer3.TabIndex = 10;
            this.lbSDataDisclaimer3.Text = "Text";
            this.lbSDataDisclaimer3.ToolTip = "";
            // 
            // llStillHavingProblems
            // 
            this.llStillHavingProblems.BackColor = Color.Transparent;
            this.llStillHavingProblems.AutoSize = true;
            this.llStillHavingProblems.Location = new Point(154, 207);
            this.llStillHavingProblems.Name = "llStillHavingProblems";
            this.llStillHavingProblems.Size = new Size(109, 13);
            this.llStillHavingProblems.TabIndex = 11;
            this.llStillHavingProblems.TabStop = true;
            this.llStillHavingProblems.Text = "Still having problems?";
            this.llStillHavingProblems.TextAlign = ContentAlignment.BottomLeft;
            this.llStillHavingProblems.Click += new EventHandler(this.llStillHavingProblems_Click);
            // 
            // SDataConfigDlg
            // 
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.llStillHavingProblems);
            this.Controls.Add(this.lbSDataDisclaimer3);
            this.Controls.Add(this.lbSDataDisclaimer2);
            this.Controls.Add(this.lbSDataDisclaimer);
            this.Controls.Add(this.llSSLInfo);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.tbStatus);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.lbRecommended);
            this.Controls.Add(this.lbSDataDescription2);
            this.Controls.Add(this.lbPortNumber);
            this.Controls.Add(this.tbPortNumber);
            this.Controls.Add(this.rbHttps);
            this.Controls.Add(this.lbSDataDescription);
            this.Controls.Add(this.rbHttp);
            this.Controls.Add(this.lbStartStop);
            this.Controls.Add(this.btnCheckPort);
            this.Size = new Size(562, 292);
            this.Text = "SDataConfigDlg";
            ((System.ComponentModel.ISupportInitialize)(this.lbStartStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbSDataDescription2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

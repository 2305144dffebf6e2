/*
 * Shows a settings tab that lists the endpoint entries of an SData feed, with one row per entry
 * that turns that entry on or off. Entering the tab calls RefreshFeedStatus. If the
 * _feedsNeedRefresh flag is set, it shows the loading panel and starts a BackgroundWorker that
 * fetches the feed through SDataControlConfigHelper.GetFeed. When the worker completes, the rows
 * are stacked into pnAdaptors, or a message is shown if the feed is empty. Each row's check box
 * sends its state to SDataControlConfigHelper.EnableAdapter and puts itself back if the call
 * fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

using Sage.Common.Controls;
using Sage.Common.Syndication;

using Sage.SData.Service.Config;
using CalbeTro.Platform.SharedData.Properties;

namespace CalbeTro.Platform.SharedData
{
    public class SDataControlConfigDlg : Sage.Common.Controls.TabPage
    {
        /// <summary>
        /// These six values are passed as the part, state and property arguments of
        /// ThemeSupport.GetThemeColor in the constructor.
        /// </summary>
        readonly int LL_TEXT = 1;
        readonly int LLT_LINK = 1;
        readonly int LLT_ACTIVE = 2;
        readonly int LLT_DISABLED = 3;
        readonly int LLT_VISITED = 4;
        readonly int TMT_TEXTCOLOR = 3803;


        private ServiceConfiguration _serviceConfig;
        private EndPointFeed _feed;
        /// <summary>
        /// Starts true so the first OnEnter loads the feed. RefreshFeedStatus clears it, and it is
        /// set again after the Advanced dialog restarts the service.
        /// </summary>
        private bool _feedsNeedRefresh = true;
        /// <summary>
        /// Written by the worker thread and read in the completion handler to choose the empty-list
        /// message.
        /// </summary>
        private HttpStatusCode _feedHttpStatusCode = HttpStatusCode.OK;

        private System.ComponentModel.IContainer components;
        private Sage.Common.Controls.Label lbSDataDescription;
        private Sage.Common.Controls.LinkLabel lbSDescription2;
        private Sage.Common.Controls.Button _btnAdvanced;
        private Sage.Common.Controls.ThemedTextBox tbStatus;
        private Sage.Common.Controls.Label lbStatus;
        private Sage.Common.Controls.LinkLabel lbStartStop;
        private Sage.Common.Controls.Panel pnAdaptors;
        private Sage.Common.Controls.Panel pnAdaptorsLoading;
        private Sage.Common.Controls.Label lbPnAdaptorsLoading;
        private Sage.Common.Controls.Label lbDesc2;
        private Sage.Common.Controls.PictureBox pictureBox1;
        private Sage.Common.Controls.Label lblNoAdaptors;
        private System.Drawing.Image imageLoading;


        /// <summary>
        /// One row for one feed entry: a name label, an active check box and a Details button
        /// placed left to right.
        /// </summary>
        public class SAdaptorEntryPane : Sage.Common.Controls.Panel
        {
            private Sage.Common.Controls.CheckBox cbActive;
            private Sage.Common.Controls.RadioButton rbOn;
            private Sage.Common.Controls.RadioButton rbOff;
            private Sage.Common.Controls.Button bnDetails;
            private Sage.Common.Controls.Button bnTest;
            private Sage.Common.Controls.Label lbName;



            private EndPointEntry entry;
            private ServiceConfiguration oConfig;


            public SAdaptorEntryPane()
            {
                InitializeComponent();
            }

            /// <summary>
            /// entry must be assigned before InitializeComponent, because that method reads
            /// entry.IsBrowsable to set the initial check states.
            /// </summary>
            public SAdaptorEntryPane(ServiceConfiguration config, EndPointEntry entry)
            {
                this.entry = entry;
                oConfig = config;
                InitializeComponent();
                this.UseThemes = true;
                this.lbName.Text = entry.Description;
                this.lbName.ToolTip = entry.Description;
                // rbOn.Checked mirrors entry.IsBrowsable here, so both buttons start enabled only
                // for entries that are already browsable.
                this.bnTest.Enabled = rbOn.Checked;
                this.bnDetails.Enabled = rbOn.Checked;
                this.bnTest.Visible = false;
            }




            /// <summary>
            /// The pane is sized to end 10 pixels past the Details button and to be as tall as that
            /// button; the constructor later switches UseThemes back on.
            /// </summary>
            public void InitializeComponent()
            {
                this.UseThemes = false;
                this.BackColor = Color.Transparent;
                lbName = new Sage.Common.Controls.Label();
                lbName.Text = "";
                lbName.Location = new Point(0, 0);
                lbName.Size = new Size(400, 20);
                lbName.AutoSize = false;
                lbName.AutoEllipsis = true;
                lbName.TextAlign = ContentAlignment.MiddleLeft;

                rbOn = new Sage.Common.Controls.RadioButton();
                rbOn.Location = new Point(290, 0);
                rbOn.Text = "On";
                rbOn.Size = new Size(40, 20);
                rbOn.Checked = entry.IsBrowsable;
                rbOn.CheckedChanged += new EventHandler(rb_CheckedChange);

                rbOff = new Sage.Common.Controls.RadioButton();
                rbOff.Location = new Point(rbOn.Location.X + rbOn.Width + 1, 0);
                rbOff.Text = "Off";
                rbOff.Size = new Size(40, 20);
                rbOff.Checked = !entry.IsBrowsable;
                rbOff.CheckedChanged += new EventHandler(rb_CheckedChange);

                cbActive = new Sage.Common.Controls.CheckBox();
                cbActive.Location = new Point(405, 0);
                cbActive.Text = "On";
                cbActive.Size = new Size(40, 20);
                cbActive.UseThemes = true;
                cbActive.BackColor = System.Drawing.Color.Transparent;
                cbActive.Checked = entry.IsBrowsable;
                cbActive.CheckedChanged += new EventHandler(cb_CheckedChange);


                bnDetails = new Sage.Common.Controls.Button();
                bnDetails.Text = "&Details";
                bnDetails.UseMnemonic = true;
                bnDetails.UseHotKey = true;
                bnDetails.Location = new Point(cbActive.Location.X + cbActive.Width + 1, 0);
                bnDetails.AutoSize = true;
                bnDetails.Click += new EventHandler(bnDetails_Click);


                bnTest = new Sage.Common.Controls.Button();
                bnTest.Text = "Test";
                bnTest.Location = new Point(bnDetails.Location.X + bnDetails.Width + 1, 0);
                bnTest.AutoSize = true;

                this.Controls.Add(rbOn);
                this.Controls.Add(rbOff);
                this.Controls.Add(cbActive);
                this.Controls.Add(bnDetails);
                this.Controls.Add(lbName);
                this.Size = new Size(bnDetails.Location.X + bnDetails.Width + 10, bnDetails.Height);

                this.rbOn.Visible = false;
                this.rbOff.Visible = false;
            }

            /// <summary>
            /// Sends the new check state to the service and keeps the UI in line with the result.
            /// </summary>
            private void cb_CheckedChange(object sender, EventArgs e)
            {
                try
                {
                    HttpStatusCode status = SDataControlConfigHelper.EnableAdapter(entry, cbActive.Checked);
                    // Any status outside 200–299 counts as refused. For example, 204 keeps the new
                    // state, while 403 or 500 flips the box back.
                    if ((int)status < 200 || (int)status > 299)
                    {
                        RevertActive();
                    }

                    // Runs after a possible revert, so the buttons follow the state that actually
                    // stands.
                    this.bnDetails.Enabled = cbActive.Checked;
                    this.bnTest.Enabled = cbActive.Checked;
                }
                catch (Exception)
                {
                    RevertActive();
                }
            }

            /// <summary>
            /// Puts the check box back to its previous state without calling EnableAdapter again; the
            /// buttons still show that state, or are set from it after a refused status.
            /// </summary>
            private void RevertActive()
            {
                // Reattaching afterwards keeps later user clicks reaching this handler.
                cbActive.CheckedChanged -= cb_CheckedChange;
                cbActive.Checked = !cbActive.Checked;
                cbActive.CheckedChanged += cb_CheckedChange;
            }

            private void rb_CheckedChange(object sender, EventArgs e)
            {
                try
                {
                    // Both radio buttons raise CheckedChanged on every switch. Only the one being
                    // checked calls EnableAdapter, so one switch makes one call. Exceptions are
                    // swallowed.
                    if (((Sage.Common.Controls.RadioButton)sender).Checked)
                    {
                        SDataControlConfigHelper.EnableAdapter(entry, rbOn.Checked);
                    }

                    this.bnDetails.Enabled = rbOn.Checked;
                    this.bnTest.Enabled = rbOn.Checked;

                }
                catch (Exception)
                {

                }
            }


            private void bnDetails_Click(object sender, EventArgs e)
            {
                // Opens the details dialog modally for this row's entry and configuration.
                SDataControlConfigDetailsDlg dlg = new SDataControlConfigDetailsDlg(oConfig, entry);
                dlg.ShowDialog();
            }






        }


        public SDataControlConfigDlg(ServiceConfiguration config)
        {
            InitializeComponent();

            // These are fallbacks only; the theme lookups inside the using block overwrite all
            // four.
            Color linkTextColor = Color.FromArgb(255, 96, 127, 227);
            Color activeLinKColor = Color.FromArgb(255, 96, 127, 227);
            Color disabledLinkColor = Color.FromArgb(255, 96, 127, 227);
            Color visitedlinkColor = Color.FromArgb(255, 96, 127, 227);

            //trouble getting theme colors for links explicitly
            using (var themeSupport = new ThemeSupport(null, "LinkLabel"))
            {
                linkTextColor = themeSupport.GetThemeColor(LL_TEXT, LLT_LINK, TMT_TEXTCOLOR);
                activeLinKColor = themeSupport.GetThemeColor(LL_TEXT, LLT_ACTIVE, TMT_TEXTCOLOR);
                disabledLinkColor = themeSupport.GetThemeColor(LL_TEXT, LLT_DISABLED, TMT_TEXTCOLOR);
                visitedlinkColor = themeSupport.GetThemeColor(LL_TEXT, LLT_VISITED, TMT_TEXTCOLOR);
            }

            lbSDescription2.LinkColor = linkTextColor;
            lbSDescription2.ActiveLinkColor = activeLinKColor;
            lbSDescription2.VisitedLinkColor = visitedlinkColor;
            lbSDescription2.DisabledLinkColor = disabledLinkColor;

            _serviceConfig = config;

            pnAdaptors.UseThemes = false;
            this.pnAdaptors.BackColor = Color.Transparent;
            this.pnAdaptors.Visible = false;

            this._btnAdvanced.Enabled = false;
            this.tbStatus.Text = _serviceConfig.IsServiceRunning ? Resources.tbStatus_On : Resources.tbStatus_Off;
            if (!_serviceConfig.IsServiceRunning)
            {
                // bgWorker_RunWorkerCompleted sets this label's text again whenever the feed comes
                // back empty.
                this.lblNoAdaptors.Text = "SData service is stopped";
            }


        }




        /// <summary>
        /// Repaint dialog
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Color lineColour = Color.FromArgb(122, 123, 126);

            int top;
            int bottom;

            // Draw description line
            top = lbDesc2.Location.Y + lbDesc2.Height;
            // Draws a separator halfway through the gap. With the designer layout, top is 40+36=76
            // and bottom is 76+(90−76)/2=83.
            bottom = top + (pnAdaptors.Location.Y - top) / 2;
            e.Graphics.DrawLine(new Pen(lineColour), new Point(10, bottom), new Point(this.Size.Width - 10, bottom));

            // Draw content after line
            top = lbSDescription2.Location.Y + lbSDescription2.Height;
            bottom = top + (tbStatus.Location.Y - top) / 2;
            // Same rule for the second line: top is 215+24=239, so bottom is 239+(258−239)/2=248
            // using integer division.
            e.Graphics.DrawLine(new Pen(lineColour), new Point(10, bottom), new Point(this.Size.Width - 10, bottom));
        }

        private void btnAdvanced_Click(object sender, System.EventArgs e)
        {
            SDataTabConfigDlg dlg = new SDataTabConfigDlg(this._serviceConfig);
            dlg.ShowDialog();
            // A restart can change the feed, so the flag is forced back on. Otherwise
            // RefreshFeedStatus would return at once.
            if (dlg.ServiceRestarted)
            {
                this._feedsNeedRefresh = true;
                this.RefreshFeedStatus();
            }
        }

        private void lbSDescription2_Click(object sender, System.EventArgs e)
        {
            ShowSDataHelp();
        }

        private void lbSDescription2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Space and Return open the same help topic as a mouse click, so the link works from
            // the keyboard.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
                this.ShowSDataHelp();
        }

        private void ShowSDataHelp()
        {
            Help.ShowHelp(this, "SData_Help.chm", HelpNavigator.Topic, "SData_security.htm");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// pnAdaptorsLoading occupies the same spot as pnAdaptors; the refresh code swaps their
        /// Visible flags. lblNoAdaptors lives inside pnAdaptors, and the loading label and image
        /// are centred horizontally in their panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDataControlConfigDlg));
            this.lbSDataDescription = new Sage.Common.Controls.Label();
            this.lbSDescription2 = new Sage.Common.Controls.LinkLabel();
            this._btnAdvanced = new Sage.Common.Controls.Button();
            this.tbStatus = new Sage.Common.Controls.ThemedTextBox();
            this.lbStatus = new Sage.Common.Controls.Label();
            this.lbStartStop = new Sage.Common.Controls.LinkLabel();
            this.pnAdaptors = new Sage.Common.Controls.Panel();
            this.pnAdaptorsLoading = new Sage.Common.Controls.Panel();
            this.lbPnAdaptorsLoading = new Sage.Common.Controls.Label();
            this.pictureBox1 = new Sage.Common.Controls.PictureBox();
            this.lbDesc2 = new Sage.Common.Controls.Label();
            ((System.ComponentModel.ISupportInitialize)(this.lbStartStop)).BeginInit();
            this.SuspendLayout();
            // 
            // lbSDataDescription
            // 
            this.lbSDataDescription.AutoSize = false;
            this.lbSDataDescription.BackColor = System.Drawing.Color.Transparent;
            this.lbSDataDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSDataDescription.Location = new System.Drawing.Point(10, 9);
            this.lbSDataDescription.Name = "lbSDataDescription";
            this.lbSDataDescription.Size = new System.Drawing.Size(540, 30);
            this.lbSDataDescription.TabIndex = 2;
            this.lbSDataDescription.Text = resources.GetString("lbSDataDescription.Text");
            this.lbSDataDescription.ToolTip = "";
            // 
            // lbSDescription2
            // 
            this.lbSDescription2.AutoSize = false;
            this.lbSDescription2.BackColor = System.Drawing.Color.Transparent;
            this.lbSDescription2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSDescription2.Location = new System.Drawing.Point(12, 215);
            this.lbSDescription2.Name = "lbSDescription2";
            this.lbSDescription2.Size = new System.Drawing.Size(540, 24);
            this.lbSDescription2.TabIndex = 3;
            this.lbSDescription2.Text = "Take a moment to read the security information before making changes.";
            this.lbSDescription2.LinkArea = new System.Windows.Forms.LinkArea(26, 20);
            this.lbSDescription2.LinkColor = System.Drawing.Color.FromArgb(96, 127, 227);
            this.lbSDescription2.Click += new System.EventHandler(this.lbSDescription2_Click);
            this.lbSDescription2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lbSDescription2_PreviewKeyDown);
            // 
            // _btnAdvanced
            // 
            this._btnAdvanced.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnAdvanced.Location = new System.Drawing.Point(440, 258);
            this._btnAdvanced.Name = "_btnAdvanced";
            this._btnAdvanced.Size = new System.Drawing.Size(75, 23);
            this._btnAdvanced.TabIndex = 9;
            this._btnAdvanced.AutoSize = true;
            this._btnAdvanced.Text = "&Advanced";
            this._btnAdvanced.UseMnemonic = true;
            this._btnAdvanced.UseHotKey = true;
            this._btnAdvanced.UseVisualStyleBackColor = true;
            this._btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
            // 
            // tbStatus
            // 
            this.tbStatus.Enabled = false;
            this.tbStatus.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbStatus.Location = new System.Drawing.Point(197, 258);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Size = new System.Drawing.Size(177, 22);
            this.tbStatus.TabIndex = 11;
            // 
            // lbStatus
            // 
            this.lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbStatus.Location = new System.Drawing.Point(63, 263);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(108, 13);
            this.lbStatus.TabIndex = 10;
            this.lbStatus.Text = "SData Service Status";
            this.lbStatus.ToolTip = "";
            // 
            // lbStartStop
            // 
            this.lbStartStop.AutoSize = true;
            this.lbStartStop.BackColor = System.Drawing.Color.Transparent;
            this.lbStartStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbStartStop.Location = new System.Drawing.Point(193, 251);
            this.lbStartStop.Name = "lbStartStop";
            this.lbStartStop.Size = new System.Drawing.Size(200, 24);
            this.lbStartStop.TabIndex = 8;
            this.lbStartStop.Visible = false;
            // 
            // pnAdaptors
            // 
            this.pnAdaptors.AutoScroll = true;
            this.pnAdaptors.Location = new System.Drawing.Point(15, 90);
            this.pnAdaptors.Name = "pnAdaptors";
            this.pnAdaptors.Size = new System.Drawing.Size(535, 120);
            this.pnAdaptors.TabIndex = 1;
            this.pnAdaptors.UseThemes = true;
            this.pnAdaptors.BackColor = System.Drawing.Color.Transparent;
            // 
            // lblNoAdaptors
            // 
            this.lblNoAdaptors = new Sage.Common.Controls.Label();
            this.lblNoAdaptors.Location = new System.Drawing.Point(0, 50);
            this.lblNoAdaptors.MaximumSize = new System.Drawing.Size(this.pnAdaptors.Width - 20, 50);
            this.lblNoAdaptors.MinimumSize = this.lblNoAdaptors.MaximumSize;
            this.lblNoAdaptors.Size = this.lblNoAdaptors.MinimumSize;
            this.lblNoAdaptors.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoAdaptors.BackColor = System.Drawing.Color.Transparent;
            this.lblNoAdaptors.UseThemes = true;
            this.lblNoAdaptors.Text = "No software supporting SData was found.";
            this.lblNoAdaptors.Visible = false;
            this.pnAdaptors.Controls.Add(this.lblNoAdaptors);
            // 
            // lbPnAdaptorsLoading
            // 
            this.lbPnAdaptorsLoading.AutoSize = true;
            this.lbPnAdaptorsLoading.BackColor = System.Drawing.Color.Transparent;
            this.lbPnAdaptorsLoading.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPnAdaptorsLoading.Name = "lbPnAdaptorsLoading";
            this.lbPnAdaptorsLoading.Visible = true;
            this.lbPnAdaptorsLoading.Text = "Sage SData Adapters Loading...";
            this.lbPnAdaptorsLoading.Size = new System.Drawing.Size(0, 24);
            // 
            // pictureBox1
            // 
            this.imageLoading = Resources.loading;
            this.pictureBox1.Image = this.imageLoading;
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.UseThemes = true;
            // 
            // pnAdaptorsLoading
            // 
            this.pnAdaptorsLoading.AutoScroll = true;
            this.pnAdaptorsLoading.Location = new System.Drawing.Point(15, 90);
            this.pnAdaptorsLoading.Name = "pAdaptorsLoading";
            this.pnAdaptorsLoading.Size = new System.Drawing.Size(535, 96);
            this.pnAdaptorsLoading.TabIndex = 12;
            this.pnAdaptorsLoading.Controls.Add(this.lbPnAdaptorsLoading);
            this.pnAdaptorsLoading.Controls.Add(this.pictureBox1);
            this.pnAdaptorsLoading.TabStop = false;
            this.lbPnAdaptorsLoading.Location = new System.Drawing.Point((this.pnAdaptorsLoading.Size.Width - this.lbPnAdaptorsLoading.Size.Width) / 2, 20);
            this.pictureBox1.Location = new System.Drawing.Point((this.pnAdaptorsLoading.Size.Width - this.pictureBox1.Size.Width) / 2, 45);
            // 
            // lbDesc2
            // 
            this.lbDesc2.AutoSize = false;
            this.lbDesc2.BackColor = System.Drawing.Color.Transparent;
            this.lbDesc2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDesc2.Location = new System.Drawing.Point(10, 40);
            this.lbDesc2.Name = "lbDesc2";
            this.lbDesc2.Size = new System.Drawing.Size(540, 36);
            this.lbDesc2.TabIndex = 13;
            this.lbDesc2.Text = "The Sage software applications that can use SData are listed below. To provide remote access to a Sage software application, select the adjacent check box.";
            this.lbDesc2.ToolTip = "";
            // 
            // SDataControlConfigDlg
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.lbDesc2);
            this.Controls.Add(this.pnAdaptors);
            this.Controls.Add(this.pnAdaptorsLoading);
            this.Controls.Add(this._btnAdvanced);
            this.Controls.Add(this.tbStatus);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.lbStartStop);
            this.Controls.Add(this.lbSDescription2);
            this.Controls.Add(this.lbSDataDescription);
            this.Size = new System.Drawing.Size(562, 292);
            this.Text = "SData Settings";
            ((System.ComponentModel.ISupportInitialize)(this.lbStartStop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Runs on every entry to the tab, but does nothing unless a refresh is pending.
            this.RefreshFeedStatus();
        }

        private void RefreshFeedStatus()
        {
            if (!this._feedsNeedRefresh)
            {
                return;
            }
            // Resets the UI to the loading state and disables Advanced until the worker completes.
            this.tbStatus.Text = _serviceConfig.IsServiceRunning ? Resources.tbStatus_On : Resources.tbStatus_Off;
            this._btnAdvanced.Enabled = false;
            this.pnAdaptorsLoading.Visible = true;
            this.pnAdaptors.Visible = false;
            // Clears any proxy error left from an earlier load so it cannot choose the message for
            // this one.
            this._feedHttpStatusCode = HttpStatusCode.OK;

            var bgWorker = new BackgroundWorker();
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            bgWorker.RunWorkerAsync();
            // Cleared right after starting, so re-entering the tab during a load does not start a
            // second worker.
            this._feedsNeedRefresh = false;
        }

        /// <summary>
        /// Raised by BackgroundWorker on the thread that started it, so controls can be touched
        /// here.
        /// </summary>
        void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.pnAdaptorsLoading.Visible = false;
            this.pnAdaptors.Visible = true;

            this._btnAdvanced.Enabled = true;
            if (this._feed.Entries.Count > 0)
            {
                this.lblNoAdaptors.Visible = false;

                // Removes the previous rows, and lblNoAdaptors with them, before rebuilding.
                this.pnAdaptors.Controls.Clear();
                int position = 0;
                foreach (EndPointEntry entry in _feed.Entries)
                {
                    var pane = new SAdaptorEntryPane(this._serviceConfig, entry);
                    pane.Location = new Point(0, position);
                    this.pnAdaptors.Controls.Add(pane);
                    // Rows are stacked by accumulated height. For example, rows 23 pixels high
                    // land at y = 0, 23 and 46.
                    position += pane.Height;
                }
            }
            else
            {
                // HTTP 407 from the fetch selects the proxy message; every other empty result gets
                // the generic one.
                if (this._feedHttpStatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    this.lblNoAdaptors.Text = "An issue with proxy settings has prevented SData from loading, please check your settings including the \"bypass for local\" flag";
                }
                else
                {
                    this.lblNoAdaptors.Text = "No software supporting SData was found.";
                }
                this.lblNoAdaptors.Visible = true;
            }
        }

        void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and stores both the status and the feed in fields for the
            // completion handler.
            this._feedHttpStatusCode = SDataControlConfigHelper.GetFeed(EndPointType.None, out this._feed);
        }

        #region Advanced Button

        /// <summary>
        /// Hides the button rather than disabling it, so it also stays out of view after each
        /// refresh re-enables it.
        /// </summary>
        public void DisableAdvancedButton()
        {
            this._btnAdvanced.Visible = false;
        }

        #endregion
    }
}

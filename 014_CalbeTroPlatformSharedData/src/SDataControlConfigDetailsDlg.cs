/*
 * Shows a fixed-size dialog for one application endpoint. It has one tab for each contract
 * endpoint found for that application, and each tab lists dataset names and URLs in a grid. The
 * constructor asks SDataControlConfigHelper.GetFeed for the application's contracts and wraps each
 * result in an STabPage. Each page then fetches the dataset endpoints for its contract and
 * application pair. If no contracts come back, a single tab with a fixed message is shown instead.
 * On each page the user can copy the selected cell, copy the whole list to the clipboard, or open
 * a mailto with the list as its body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.Common.Controls;
using Sage.Common.Syndication;
using Sage.SData;
using Sage.SData.Service.Config;
using Sage.Utilities;

namespace CalbeTro.Platform.SharedData
{
    public class SDataControlConfigDetailsDlg : ThemedForm
    {
        private EndPointEntry entry;
        private ServiceConfiguration oConfig;

        private IContainer components;

        private Sage.Common.Controls.TabControl tbControl;
        private Sage.Common.Controls.Button bnHelp;
        private Sage.Common.Controls.Button bnOK;
        private Sage.Common.Controls.TabPage tabPage2;

        /// <summary>
        /// One tab of the dialog. When it is built with a null entry it shows only a message and
        /// returns before InitializeComponent, so its grid, buttons and labels stay null.
        /// </summary>
        public class STabPage : Sage.Common.Controls.TabPage
        {
            private EndPointEntry entry;
            #region Controls

            private Sage.Common.Controls.Grid grid;
            private Sage.Common.Controls.Button bnEmail;
            private Sage.Common.Controls.Button bnClipboard;
            private Sage.Common.Controls.Label lbAppContract;
            private Sage.Common.Controls.Label lbDetails1;
            private Sage.Common.Controls.Label lbDetails2;
            #endregion

            public STabPage(ServiceConfiguration config, EndPointEntry entry, string appDescription)
            {
                if (entry == null)
                {
                    this.Text = appDescription;
                    Sage.Common.Controls.Label l = new Sage.Common.Controls.Label();
                    l.UseThemes = true;
                    l.AutoSize = true;
                    l.Location = new System.Drawing.Point(200, 150);
                    l.BackColor = Color.Transparent;
                    l.Text = "No further information is available for this software.";
                    base.Controls.Add(l);
                    return;
                }

                InitializeComponent();
                this.entry = entry;
                this.Text = entry.ContractName;

                // Builds the heading as appDescription, then the resource text, then the contract
                // name, then " integration.". CreateTextFromGrid reuses this heading as its first
                // line.
                lbAppContract.Text = appDescription + CalbeTro.Platform.SharedData.Properties.Resources.lbAppDescription + entry.ContractName + " integration.";

                List<SDataControlConfigHelper.sTypeValue> types = new List<SDataControlConfigHelper.sTypeValue>();
                types.Add(new SDataControlConfigHelper.sTypeValue(EndPointType.Contract, entry.ContractName));
                types.Add(new SDataControlConfigHelper.sTypeValue(EndPointType.Application, entry.ApplicationName));
                EndPointFeed feed;
                // Filters datasets by both the contract and the application. Each entry becomes
                // one row, with the dataset name as the item text and the URL added as a sub-item,
                // which CreateTextFromGrid reads back as SubItems[1].
                SDataControlConfigHelper.GetFeed(EndPointType.DataSet, types, out feed);

                foreach (EndPointEntry ep in feed.Entries)
                {
                    int index = grid.Items.Add(new ListItem(ep.DataSetName));
                    grid.Items[index].SubItems.Add(new ListSubItem(ep.Url));
                }
            }


            private void OnCopy(object sender, EventArgs e)
            {
                // Does nothing when no row is selected. Otherwise it copies the text of the
                // selected sub-item of the first selected row, so the column copied depends on
                // which cell holds the selection.
                if (this.grid.SelectedItems.Count > 0)
                {
                    System.Windows.Forms.Clipboard.SetData(DataFormats.Text, this.grid.SelectedItems[0].SelectedSubItem.Text);
                }
            }
            private void bnEmail_Click(object sender, EventArgs e)
            {
                try
                {
                    // Asks for escaped text so that newlines, spaces and colons survive inside the
                    // mailto body.
                    string email = CreateTextFromGrid(true);
                    string href = "mailto:?body=" + email;
                    Process emailClient = new Process()
                    {
                        StartInfo = new ProcessStartInfo()
                        {
                            FileName = href,
                            UseShellExecute = true,
                            RedirectStandardOutput = false,
                        },
                    };

                    emailClient.Start();
                }
                catch (Exception)
                {
                    // Any exception from starting the shell handler is reported with this single
                    // message.
                    System.Windows.Forms.MessageBox.Show("You must have a supported email client installed to use this feature", "No Supported Email Client");
                }
            }
            private void bnClipboard_Click(object sender,EventArgs e)
            {
                System.Windows.Forms.Clipboard.SetData(DataFormats.Text, CreateTextFromGrid(false));
            }

            private string CreateHtmlFromGrid()
            {
                string html = string.Empty;

                return html;
            }

            /// <summary>
            /// Produces the heading line and then one "name : url" line per grid row. For example,
            /// a row "Accounts" with URL "u" adds "Accounts : u\n". When isuri is true, the whole
            /// result passes through Uri.EscapeDataString, which turns each "\n" into "%0A" and
            /// each space into "%20".
            /// </summary>
            private string CreateTextFromGrid(bool isuri)
            {
                string contents = string.Empty;
                contents += this.lbAppContract.Text + "\n";
                foreach (ListItem li in grid.Items)
                {
                    contents += li.Text + " : " + li.SubItems[1].Text + "\n";
                }
                if (isuri)
                {
                    contents = Uri.EscapeDataString(contents);
                }

                return contents;
            }

            /// <summary>
            /// Places the controls at fixed pixel positions and gives the grid two columns: the
            /// first is 175 wide and the second auto-sizes. It also attaches a one-item context
            /// menu whose Copy entry calls OnCopy.
            /// </summary>
            public void InitializeComponent() 
            {
                this.bnEmail = new Sage.Common.Controls.Button();
                this.bnClipboard = new Sage.Common.Controls.Button();
                this.lbAppContract = new Sage.Common.Controls.Label();
                this.lbDetails1 = new Sage.Common.Controls.Label();
                this.lbDetails2 = new Sage.Common.Controls.Label();
                this.grid = new Grid();

                #region Buttons

                this.bnEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.bnEmail.Location = new System.Drawing.Point(560, 300);
                this.bnEmail.Name = "bnEmail";
                this.bnEmail.Size = new System.Drawing.Size(75, 23);
                this.bnEmail.TabIndex = 10;
                this.bnEmail.Text = CalbeTro.Platform.SharedData.Properties.Resources.bnEmail;
                this.bnEmail.UseVisualStyleBackColor = true;
                this.bnEmail.Click += new EventHandler(bnEmail_Click);
                this.bnClipboard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.bnClipboard.Location = new System.Drawing.Point(460, 300);
                this.bnClipboard.Name = "bnClipboard";
                this.bnClipboard.Size = new System.Drawing.Size(100, 23);
                this.bnClipboard.TabIndex = 9;
                this.bnClipboard.Text = CalbeTro.Platform.SharedData.Properties.Resources.bnClipboard;
                this.bnClipboard.UseVisualStyleBackColor = true;
                bnClipboard.Click += new EventHandler(bnClipboard_Click);
                this.lbAppContract.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lbAppContract.Location = new System.Drawing.Point(20, 12);
                this.lbAppContract.Name = "lbAppContract";
                this.lbAppContract.Size = new System.Drawing.Size(129, 16);
                this.lbAppContract.TabIndex = 8;
                this.lbAppContract.Text = CalbeTro.Platform.SharedData.Properties.Resources.lbAppContract;
                this.lbAppContract.ToolTip = "";
                this.lbAppContract.BackColor = Color.Transparent;
                this.lbDetails1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lbDetails1.Location = new System.Drawing.Point(20, 34);
                this.lbDetails1.Name = "lbDetails1";
                this.lbDetails1.Size = new System.Drawing.Size(273, 16);
        		this.lbDetails1.TabIndex = 6;
                this.lbDetails1.Text = CalbeTro.Platform.SharedData.Properties.Resources.lbDetailsCompany;
        		this.lbDetails1.ToolTip = "";
                this.lbDetails1.BackColor = Color.Transparent;
            	this.lbDetails2.AutoSize = false;
            	this.lbDetails2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            	this.lbDetails2.Location = new System.Drawing.Point(20, 57);
            	this.lbDetails2.Name = "lbDetails2";
            	this.lbDetails2.Size = new System.Drawing.Size(557, 52);
            	this.lbDetails2.TabIndex = 7;
                this.lbDetails2.Text = CalbeTro.Platform.SharedData.Properties.Resources.lbSdataControlConfigDetails2;
            	this.lbDetails2.ToolTip = "";
                this.lbDetails2.BackColor = Color.Transparent;

                #endregion

                #region Grid
                
                GridColumn gridColumnCompany = new GridColumn();
                gridColumnCompany.Caption = CalbeTro.Platform.SharedData.Properties.Resources.gridColumnCompany;
                this.grid.Columns.Add(gridColumnCompany);
                GridColumn gridColumnCaption = new GridColumn();
                gridColumnCaption.Caption = CalbeTro.Platform.SharedData.Properties.Resources.gridColumnCaption;
                this.grid.Columns.Add(gridColumnCaption);

                this.grid.Location = new Point(4, 120);
                this.grid.Size = new System.Drawing.Size(630,175);
                this.grid.Visible = true;
                this.grid.Enabled = true;
                this.grid.FixedSize = true;
                this.grid.AllowColumnReorder = true;

                System.Windows.Forms.MenuItem ctxCopy = new System.Windows.Forms.MenuItem(CalbeTro.Platform.SharedData.Properties.Resources.gridCopy,
                    new EventHandler(OnCopy)
                    );
                System.Windows.Forms.MenuItem[] miCtx = new System.Windows.Forms.MenuItem[1]{ ctxCopy };
                System.Windows.Forms.ContextMenu cmCtx = new System.Windows.Forms.ContextMenu(miCtx);
                this.grid.ContextMenu = cmCtx;

                this.grid.TabIndex = 5;
                this.grid.AllowColumnReorder = false;
                this.grid.AllowMultiSelect = MultiSelect.Single; 
                this.grid.FullRowSelect = true;
                this.grid.Columns[0].Width = 175;
                this.grid.Columns[1].AutoSize = true;

                this.Controls.Add(this.grid);

                #endregion

                this.Controls.Add(this.bnEmail);
                this.Controls.Add(this.bnClipboard);
                this.Controls.Add(this.lbAppContract);
                this.Controls.Add(this.lbDetails1);
                this.Controls.Add(this.lbDetails2);
            } 
        }

        /// <summary>
        /// Dereferences entry straight away, so entry must not be null. Its Description is used for
        /// the window title and is passed to every page.
        /// </summary>
        public SDataControlConfigDetailsDlg(ServiceConfiguration config, EndPointEntry entry)
        {
            InitializeComponent();
            this.oConfig = config;
            this.entry = entry;

            this.Text = entry.Description + CalbeTro.Platform.SharedData.Properties.Resources.SDataDetails;

            EndPointFeed endpoints;
            // Requests contract endpoints whose application matches entry.ApplicationName.
            SDataControlConfigHelper.GetFeed(EndPointType.Contract, EndPointType.Application, entry.ApplicationName, out endpoints);

            // An empty result still yields one tab, built with a null entry so that only the
            // fallback message appears.
            if (endpoints.Entries.Count == 0)
            {
                STabPage page = new STabPage(this.oConfig, null, entry.Description);
                this.tbControl.Controls.Add(page);
            }
            else
            {
                foreach (EndPointEntry endpoint in endpoints.Entries)
                {
                    STabPage page = new STabPage(this.oConfig, endpoint, entry.Description);
                    this.tbControl.Controls.Add(page);
                }
            }
        }

        /// <summary>
        /// Creates the dialog frame with OK and Help buttons but adds no tab pages.
        /// </summary>
        public SDataControlConfigDetailsDlg()
        {
            InitializeComponent();
        }
        private void bnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bnHelp_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this, "SData_Help.chm");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the tab control above the OK and Help buttons in a 655 by 390 client area. The
        /// tab pages are added afterwards by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbControl = new Sage.Common.Controls.TabControl();
            this.tabPage2 = new Sage.Common.Controls.TabPage();
            this.bnOK = new Sage.Common.Controls.Button();
            this.bnHelp = new Sage.Common.Controls.Button();
            this.SuspendLayout();
            // 
            // tbControl
            // 
            this.tbControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbControl.Location = new System.Drawing.Point(4, 3);
            this.tbControl.Name = "tbControl";
            this.tbControl.SelectedIndex = 0;
            this.tbControl.Size = new System.Drawing.Size(648, 352);
            this.tbControl.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(200, 100);
            this.tabPage2.TabIndex = 0;
            // 
            // bnOK
            // 
            this.bnOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bnOK.Location = new System.Drawing.Point(577, 361);
            this.bnOK.Name = "bnOK";
            this.bnOK.Size = new System.Drawing.Size(75, 23);
            this.bnOK.TabIndex = 3;
            this.bnOK.Text = "&OK";
            this.bnOK.UseVisualStyleBackColor = true;
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // bnHelp
            // 
            this.bnHelp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bnHelp.Location = new System.Drawing.Point(500, 361);
            this.bnHelp.Name = "bnHelp";
            this.bnHelp.Size = new System.Drawing.Size(75, 23);
            this.bnHelp.TabIndex = 2;
            this.bnHelp.Text = "&Help";
            this.bnHelp.UseVisualStyleBackColor = true;
            this.bnHelp.Click += new System.EventHandler(this.bnHelp_Click);
            // 
            // SDataControlConfigDetailsDlg
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 390);
            this.Controls.Add(this.bnOK);
            this.Controls.Add(this.bnHelp);
            this.Controls.Add(this.tbControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SDataControlConfigDetailsDlg";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SData Details";
            this.ResumeLayout(false);

        }
    }
}

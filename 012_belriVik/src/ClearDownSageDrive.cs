/*
 * Lists companies from the admin client in a dialog and lets the user either delete a company's
 * cloud dataset or switch its site priority between Main and Remote. Deletion runs on a
 * BackgroundWorker. The Continue handler confirms, checks that no users are counted for the
 * company, starts the worker with the selected row's CompanyData and shows a modal progress
 * dialog. The worker deletes the dataset, then the local folders, and hands a ResultMessage to the
 * completion handler, which closes the progress dialog and shows it. Each action ends by reloading
 * the list, which clears the selection and disables Continue.
 */
using teldaLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace belriVik
{
    public class ClearDownSageDrive : Form
    {
        /// <summary>
        /// Modal dialog shown while the worker runs; the progress handler writes into it and the
        /// completion handler closes it.
        /// </summary>
        private ClearDownDriveProgressBar progressBar;
        private BackgroundWorker worker;
        private string _host;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblDescription;
        private ListView lvCompanies;
        private FlowLayoutPanel btnsFlowLayout;
        private Button btnCancel;
        private Button btnContinue;
        private ColumnHeader colCompanyName;
        private ColumnHeader colDataPath;
        private ColumnHeader colLastCloudActivity;
        private Button btnRefresh;
        private PictureBox pictureBox1;
        private ColumnHeader colDatasetId;
        private ColumnHeader colPriorityLevel;
        private Button btnBecomeMainSite;
        private Button btnBecomeRemoteSite;

        public ClearDownSageDrive(string host)
        {
            InitializeComponent();

            lblDescription.Text =
                "You can use this tool to remove your company data from Sage Drive and start again or change site " +
                "priority between Main and Remote. We strongly recommend you back up before proceeding.\n\n" +

                "If you aren't comfortable with deleting files you may wish to seek the assistance of your IT " +
                "Support.\n\n" +

                "Either select the company that you want to remove from Sage Drive and click Continue or change priority " +
                "by selecting become Main or Remote Site .\n\n" +

                "Note: You must close all instances of Sage 50 Accounts application and all open\n" +
                "ACCDATA folders in Windows Explorer before continuing.";

            progressBar = new ClearDownDriveProgressBar();

            // One worker serves the whole form; while it runs, the modal progress dialog blocks
            // the buttons that would start a second run.
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(RemoveSageDrive);            
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // Progress reports carry two kinds of text: a negative percentage carries the data
            // path for the dialog's path label, and any other value carries a status line. The
            // worker is started from the UI thread, so this handler runs there and may touch the
            // dialog.
            worker.ProgressChanged += (s, e) =>
             {
                 if (e.ProgressPercentage < 0)
                     progressBar.SetDataPathLabel(e.UserState as string);
                 else
                     progressBar.UpdateDescription(e.UserState as string);
             };

            // Continue stays disabled until a row is selected; CompaniesList_SelectedIndexChanged
            // turns it on.
            btnContinue.Enabled = false;
            _host = host;

            LoadCompanies();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnContinue_Click(object sender, EventArgs eArgs)
        {
            // MultiSelect is off, so at most one row can be selected.
            ListViewItem item = (lvCompanies.SelectedItems.Count > 0) ? lvCompanies.SelectedItems[0] : null;
            if (item != null)
            {
                // Each row's Tag is the CompanyData built for it in LoadCompanies.
                CompanyData data = item.Tag as CompanyData;
                string message = "You've selected to delete company " + data.m_CompanyName + " from Sage Drive.\n\n" +
                    "This action is not reversible.\n\n" +
                    "Do you wish to continue?";

                if (MessageBox.Show(message, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Counts the User records whose company id equals this company's id. Any
                    // nonzero count is treated as the accounts software still being open
                    // somewhere, and the deletion is refused.
                    FilterCriterion fc = new FilterCriterion
                    {
                        Column = ColumnName.CN_CompanyId,
                        Operator = FilterOperator.FO_Equal,
                        Value = data.m_Id.ToString()
                    };

                    AdminClient ac = new AdminClient();
                    uint valueCount = 0;
                    ServiceCallResult res = ac.GetCount<User>(new List<FilterCriterion> { fc }, ref valueCount);
                    if (res == ServiceCallResult.SCR_Success)
                    {                        
                        if (valueCount == 0)
                        {                            
                            // The worker must start before ShowDialog, because ShowDialog blocks
                            // until the completion handler closes the progress dialog.
                            worker.RunWorkerAsync(data);                            
                            progressBar.ShowDialog(this);                            
                        }
                        else
                        {
                            MessageBox.Show("We've detected that you have not closed your Sage 50 Accounts software on all computers.\n\nPlease close Sage 50 Accounts and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }                       
                    }
                    else
                    {
                        // A failed count call is reported with the same text the worker uses for
                        // deletion failures.
                        MessageBox.Show(GetErrorMessage(res, data.m_CompanyName), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }                

                // This runs whether or not the user confirmed, so the list is reloaded after every
                // Continue with a selection.
                btnRefresh_Click(null, null);
            }
        }

        private void lvCompanies_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ColumnSorter.Sort(lvCompanies, e);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadCompanies();
            btnContinue.Enabled = false;
        }

        private void CompaniesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnContinue.Enabled = (lvCompanies.SelectedItems.Count > 0);
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closing the progress dialog lets ShowDialog in btnContinue_Click return, after which
            // the list is reloaded.
            progressBar.Close();

            // Result is read only when the worker finished normally, because reading Result after
            // an error throws. On an error or a cancellation no message is shown.
            if (e.Error == null && !e.Cancelled)
            {
                ResultMessage resultMessage = e.Result as ResultMessage;
                MessageBox.Show(resultMessage.message, resultMessage.caption, MessageBoxButtons.OK, resultMessage.icon);
            }
        }

        /// <summary>
        /// Rebuilds the list from the admin client. It keeps only companies that are cloud enabled,
        /// have a priority level other than -1 and return a non-empty dataset id. Columns are id,
        /// name, path, last activity and site.
        /// </summary>
        private void LoadCompanies()
        {
            lvCompanies.Items.Clear();
            List<CompanyEx> companies = new List<CompanyEx>();

            AdminClient ac = new AdminClient();
            ac.GetCompanyExList(ref companies);
            foreach (CompanyEx company in companies)
            {
                // The dataset id is fetched for every company, including ones then skipped,
                // because the filter needs it.
                string datasetId = ac.GetCloudDatasetId(company.m_Path, false);                
                if (company.m_fCloudEnabled && company.m_PriorityLevel != -1 && datasetId != "")
                {
                    ListViewItem item = lvCompanies.Items.Add(company.m_Id.ToString());
                    item.SubItems.Add(company.m_Company.ToString());
                    item.SubItems.Add(company.m_Path.ToString());
                    item.SubItems.Add(company.m_LastCloudActivityTime.ToString());
                    // Priority 0 is shown as Main and any other kept value as Remote. The same 0
                    // test picks the final message wording, and 0 is the level the Main button
                    // sets.
                    item.SubItems.Add(company.m_PriorityLevel == 0 ? "Main" : "Remote");
                    item.Tag = new CompanyData
                    {
                        m_Id = company.m_Id,
                        m_CompanyName = company.m_Company,
                        m_DataPath = company.m_Path,
                        m_CloudDatasetId = datasetId,
                        m_PriorityLevel = company.m_PriorityLevel
                    };
                }
            }

            // A width of -2 sizes each column to fit both its header and its contents.
            foreach (ColumnHeader header in lvCompanies.Columns)
                header.Width = -2;
        }

        /// <summary>
        /// Runs on the worker thread, so it reaches the UI only through ReportProgress and
        /// e.Result.
        /// </summary>
        private void RemoveSageDrive(object sender, DoWorkEventArgs e)
        {
            CompanyData data = e.Argument as CompanyData;

            // The -1 percentage tells the ProgressChanged handler to set the path label rather
            // than the description.
            worker.ReportProgress(-1, data.m_DataPath);

            AdminClient ac = new AdminClient();

            worker.ReportProgress(0, "Clearing down Sage Drive (this may take few minutes)");
            ServiceCallResult result = ac.DeleteDatasetFromSageDrive(data.m_DataPath);

            var resultMessage = new ResultMessage();
            // Any result other than success or the delete-failure code stops here with an error
            // and no folder cleanup. The delete-failure code still cleans the local folders, but
            // it opens the warning list with a line about the management centre entry.
            if (result != ServiceCallResult.SCR_Success && result != ServiceCallResult.SCR_SageDriveDeleteFailure)
            {
                resultMessage.message = GetErrorMessage(result, data.m_CompanyName);
                resultMessage.caption = "Error";
                resultMessage.icon = MessageBoxIcon.Error;            
            }
            else
            {
                // Warning lines start with '*', which FinalMessage turns into bullets. An empty
                // string means no problem so far.
                string warningMessage = result == ServiceCallResult.SCR_SageDriveDeleteFailure ?
                "*\tThe company has not been deleted from the Management\n\tCentre.\n" : "";
               
                RemoveSageDriveRelatedFolders(result, data.m_DataPath, data.m_CloudDatasetId, ac, ref warningMessage);

                resultMessage.message = FinalMessage(warningMessage, data.m_PriorityLevel == 0, data.m_CompanyName);

                // The caption and icon depend on whether any step appended a warning.
                if (warningMessage.Length > 0)
                {
                    resultMessage.caption = "Warning";
                    resultMessage.icon = MessageBoxIcon.Warning;
                }
                else
                {
                    resultMessage.caption = "Success";
                    resultMessage.icon = MessageBoxIcon.Information;
                }
            }

            e.Result = resultMessage;
        }

        /// <summary>
        /// Removes two local folders tied to the company: the per-user collaborate folder named
        /// after the flattened data path, and the shared folder named after the dataset id. A
        /// failure appends one starred warning line instead of aborting, so the second deletion is
        /// tried even if the first fails. The computed paths appear only in progress messages; the
        /// deletions go through the admin client.
        /// </summary>
        private void RemoveSageDriveRelatedFolders(ServiceCallResult res, string path, string datasetId, AdminClient ac, ref string warningMsg)
        {
            // path is the company data path, something like: C:\Users\Public\Documents\Sage\Accounting 2016\ACCDATA
            // When Sage Drive is enabled the path changes to C:_Users_Public_Documents_Sage_Accounting 2016_ACCDATA
            string pathWithNoSeparator = path.Replace('\\', '_').Replace('/', '_').Replace(':', '_');

            // C:\Users\USER\AppData\Local\Sage\SSB\Accounts\Collaborate\C:_Users_Public_Documents_Sage_Accounting 2016_ACCDATA
            string localAppDataPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sage\\SSB\\Accounts\\Collaborate"), pathWithNoSeparator);
            worker.ReportProgress(0, "Removing folder: " + localAppDataPath);
            if (ac.DeleteCollaborateFolder(path, false) != ServiceCallResult.SCR_Success)
            {
                warningMsg += "*\tThe collaborate folder has not been deleted.\n";
            }

            // C:\ProgramData\Sage\Accounts\SageDrive\{dataset id}
            string pd = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage\\Accounts\\SageDrive\\"), datasetId);
            worker.ReportProgress(0, "Removing folder: " + pd);
            if (ac.DeleteDatasetFromSageDriveFolder(datasetId) != ServiceCallResult.SCR_Success)
            {
                warningMsg += "*\tThe Sage Drive folder has not been deleted.\n";
            }
        }

        /// <summary>
        /// Maps a service result to user text. Connection and WCF errors share one message, and any
        /// code not listed, success included, gets the generic clear-down failure text.
        /// </summary>
        private string GetErrorMessage(ServiceCallResult res, string companyName)
        {      
            string msg = "";
            switch (res)
            {
                case ServiceCallResult.SCR_SageDriveConnectionError:
                case ServiceCallResult.SCR_WCFError:
                    msg = "Company " + companyName + " can not be deleted as it has not been possible to connect to the Sage Data Service.\n\nPlease check your internet connection and try again.";
                    break;
                case ServiceCallResult.SCR_NotSupportedError:
                    msg = "Company " + companyName + " can not be deleted as the version of the Sage Data Service is unsupported.\n\n" +
                        "Please upgrade your version of the Sage Data Service or follow the steps in Ask Sage to remove a company from Sage Drive.";
                    break;
                case ServiceCallResult.SCR_EDtwCloseError:
                    msg = "We've detected that you have not closed your ACCDATA folder on all computers.\n\nPlease close ACCDATA and try again.";
                    break;
                case ServiceCallResult.SCR_SqlScriptsFailure:
                    msg = "Company " + companyName + " can not be deleted as it has not been possible to edit the SQL files.\n\nPlease try again.";
                    break;
                case ServiceCallResult.SCR_SageDriveCloudClientDeleteFailure:
                    msg = "Company " + companyName + " can not be deleted as it has not been possible to remove the cloud client.\n\nPlease try again.";
                    break;
                default:
                    msg = "It has not been possible to clear down Sage Drive.\n\nPlease ensure the Sage Data Service is running correctly and try again.";
                    break;
            }

            return msg;
        }

        /// <summary>
        /// With warnings, lists them under a heading and replaces every '*' with a bullet. Without
        /// warnings, tells a Main site to re-upload and any other site to reconnect.
        /// </summary>
        private string FinalMessage(string warningMsg, bool isMasterSite, string companyName)
        {
            string msg = "";
            if (warningMsg.Length > 0)
            {
                msg = "It has not been possibly to fully remove " + companyName + " from Sage Drive:\n";
                msg += warningMsg + "\n";
                msg += "To completely remove this company from Sage Drive visit Ask Sage article 32921 and follow the onscreen help.";
                msg = msg.Replace("*", "•");
            }
            else
            {
                string action = isMasterSite ? "re-upload your data." : "reconnect to your data.";
                msg = "You've now removed your companies from Sage Drive.\n\n" +
                     "If required, you can " + action +
                     " For help with this please visit the Saae Drive Help Centre.";
            }

            return msg;
        }

        /// <summary>
        /// Sets the selected company's priority level to 0, which LoadCompanies shows as Main, then
        /// reloads the list even when nothing was selected.
        /// </summary>
        void btnBecomeMainSite_Click(object sender, EventArgs e)
        {
            ListViewItem item = (lvCompanies.SelectedItems.Count > 0) ? lvCompanies.SelectedItems[0] : null;
            if (item != null)
            {
                CompanyData data = item.Tag as CompanyData;
                AdminClient ac = new AdminClient();
                if (!ac.BecomeMainSite(data.m_DataPath, 0))
                    MessageBox.Show("Unable to update priority level.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            btnRefresh_Click(null, null);
        }

        void btnBecomeRemoteSite_Click(object sender, EventArgs e)
        {
            ListViewItem item = (lvCompanies.SelectedItems.Count > 0) ? lvCompanies.SelectedItems[0] : null;
            if (item != null)
            {
                CompanyData data = item.Tag as CompanyData;
                AdminClient ac = new AdminClient();
                // Same call as the Main button but with level 100, which the list shows as Remote.
                if (!ac.BecomeMainSite(data.m_DataPath, 100))
                    MessageBox.Show("Unable to update priority level.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            btnRefresh_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-column, three-row table: the icon sits on the left, and on the right are
        /// the description, the company list and a right-to-left button row, which puts Close at
        /// the far right. Close is also the AcceptButton, so Enter closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ClearDownSageDrive));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.btnsFlowLayout = new FlowLayoutPanel();
            this.btnCancel = new Button();
            this.btnContinue = new Button();
            this.btnRefresh = new Button();
            this.btnBecomeMainSite = new Button();
            this.btnBecomeRemoteSite = new Button();
            this.lblDescription = new Label();
            this.lvCompanies = new ListView();
            this.colDatasetId = new ColumnHeader();
            this.colCompanyName = new ColumnHeader();
            this.colDataPath = new ColumnHeader();
            this.colLastCloudActivity = new ColumnHeader();
            this.colPriorityLevel = new ColumnHeader();
            this.pictureBox1 = new PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.btnsFlowLayout.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 7.836257F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 92.16374F));
            this.tableLayoutPanel1.Controls.Add(this.btnsFlowLayout, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDescription, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lvCompanies, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 52F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 8F));
            this.tableLayoutPanel1.Size = new Size(652, 427);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnsFlowLayout
            // 
            this.btnsFlowLayout.Controls.Add(this.btnCancel);
            this.btnsFlowLayout.Controls.Add(this.btnContinue);
            this.btnsFlowLayout.Controls.Add(this.btnRefresh);
            this.btnsFlowLayout.Controls.Add(this.btnBecomeMainSite);
            this.btnsFlowLayout.Controls.Add(this.btnBecomeRemoteSite);
            this.btnsFlowLayout.Dock = DockStyle.Fill;
            this.btnsFlowLayout.FlowDirection = FlowDirection.RightToLeft;
            this.btnsFlowLayout.Location = new Point(54, 395);
            this.btnsFlowLayout.Name = "btnsFlowLayout";
            this.btnsFlowLayout.Size = new Size(595, 29);
            this.btnsFlowLayout.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.FlatAppearance.BorderColor = SystemColors.WindowText;
            this.btnCancel.ForeColor = SystemColors.WindowText;
            this.btnCancel.Location = new Point(517, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.AutoSize = true;
            this.btnContinue.FlatAppearance.BorderColor = SystemColors.WindowText;
            this.btnContinue.ForeColor = SystemColors.WindowText;
            this.btnContinue.Location = new Point(436, 3);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(75, 25);
            this.btnContinue.TabIndex = 1;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new EventHandler(this.btnContinue_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.Location = new Point(355, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 25);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnBecomeMainSite
            // 
            this.btnBecomeMainSite.Location = new Point(247, 3);
            this.btnBecomeMainSite.Name = "btnBecomeMainSite";
            this.btnBecomeMainSite.Size = new Size(102, 25);
            this.btnBecomeMainSite.TabIndex = 4;
            this.btnBecomeMainSite.Text = "Become Main Site";
            this.btnBecomeMainSite.UseVisualStyleBackColor = true;
            this.btnBecomeMainSite.Click += new EventHandler(this.btnBecomeMainSite_Click);
            // 
            // btnBecomeRemoteSite
            // 
            this.btnBecomeRemoteSite.Location = new Point(124, 3);
            this.btnBecomeRemoteSite.Name = "btnBecomeRemoteSite";
            this.btnBecomeRemoteSite.Size = new Size(117, 25);
            this.btnBecomeRemoteSite.TabIndex = 5;
            this.btnBecomeRemoteSite.Text = "Become Remote Site";
            this.btnBecomeRemoteSite.UseVisualStyleBackColor = true;
            this.btnBecomeRemoteSite.Click += new EventHandler(this.btnBecomeRemoteSite_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new Font("Calibri", 10.5F, FontStyle.Bold);
            this.lblDescription.Location = new Point(54, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new Padding(0, 20, 0, 0);
            this.lblDescription.Size = new Size(595, 222);
            this.lblDescription.TabIndex = 0;
            // 
            // lvCompanies
            // 
            this.lvCompanies.Columns.AddRange(new ColumnHeader[] {
                this.colDatasetId,
                this.colCompanyName,
                this.colDataPath,
                this.colLastCloudActivity,
                this.colPriorityLevel});
            this.lvCompanies.FullRowSelect = true;
            this.lvCompanies.Location = new Point(54, 225);
            this.lvCompanies.MultiSelect = false;
            this.lvCompanies.Name = "lvCompanies";
            this.lvCompanies.Size = new Size(595, 164);
            this.lvCompanies.TabIndex = 1;
            this.lvCompanies.UseCompatibleStateImageBehavior = false;
            this.lvCompanies.View = View.Details;
            this.lvCompanies.ColumnClick += new ColumnClickEventHandler(this.lvCompanies_ColumnClick);
            this.lvCompanies.SelectedIndexChanged += new EventHandler(this.CompaniesList_SelectedIndexChanged);
            // 
            // colDatasetId
            // 
            this.colDatasetId.Text = "ID";
            this.colDatasetId.Width = 28;
            // 
            // colCompanyName
            // 
            this.colCompanyName.Text = "Company Name";
            this.colCompanyName.Width = 99;
            // 
            // colDataPath
            // 
            this.colDataPath.Text = "Data Path";
            this.colDataPath.Width = 189;
            // 
            // colLastCloudActivity
            // 
            this.colLastCloudActivity.Text = "Last Cloud Activity";
            this.colLastCloudActivity.Width = 351;
            // 
            // colPriorityLevel
            // 
            this.colPriorityLevel.Text = "Site";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(45, 65);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // ClearDownSageDrive
            // 
            this.AcceptButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(654, 427);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(670, 650);
            this.Name = "ClearDownSageDrive";
            this.Text = "Remove a company from Sage Drive";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.btnsFlowLayout.ResumeLayout(false);
            this.btnsFlowLayout.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Per-row snapshot of a company, stored in each list item's Tag and passed to the worker as
    /// its argument.
    /// </summary>
    class CompanyData
    {
        public Int32 m_Id;
        public string m_CompanyName;
        public string m_DataPath;
        public string m_CloudDatasetId;
        public int m_PriorityLevel;
    }

    /// <summary>
    /// Text, caption and icon built on the worker thread and shown by the completion handler.
    /// </summary>
    class ResultMessage
    {
        public string message;
        public string caption;
        public MessageBoxIcon icon;
    }
}

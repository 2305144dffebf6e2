/*
 * Edits a set of data service registry settings in a modal dialog. The constructor keeps the
 * settings object and an admin client. Load copies every field into its check box or text box, and
 * Apply copies the values back and sets DialogResult to OK. The caller reads the edited values
 * through GetDataServiceRegSettings once the dialog returns. However the form closes, the closing
 * handler disconnects the admin client if it is still connected.
 */
using System;
using System.Windows.Forms;
using teldaLix;

namespace belriVik
{
    public partial class RegSettings : Form
    {
        /// <summary>
        /// Settings being edited; Load reads from it and Apply writes into it.
        /// </summary>
        DataServiceRegSettings _dsrs;
        /// <summary>
        /// Admin client whose connection this dialog ends when it closes.
        /// </summary>
        AdminClient _ac;

        public RegSettings(DataServiceRegSettings dsrs,
                           AdminClient            ac)
        {
            _dsrs = dsrs;
            _ac = ac;
            InitializeComponent();
        }

        /// <summary>
        /// Load mirrors btnApply_Click field for field, so a new setting must be added to both to
        /// round-trip. The UDP, encryption and timeout controls are disabled in the designer, so
        /// the user cannot change them, but Apply still writes their values back.
        /// </summary>
        private void RegSettings_Load(object sender, EventArgs e)
        {
            cb_loggingenabled.Checked = _dsrs.m_DataServiceLoggingEnabled;
            cb_errors.Checked = _dsrs.m_LogErrors;
            cb_warnings.Checked = _dsrs.m_LogWarnings;
            cb_info.Checked = _dsrs.m_LogInformation;
            cb_verbose.Checked = _dsrs.m_LogVerbose;
            cb_general.Checked = _dsrs.m_LogGeneral;
            cb_cloud.Checked = _dsrs.m_LogCloud;
            cb_httpreq.Checked = _dsrs.m_LogHttpRequest;
            cb_verbqueue.Checked = _dsrs.m_LogVerbQueue;
            cb_bgtasks.Checked = _dsrs.m_LogBackgroundTasks;
            cb_fileio.Checked = _dsrs.m_LogFileIO;
            cb_truncation.Checked = _dsrs.m_DisableLogFileTruncation;

            cb_ctrllogging.Checked = _dsrs.m_ControlServiceLoggingEnabled;

            cb_udp.Checked = _dsrs.m_DisableUdp;
            cb_enc.Checked = _dsrs.m_DisableTrafficEncryption;
            cb_timeout.Checked = _dsrs.m_RequestTimeoutEnabled;
            // The timeout is shown as decimal text, for example 30000 becomes "30000", which Apply
            // parses back with Convert.ToInt32.
            txtTimeout.Text = _dsrs.m_RequestTimeoutMs.ToString();
            cb_dumps.Checked = _dsrs.m_DisableCrashDumps;
            cb_notifications.Checked = _dsrs.m_DisableClientNotifications;

            cb_backuplogging.Checked = _dsrs.m_EnableBackupLogging;
            cb_restorelogging.Checked = _dsrs.m_EnableRestoreLogging;
            cb_retainss.Checked = _dsrs.m_RetainSnapshots;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves _dsrs untouched; closing still runs the FormClosing handler.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            _dsrs.m_DataServiceLoggingEnabled = cb_loggingenabled.Checked;
            _dsrs.m_LogErrors = cb_errors.Checked;
            _dsrs.m_LogWarnings = cb_warnings.Checked;
            _dsrs.m_LogInformation = cb_info.Checked;
            _dsrs.m_LogVerbose = cb_verbose.Checked;
            _dsrs.m_LogGeneral = cb_general.Checked;
            _dsrs.m_LogCloud = cb_cloud.Checked;
            _dsrs.m_LogHttpRequest = cb_httpreq.Checked;
            _dsrs.m_LogVerbQueue = cb_verbqueue.Checked;
            _dsrs.m_LogBackgroundTasks = cb_bgtasks.Checked;
            _dsrs.m_LogFileIO = cb_fileio.Checked;
            _dsrs.m_DisableLogFileTruncation = cb_truncation.Checked;

            _dsrs.m_ControlServiceLoggingEnabled = cb_ctrllogging.Checked;

            _dsrs.m_DisableUdp = cb_udp.Checked;
            _dsrs.m_DisableTrafficEncryption = cb_enc.Checked;
            _dsrs.m_RequestTimeoutEnabled = cb_timeout.Checked;
            // Empty or non-numeric text makes Convert.ToInt32 throw FormatException, after the
            // fields above are already written and before DialogResult is set.
            _dsrs.m_RequestTimeoutMs = Convert.ToInt32(txtTimeout.Text);
            _dsrs.m_DisableCrashDumps = cb_dumps.Checked;
            _dsrs.m_DisableClientNotifications = cb_notifications.Checked;

            _dsrs.m_EnableBackupLogging = cb_backuplogging.Checked;
            _dsrs.m_EnableRestoreLogging = cb_restorelogging.Checked;
            _dsrs.m_RetainSnapshots = cb_retainss.Checked;

            // There is no Close call here: for a form shown with ShowDialog, setting DialogResult
            // ends the dialog and raises FormClosing.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns the same settings reference, which holds Apply's edits if Apply ran.
        /// </summary>
        public DataServiceRegSettings GetDataServiceRegSettings()
        {
            return _dsrs;
        }

        private void RegSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs after both Apply and Cancel, so the connection ends whatever the outcome.
            if (_ac.IsConnected())
            {
                _ac.Disconnect();
            }
        }
    }
}

/*
 * Talks to a local admin service through AdminClient. Each method opens its own connection with
 * the same fixed connection arguments, does one job and disconnects. RaiseEvent forwards a single
 * event and reports whether a connection was made. GetPendingOneDriveUploadBackups asks for
 * backups of one dataset whose item extra info is neither "Uploaded" nor "Not Applicable".
 */
using System;
using System.Collections.Generic;
using teldaLix;
using Backup = teldaLix.Backup;

namespace MelroLor
{
    public class DataServiceLink
    {
        public DataServiceLink()
        {
        }

        /// <summary>
        /// Returns false without raising anything when the connection fails; true means the event
        /// call was issued, not that it succeeded.
        /// </summary>
        public bool RaiseEvent(EventScope eventScope, EventZone eventZone, EventType eventType, EventState eventState, string dataPath, string param)
        {
            using (AdminClient ac = new AdminClient())
            {
                ac.Connect_Raw(
                        "127.0.0.1",
                        24,
                        "MelroLor",
                        ClientType.ClientType_Admin);
                if (ac.IsConnected())
                {
                    ac.RaiseEvent(eventScope, eventZone, eventType, eventState, dataPath, param);
                    // Disposing the client releases nothing; the connection is closed here.
                    ac.Disconnect();
                    return true;
                }
            }
            return false;
        }

        public List<Backup> GetPendingOneDriveUploadBackups(AccountsDataset dataset)
        {
            using (AdminClient ac = new AdminClient())
            {
                List<Backup> backupList = new List<Backup>();

                ac.Connect_Raw(
                        "127.0.0.1",
                        24,
                        "MelroLor",
                        ClientType.ClientType_Admin);
                if (ac.IsConnected())
                {
                    List<FilterCriterion> filterList = new List<FilterCriterion>();
                    List<SortCriterion> sortList = new List<SortCriterion>();

                    FilterCriterion filterCriterionOneDrive = new FilterCriterion();
                    filterCriterionOneDrive.Column = ColumnName.BackupItem_ExtraInfo;
                    filterCriterionOneDrive.Operator = FilterOperator.NotEqualTo;
                    filterCriterionOneDrive.Value = "Uploaded";
                    filterList.Add(filterCriterionOneDrive);

                    FilterCriterion filterCriterionOneDriveNotApplicable = new FilterCriterion();
                    filterCriterionOneDriveNotApplicable.Column = ColumnName.BackupItem_ExtraInfo;
                    filterCriterionOneDriveNotApplicable.Operator = FilterOperator.NotEqualTo;
                    filterCriterionOneDriveNotApplicable.Value = "Not Applicable";
                    filterList.Add(filterCriterionOneDriveNotApplicable);

                    // The data path is lower-cased and given a trailing backslash, so "C:\Data"
                    // becomes "c:\data\" and the Contains match cannot hit a sibling folder such
                    // as "c:\database".
                    string datasetPath = dataset.DataPath.ToLower() + "\\";
                    FilterCriterion accountsPathFilter = new FilterCriterion();
                    accountsPathFilter.Column = ColumnName.Backup_SourcePath;
                    accountsPathFilter.Operator = FilterOperator.Contains;
                    accountsPathFilter.Value = datasetPath;
                    filterList.Add(accountsPathFilter);

                    // The count is fetched first and used as the number of rows to read from
                    // offset zero, so one query returns every matching backup; the last-row output
                    // is not used.
                    uint backupCount = 0;
                    ac.GetCount<Backup>(filterList, ref backupCount);
                    uint dummyuintLast = 0;
                    ac.QueryData<Backup>(0u /* skip */, backupCount, ref backupList, ref dummyuintLast, sortList, filterList);
                    ac.Disconnect();
                }

                // When the connection fails, the list comes back empty, not null.
                return backupList;
            }
        }
    }
}

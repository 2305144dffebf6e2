/*
 * Gathers the backup files that are waiting for upload for one dataset, queues their paths for the
 * base Backup, and builds the notification text that goes with them. Backups whose status shows a
 * failed data integrity check are still queued, but each one also adds a warning line.
 * ShouldDeleteFiles returns false.
 */
using System;
using System.IO;
using teldaLix;
using Sage.Data.Exchange.Model;

namespace MelroLor
{
	internal class CloudBackup : Sage.Data.Exchange.Model.Backup, IBackupWithOptionalDeletion
	{
		AccountsDataset Dataset { get;  set; }
	    public CloudBackup(IDataset dataset) 
	    {
            // The `as` cast leaves Dataset null when the argument is not an AccountsDataset.
            Dataset = dataset as AccountsDataset;
	    }

        protected override bool OnRun(INotifyProgress progress, out string NotificationText)
        {
            NotificationText = string.Empty;

            var link = new DataServiceLink();

            // Every pending backup's path is added to FilesList, whatever its status.
            foreach (var backup in link.GetPendingOneDriveUploadBackups(Dataset))
            {
                if (backup.BackupStatus == BackupState.CorruptDataIntegrityCheckFailed)
                {
                    DateTime tDateTime;
                    string BackupTime = string.Empty;
                    // A parseable Time is split into a date part and a time part; otherwise the
                    // raw string follows "on".
                    if (DateTime.TryParse(backup.Time, out tDateTime))
                    {
                        BackupTime = "on " + tDateTime.ToString("dd/MM/yyy") + " at " + tDateTime.ToString("HH:mm:ss");
                    }
                    else
                    {
                        BackupTime = "on " + backup.Time;
                    }

                    NotificationText = NotificationText + "IMPORTANT - When the scheduled backup for " + backup.CompanyName + " was taken " + BackupTime + ", errors were detected in the data.\n";
                }

                FilesList.Add(backup.BackupPath);
            }

            // The advice paragraph is added only after at least one warning. The closing signature
            // is always added, so the text is never empty on return.
            if (NotificationText != string.Empty)
            {
                NotificationText = NotificationText + "\nPlease log into the company and select File > Maintenance > Check Data for more details.\n";
                NotificationText = NotificationText + "We advise that you stop processing until these errors have been resolved.\n\n";
            }

            NotificationText = NotificationText + "Automated notification from the Sage Accounts Backup manager.";

            // With no pending backups this returns false, even though the text still holds the
            // signature.
            return FilesList.Count > 0;
        }

        public bool ShouldDeleteFiles { get { return false; } }
    }
}

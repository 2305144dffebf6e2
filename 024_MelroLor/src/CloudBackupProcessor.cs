/*
 * Gives CloudBackupAppService its backup processor, which creates a new CloudBackup for each
 * dataset.
 */
using Sage.Data.Exchange.Model;

namespace MelroLor
{
    internal class CloudBackupProcessor : BackupProcessor
    {
        public CloudBackupProcessor(CloudBackupAppService appService) : base(appService)
        {
        }

        public override IBackup CreateBackup(IDataset dataset)
        {
            return new CloudBackup(dataset);
        }
    }
}

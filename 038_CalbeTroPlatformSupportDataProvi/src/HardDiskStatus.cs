/*
 * Immutable record of one drive: its letter, file system name, and total and free space in bytes.
 * ComputerSystemDataGatherer fills it from DriveInfo for fixed drives, and CoreDataProvider reads
 * it and rounds the byte counts to gigabytes.
 */
using System.Management;

namespace CalbeTro.Platform.Support.DataProvider
{
    internal class HardDiskStatus
    {
        private readonly string driveLetter_;
        private readonly string fileSystem_;
        private readonly ulong size_;
        private readonly ulong freeSpace_;

        public HardDiskStatus(string driveLetter, string fileSystem, ulong size, ulong freeSpace)
        {
            driveLetter_ = driveLetter;
            fileSystem_ = fileSystem;
            size_ = size;
            freeSpace_ = freeSpace;
        }

        public string DriveLetter
        {
            get { return driveLetter_; }
        }

        public string FileSystem
        {
            get { return fileSystem_; }
        }

        public ulong Size
        {
            get { return size_; }
        }

        /// <summary>
        /// Free space available to the current user, which can be less than the drive's total free
        /// space when quotas apply.
        /// </summary>
        public ulong FreeSpace
        {
            get { return freeSpace_; }
        }
    }
}

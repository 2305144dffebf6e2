/*
 * Reads machine facts: fixed drive sizes through DriveInfo, the computer name, default printer and
 * processor through WMI queries, and the user from Environment. The computer name and processor
 * methods throw DataRetrievalException when WMI yields nothing. The printer method falls back to
 * "N/A".
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.IO;

namespace CalbeTro.Platform.Support.DataProvider
{
    internal static class ComputerSystemDataGatherer
    {
        /// <summary>
        /// This is a lazy iterator, so drives are queried only while the caller enumerates it. Any
        /// exception from DriveInfo therefore surfaces inside the caller's loop.
        /// </summary>
        public static IEnumerable<HardDiskStatus> GetHardDiskStatuses()
        {
            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                // Removable, network, optical and RAM drives are skipped.
                if (drive.DriveType != DriveType.Fixed)
                {
                    continue;
                }

                // "C:\" becomes "C:".
                var driveLetter = drive.Name.Replace(@"\", "");
                yield return new HardDiskStatus(
                    driveLetter,
                    drive.DriveFormat,
                    (ulong) drive.TotalSize,
                    (ulong) drive.AvailableFreeSpace);
            }
        }

        public static string GetComputerName()
        {
            ManagementClass mgtClass = new ManagementClass("Win32_ComputerSystem");
            string name = null;

            // Only the first Win32_ComputerSystem instance is read.
            foreach (ManagementObject o in mgtClass.GetInstances())
            {
                name = o["Name"].ToString();
                break;
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new DataRetrievalException("Could not retrieve computer name");
            }

            return name;
        }

        public static string GetUserName()
        {
            string fullUserName = Environment.UserDomainName + "\\" + Environment.UserName;

            if (string.IsNullOrEmpty(fullUserName))
            {
                throw new DataRetrievalException("Could not retrieve user name");
            }

            return fullUserName;
        }

        public static string GetDefaultPrinterName()
        {
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("SELECT Name FROM Win32_Printer WHERE Default = True");
            // Stays "N/A" when WMI reports no default printer.
            string printerName = "N/A";


            foreach (ManagementObject printer in searcher.Get())
            {
                printerName = printer["Name"].ToString();
                break;
            }

            return printerName;
        }

        public static string GetProcessorName()
        {
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("SELECT Name FROM Win32_Processor");
            string processor = null;

            // The loop variable name is reused, but this query reads processors. On multi-socket
            // machines only the first one is reported.
            foreach (ManagementObject printer in searcher.Get())
            {
                processor = printer["Name"].ToString();
                break; // Only fetch the first one
            }

            if (string.IsNullOrEmpty(processor))
            {
                throw new DataRetrievalException("Could not retrieve processor name");
            }

            return processor;
        }
    }
}

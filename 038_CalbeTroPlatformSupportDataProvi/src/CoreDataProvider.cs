/*
 * Builds one indented XML report, with no declaration, describing this program, related installed
 * applications and the machine. The report is built by calling gatherer classes inside a wrapper
 * that turns each probe's exception into a nested retrieval-error element, so one failing probe
 * never stops the rest. Set ActiveApplicationName before calling GetXML, because it is used to
 * skip that application in the list of others and is passed to the submissions version probe. The
 * class is exposed to COM under a fixed GUID and ProgId.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using CalbeTro.Platform.Support.DataProvider.Interfaces;

namespace CalbeTro.Platform.Support.DataProvider
{
    [ComVisible(true)]
    [Guid("A77D8495-AEB4-48C8-9C6D-D805C8904D10")]
    [ProgId("DALRONO.14.Platform.Support.DataProvider.CoreDataProvider")]
    public class CoreDataProvider : ICoreDataProvider
    {
        /// <summary>
        /// Used by GetXML. If it is still null, the submissions version probe throws inside its
        /// wrapper, and that element holds a retrieval-error instead of a version.
        /// </summary>
        private string activeApplicationName_;

        public string ActiveApplicationName
        {
            get { return activeApplicationName_; }
            set { activeApplicationName_ = value; }
        }

        #region ICoreDataProvider Members

        /// <summary>
        /// Writes elements in a fixed nesting: platform-info holds program-details,
        /// licence-information and system-details. The order of the WriteStartElement and
        /// WriteEndElement calls has to match exactly, or XmlWriter throws or produces a different
        /// tree.
        /// </summary>
        public string GetXML()
        {
            #region Write each XML element to string, then return the string itself

            var settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = true
            };

            var sb = new StringBuilder();
            
            var xw = XmlWriter.Create(sb, settings);

            // Opens the named element and runs the probe. If the probe throws, it appends a
            // retrieval-error child with the exception type, message and stack trace. The finally
            // block always closes the element, so the element count stays balanced. Anything the
            // probe wrote before it threw is kept ahead of the error.
            LabelledAction labelledAction = (elementName, doContent) =>
            {
                xw.WriteStartElement(elementName);
                try
                {
                    doContent();
                }
                catch (Exception e)
                {
                    xw.WriteStartElement("retrieval-error");
                    xw.WriteElementString("type", e.GetType().FullName);
                    xw.WriteElementString("message", e.Message);
                    xw.WriteElementString("stack-trace", e.StackTrace);
                    xw.WriteEndElement();
                }
                finally
                {
                    xw.WriteEndElement();
                }
            };

            #region start-element: platform-info

            xw.WriteStartElement("platform-info");

            #endregion

            #region start-element: program-details

            xw.WriteStartElement("program-details");
            {
                    labelledAction("dalrono-desktop-version", () => { xw.WriteString(DesktopDataGatherer.GetDALRONODesktopVersion()); });
                    labelledAction("report-designer-version", () => { xw.WriteString(DesktopDataGatherer.GetReportDesignerVersion()); });
                    labelledAction("internet-submissions-version", () => { xw.WriteString(DesktopDataGatherer.GetInternetSubmissionsVersion(activeApplicationName_)); });
            }
            xw.WriteEndElement();

            #endregion

            #region start-element: licence-information

            xw.WriteStartElement("licence-information");
            {
                    labelledAction("other-sage-applications", () =>
                    {
                        // The name is compared exactly, so only an entry identical to the active
                        // application is left out.
                        foreach (string app in DesktopDataGatherer.GetRegisteredApplications())
                        {
                            if (app != activeApplicationName_)
                            {
                                xw.WriteStartElement("app-name");
                                xw.WriteString(app);
                                xw.WriteEndElement();
                            }
                        }
                    });
            }
            xw.WriteEndElement();

            #endregion

            #region start-element: system-details

            xw.WriteStartElement("system-details");
            {
                // One OperatingSystemDataGatherer instance serves every operating-system probe
                // below.
                var os = new OperatingSystemDataGatherer();

                labelledAction("windows-variant", () => { xw.WriteString(os.GetWindowsVariant()); });
                labelledAction("windows-version", () => { xw.WriteString(os.GetWindowsVersion()); });
                labelledAction("windows-directory", () => { xw.WriteString(os.GetWindowsDirectory()); });
                labelledAction("windows-system-directory", () => { xw.WriteString(os.GetSystemX86Directory()); });
                labelledAction("application-data", () => { xw.WriteString(os.GetApplicationDataDirectory()); });
                labelledAction("common-application-data", () => { xw.WriteString(os.GetCommonApplicationDataDirectory()); });
                labelledAction("local-application-data", () => { xw.WriteString(os.GetLocalApplicationDataDirectory()); });
                
                // The memory element itself sits outside the wrapper, so only its total and free
                // children are protected. Each child carries value and units attributes rather
                // than text.
                xw.WriteStartElement("memory");
                labelledAction("total", () =>
                {
                    xw.WriteAttributeString("value", os.GetTotalPhysicalMemoryMB());
                    xw.WriteAttributeString("units", "MB");
                });
                labelledAction("free", () =>
                {
                    xw.WriteAttributeString("value", os.GetFreePhysicalMemoryMB());
                    xw.WriteAttributeString("units", "MB");
                });
                xw.WriteEndElement();

                labelledAction("computer-locale", () => { xw.WriteString(os.GetLocale()); });

                labelledAction("hard-disks", () =>
                {
                    foreach (var hardDisk in ComputerSystemDataGatherer.GetHardDiskStatuses())
                    {
                        xw.WriteStartElement("disk");

                        xw.WriteAttributeString("drive-letter", hardDisk.DriveLetter);
                        xw.WriteAttributeString("file-system", hardDisk.FileSystem);

                        xw.WriteStartElement("size");
                        // Converts bytes to gigabytes with factors of 1024. For example,
                        // 256,060,514,304 bytes gives about 238.475, written as 238.47. ToString
                        // uses the current culture, so the decimal separator can differ between
                        // machines.
                        var sizeInGB = hardDisk.Size/1024.0/1024.0/1024.0;
                        xw.WriteAttributeString("value", Math.Round(sizeInGB, 2).ToString());
                        xw.WriteAttributeString("units", "GB");
                        xw.WriteEndElement();

                        xw.WriteStartElement("free-space");
                        var freeSpaceInGB = hardDisk.FreeSpace/1024.0/1024.0/1024.0;
                        xw.WriteAttributeString("value", Math.Round(freeSpaceInGB, 2).ToString());
                        xw.WriteAttributeString("units", "GB");
                        xw.WriteEndElement();
                                
                        xw.WriteEndElement();
                    }
                });
                labelledAction("processor", () => { xw.WriteString(ComputerSystemDataGatherer.GetProcessorName()); });
                labelledAction("computer-name", () => { xw.WriteString(ComputerSystemDataGatherer.GetComputerName()); });
                labelledAction("domain-name", () => { xw.WriteString(NetworkDataGatherer.GetDomainName()); });
                labelledAction("network-speed-mbps", () => { xw.WriteString(NetworkDataGatherer.GetNetworkSpeed()); });
                labelledAction("firewall", () => { xw.WriteString(NetworkDataGatherer.GetFirewall()); });
                labelledAction("windows-user", () => { xw.WriteString(ComputerSystemDataGatherer.GetUserName()); });
                labelledAction("default-printer", () => { xw.WriteString(ComputerSystemDataGatherer.GetDefaultPrinterName()); });

                // Attributes have to be written before any child content, which these are.
                labelledAction("default-browser", () =>
                {
                    var versionInfo = SoftwareDataGatherer.GetDefaultBrowserInfo();
                    xw.WriteAttributeString("name", versionInfo.Name);
                    xw.WriteAttributeString("version", versionInfo.Version);
                });
                labelledAction("anti-virus-software", () => { xw.WriteString(SoftwareDataGatherer.GetAntiVirus()); });
                labelledAction("ie-installed", () => { writeAppInstalledElement(xw, SoftwareDataGatherer.GetIEProductVersion()); });
                labelledAction("microsoft-dotnet", () =>
                {
                    foreach (var version in SoftwareDataGatherer.GetDotNetVersions())
                    {
                        xw.WriteStartElement("dotnet-framework");
                        xw.WriteAttributeString("version", version.Version);
                        // A service pack of zero means none, so the attribute is left out.
                        if (version.ServicePack != 0)
                        {
                            xw.WriteAttributeString("service-pack", version.ServicePack.ToString());
                        }
                        xw.WriteEndElement();
                    }
                });
                labelledAction("flash-installed", () => { writeAppInstalledElement(xw, SoftwareDataGatherer.GetFlashVersion()); });
                labelledAction("microsoft-office-installed", () => { writeAppInstalledElement(xw, SoftwareDataGatherer.GetMSOfficeVersion()); });
                labelledAction("internet-connection", () => { xw.WriteString(NetworkDataGatherer.CheckInternetConnection()); });
                labelledAction("proxy-address", () => { xw.WriteString(NetworkDataGatherer.GetProxyAddress()); });
            }
            xw.WriteEndElement();

            #endregion

            #region end-element: platform-info

            xw.WriteEndElement();

            #endregion

            // WriteEndDocument closes any element still open, and Flush pushes buffered output
            // into the StringBuilder. Without them, ToString could return a truncated report.
            xw.WriteEndDocument();
            xw.Flush();
            #endregion

            #region return final string result

                var xmlResult = sb.ToString();

            #endregion

                return xmlResult;
        }

        /// <summary>
        /// A null or empty version produces an empty not-installed element. Anything else produces
        /// a version element holding the string.
        /// </summary>
        private static void writeAppInstalledElement(XmlWriter writer, string appVersion)
        {
            if (!String.IsNullOrEmpty(appVersion))
            {
                writer.WriteElementString("version", appVersion);
            }
            else
            {
                writer.WriteElementString("not-installed", string.Empty);
            }
        }
        


        #endregion

        /// <summary>
        /// This private delegate hides System.Action inside this class. The lambdas passed to
        /// LabelledAction are typed as this no-argument, no-result delegate.
        /// </summary>
        private delegate void Action();

        private delegate void LabelledAction(string label, Action action);
    }
}

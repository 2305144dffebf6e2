/*
 * Finds the transformation file whose root Source attribute equals a given template name by
 * loading each file in a fixed shared folder under the common program files directory. It returns
 * the full path of the first match in Directory.GetFiles order, or an empty string when none
 * match.
 */
using System;
using System.IO;
using System.Xml;

namespace CalbeTro.ImportDataMapper
{
    internal class TransformationSearcher
    {
        public string Search(string templatename)
        {
            // Mono has no common program files folder; Windows' own CommonProgramFiles variable then names it.
            string commonFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles);
            string systemCommonFolder = (commonFiles != "" ? commonFiles : System.Environment.GetEnvironmentVariable("CommonProgramFiles"))
                                 + "\\Sage Shared\\Import Transformations\\";
            string transformationFileName = string.Empty;

            // Throws if the folder does not exist; only per-file errors are caught below.
            string[] ImportTransformationFiles = Directory.GetFiles(systemCommonFolder);

            foreach (string importTransformationFile in ImportTransformationFiles)
            {
                try
                {
                    string importTransformationFileName = Path.GetFileName(importTransformationFile);
                    XmlDataDocument document = new XmlDataDocument();
                    document.XmlResolver = null;

                    document.Load(systemCommonFolder + importTransformationFileName);
                    XmlElement names = document.DocumentElement;
                    if (names != null &&
                        names.Attributes["Source"].Value == templatename)
                    {
                        transformationFileName = systemCommonFolder + importTransformationFileName;
                        break;
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }

            return transformationFileName;
        }
    }
}

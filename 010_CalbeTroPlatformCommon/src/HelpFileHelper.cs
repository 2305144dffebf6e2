/*
 * Builds the full path of a help file that sits in the directory of the executing assembly. The
 * file name comes from the ATTRIB_HELP_FILE_NAME attribute. It is read either from a list of
 * Attribute pairs or from an ISBDAttributes collection, where the value must be a two-element
 * string array of location and ID. A missing, empty or wrongly shaped value falls back to the
 * default name. Every path-returning overload ends in the private GetHelpFilePath(string).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.Common
{
    /// <summary>
    /// Location and ID are null until set.
    /// </summary>
    public class HelpFile
    {
        private string _helpFileLocation;

        public string HelpFileLocation
        {
            get { return _helpFileLocation; }
            set { _helpFileLocation = value; }
        }

        private string _Id;

        public string ID
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public HelpFile()
        {
        }
    }

    public class HelpFileHelper
    {

        private const string DefaultHelpFileName = "Sage_help.chm";

        public const string ATTRIB_HELP_FILE_NAME = "__SBD__DesktopHelpFileName";

        /// <summary>
        /// The private constructor blocks instances, so only the static members are used.
        /// </summary>
        private HelpFileHelper()
        { }

        /// <summary>
        /// An empty name resolves to the default file.
        /// </summary>
        public static string GetHelpFilePath()
        {
            return GetHelpFilePath(string.Empty);
        }

        /// <summary>
        /// The first attribute whose key matches and whose value is not empty wins. A matching key
        /// with an empty value is skipped and the search goes on. A null list throws from the
        /// foreach.
        /// </summary>
        public static string GetHelpFilePath(List<Attribute> attributes)
        {
            string helpFileName = DefaultHelpFileName;

            foreach (Attribute attribute in attributes)
            {
                if (attribute.Key == ATTRIB_HELP_FILE_NAME)
                {
                    if (!String.IsNullOrEmpty(attribute.Value))
                    {
                        helpFileName = attribute.Value;
                        break;
                    }
                }
            }
            return GetHelpFilePath(helpFileName);
        }

        /// <summary>
        /// A null application leaves attributes null, which gives the default file.
        /// </summary>
        public static string GetHelpFilePath(ISBDApplication application)
        {
            ISBDAttributes attributes = null;
            if (application != null)
            {
                attributes = application.Attributes;
            }
            return GetHelpFilePath(attributes);
        }

        /// <summary>
        /// The value has GetHelpFile's shape (location, ID); the location is the file name.
        /// </summary>
        public static string GetHelpFilePath(ISBDAttributes attributes)
        {
            string helpFileName = DefaultHelpFileName;
            if (attributes != null)
            {
                // The location taken from the array can itself be null or empty; the private
                // overload then substitutes the default name.
                helpFileName = GetHelpFile(attributes).HelpFileLocation;
            }
            return GetHelpFilePath(helpFileName);
        }

        /// <summary>
        /// Only a string[] of exactly two elements is accepted. For example, a three-element array
        /// or a plain string yields the default location and an empty ID.
        /// </summary>
        public static HelpFile GetHelpFile(ISBDAttributes attributes)
        {
            HelpFile helpFile = new HelpFile();
            if (attributes != null)
            {
                object value = attributes[ATTRIB_HELP_FILE_NAME];
                if (value != null)
                {
                    string[] helpFileAttributes = value as string[];
                    if (helpFileAttributes != null && helpFileAttributes.Length == 2)
                    {
                        helpFile.HelpFileLocation = helpFileAttributes[0];
                        helpFile.ID = helpFileAttributes[1];
                        return helpFile;       
                    }          
                }
            }
            helpFile.HelpFileLocation = DefaultHelpFileName;
            helpFile.ID = string.Empty;
            return helpFile;
        }



        /// <summary>
        /// Path.Combine returns helpFileName unchanged when it is already a rooted path; otherwise
        /// the name is joined to the folder holding this assembly.
        /// </summary>
        private static string GetHelpFilePath(string helpFileName)
        {
            string path = String.IsNullOrEmpty(helpFileName) ? DefaultHelpFileName : helpFileName;

            string baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string combinedPath = Path.Combine(baseDir, path);

            return combinedPath;
        }
    }
}

namespace CalbeTro.Platform.Installation.SoftwareUpdates {
    /// <summary>
    ///   The service's strongly-typed resources: its menu captions and the Check for Updates image.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CalbeTro.Platform.Installation.SoftwareUpdates.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string HelpCommandCaption {
            get { return ResourceManager.GetString("HelpCommandCaption"); }
        }

        internal static string CheckForUpdatesCommandCaption {
            get { return ResourceManager.GetString("CheckForUpdatesCommandCaption"); }
        }

        internal static global::System.Drawing.Bitmap Shield {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Shield"); }
        }
    }
}

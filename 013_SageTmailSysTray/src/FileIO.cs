using System.IO;

namespace Sage.Business.Tmail
{
    /// <summary>
    /// The outbound transaction files the accounts program leaves in the Transaction Email data
    /// folder (*.XML, the tray helper's watch filter) for Transaction Email to send.
    /// </summary>
    public sealed class FileIO
    {
        private readonly string _path;

        public FileIO(string path)
        {
            _path = path;
        }

        /// <summary>
        /// How many outbound files are waiting (the extension in any case); 0 when the folder
        /// does not exist.
        /// </summary>
        public int OutboundFileCount
        {
            get
            {
                if (!Directory.Exists(_path))
                    return 0;
                int count = 0;
                foreach (string file in Directory.GetFiles(_path))
                {
                    if (Path.GetExtension(file).ToUpperInvariant() == ".XML")
                        count++;
                }
                return count;
            }
        }
    }
}

/*
 * Base for writers that store an uploaded file's URL against an accounts record. WriteURL opens an
 * SDO connection using the dataset's company directory and credentials, exposes its workspace
 * through SdoWorkspace, and calls the subclass's OnWriteURL while that connection is open.
 * ConnectionManager must be set before WriteURL is called.
 */
using MelroLor.Sdo;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using System;
using System.Linq;

namespace MelroLor
{
    internal abstract class URLWriter : IURLWriter
    {
        public ISdoConnectionManager ConnectionManager { get; set; }
        public ISDOWorkspace SdoWorkspace { get; private set; }

        public void WriteURL(DataContext context, IFileUploadItem fileUploadItem, string url)
        {
            string companyDirectory, userName, password;
            SdoHelper.ExtractSdoConnectionInfo(context.Dataset, out companyDirectory, out userName, out password);

            // The connection is disposed when OnWriteURL returns or throws, so subclasses can rely
            // on SdoWorkspace only during that call.
            using (var connection = ConnectionManager.CreateConnection("24", companyDirectory, userName, password, "SDO_KEY_PLACEHOLDER"))
            {
                if (!connection.Connect())
                {
                    throw new Exception("Failed to connect to SDO.");
                }

                SdoWorkspace = connection.SdoWorkspace;

                OnWriteURL(fileUploadItem, url);
            }
        }

        protected abstract void OnWriteURL(IFileUploadItem fileUploadItem, string url);

        /// <summary>
        /// Both helpers parse the whole artefact id with ArtefactIdHelper.ParseId and keep one
        /// part, throwing when the id does not parse.
        /// </summary>
        protected string GetArtefactType(string artefactId)
        {
            string artefactType;
            int artefactNumber;
            if (!ArtefactIdHelper.ParseId(artefactId, out artefactType, out artefactNumber))
            {
                throw new Exception("Failed to get ArtefactType from Id");
            }
            return artefactType;
        }

        protected int GetArtefactNumber(string artefactId)
        {
            string artefactType;
            int artefactNumber;
            if (!ArtefactIdHelper.ParseId(artefactId, out artefactType, out artefactNumber))
            {
                throw new Exception("Failed to get ArtefactNumber from Id");
            }
            return artefactNumber;
        }
    }
}

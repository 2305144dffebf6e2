/*
 * Asks the context's IFileResourceService to build the URL for an upload's artefact in the current
 * dataset. It returns an empty string when the service is missing or anything throws, including a
 * resource specification that is not an ArtefactResourceSpecification.
 */
using Sage.Data.Exchange.Model;
using System;

namespace MelroLor
{
    public class FileURLGenerator
    {
        public FileURLGenerator()
        {
        }

        public string GenerateURL(DataContext context, IFileUploadItem fileUploadItem)
        {
            try
            {
                IFileResourceService fileResourceService = context.ServiceProvider.GetService<IFileResourceService>();
                if (fileResourceService != null)
                {
                    return fileResourceService.BuildArtefactUrl(context.Dataset,
                        (ArtefactResourceSpecification)fileUploadItem.ResourceSpecification);
                }
            }
            catch (Exception)
            {
                // no need to monitor exception
            }
            return "";
        }
    }
}

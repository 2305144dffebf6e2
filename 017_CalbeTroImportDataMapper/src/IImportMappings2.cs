/*
 * Extends the mappings cursor with the current entry's transformation field, read-only.
 */
using System.Runtime.InteropServices;

namespace CalbeTro.ImportDataMapper
{
    [GuidAttribute("F45DA7FC-EA22-4F41-B220-B8A2ECCBC1ED")]
    [ComVisible(true)]
    public interface IImportMappings2 : IImportMappings
    {
        string TransformationField { get; }
    }
}

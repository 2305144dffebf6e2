/*
 * COM-visible service that lists a source workbook's sheets and selects one by index.
 */
using System.Runtime.InteropServices;

namespace CalbeTro.ImportDataMapper
{
    [GuidAttribute("773969D4-CDF9-4FBA-987B-2181EC54DB6A")]
    [ComVisible(true)]
    public interface IExcelFileServices
    {
        IExcelWorkSheets GetSheets(string sourcefilename);

        void SelectSheet(string sourcefilename, int iIndex);
    }
}

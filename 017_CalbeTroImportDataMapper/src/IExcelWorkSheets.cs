/*
 * COM-visible cursor over a workbook's worksheets: the Move methods and MoveTo position it, and
 * Count, Index and Title describe the sheets and the current one.
 */
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.ImportDataMapper
{
    [GuidAttribute("49F4804E-A9D7-4EC8-AC95-15038CD87379")]
    [ComVisible(true)]
    public interface IExcelWorkSheets
    {
        void MoveFirst();

        void MovePrevious();

        void MoveNext();

        void MoveLast();

        void MoveTo(int newItem);

        int Count { get; }

        int Index { get; }

        string Title { get; }
    }
}

/*
 * COM-visible cursor over the source file's columns: the Move methods and MoveTo position it, and
 * ColumnHeading reads the current column's heading.
 */
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.ImportDataMapper
{
    [GuidAttribute("925B0190-D557-4E1D-8D50-B314EF1BA4D0")]
    [ComVisible(true)]
    public interface IInputColumns
    {
        void MoveFirst();

        void MovePrevious();

        void MoveNext();

        void MoveLast();

        void MoveTo(int newItem);

        int Count { get; }

        int Index { get; }

        string ColumnHeading { get; }
    }
}

/*
 * COM-visible cursor over destination field mappings, moved by the Move methods or MoveTo.
 */
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.ImportDataMapper
{
    [GuidAttribute("DEC45BCD-A44D-48D3-AAC5-7716212EF05F")]
    [ComVisible(true)]
    public interface IImportMappings
    {
        void MoveFirst();

        void MovePrevious();

        void MoveNext();

        void MoveLast();

        void MoveTo(int newItem);

        int Count { get; }

        int Index { get; }

        /// <summary>
        /// SourceField is the only settable member, so a COM client uses it to assign a source to
        /// the current destination.
        /// </summary>
        string SourceField { get; set; }

        string DestinationField { get; }

        bool FieldRequired { get; }
    }
}

/*
 * Binds a creatable native COM class for a table column to .NET. Every member is an extern
 * property whose accessors the runtime forwards to the native object, and strings cross as BSTRs.
 * Each column setting is implemented explicitly twice, once for IRawDataTableColumn2 and once for
 * IRawDataTableColumn. A caller therefore reaches a setting only through one of those interface
 * types, not through the class. The class declares no fields, so every read and write goes to the
 * native column.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor {
    /// <summary>
    /// ComImport with this GUID makes a new expression create the native object with that class ID.
    /// ClassInterfaceType.None means no class interface is generated, so members are reached only
    /// through the implemented interfaces.
    /// </summary>
    [ComImport]
    [Guid("03b0651a-58ba-45a8-9915-0d59f98a7d14")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CRawDataTableColumnClass : CRawDataTableColumn, IRawDataTableColumn3
    {
        /// <summary>
        /// Reading or writing Title through IRawDataTableColumn2 and through IRawDataTableColumn
        /// goes through different native interface entries. The class keeps no managed copy, so
        /// whatever the native side stores is what both interfaces see.
        /// </summary>
        extern string IRawDataTableColumn2.Title { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        extern string IRawDataTableColumn2.Field { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Alignment and FormatFlags cross as TableAlignment and TableFormatFlags enum values
        /// without a MarshalAs override, unlike the string settings, which are marshalled as BSTRs.
        /// </summary>
        extern TableAlignment IRawDataTableColumn2.Alignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern TableFormatFlags IRawDataTableColumn2.FormatFlags { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern string IRawDataTableColumn2.NegativeCssClass { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        extern string IRawDataTableColumn2.CssClass { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        extern string IRawDataTableColumn2.FormatString { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// DrillDownImage appears only in the IRawDataTableColumn2 group. A caller holding the
        /// IRawDataTableColumn interface has no accessor for it.
        /// </summary>
        extern string IRawDataTableColumn2.DrillDownImage { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// This second group repeats seven of the settings above for callers that hold the
        /// IRawDataTableColumn interface.
        /// </summary>
        extern string IRawDataTableColumn.Title { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        extern string IRawDataTableColumn.Field { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        extern TableAlignment IRawDataTableColumn.Alignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern TableFormatFlags IRawDataTableColumn.FormatFlags { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern string IRawDataTableColumn.NegativeCssClass { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        extern string IRawDataTableColumn.CssClass { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

        extern string IRawDataTableColumn.FormatString { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }
}

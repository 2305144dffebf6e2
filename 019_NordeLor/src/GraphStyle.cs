/*
 * Lists four graph styles, bar, pie, line and stacking bar, passed to native code as ints 0 to 3.
 */
using System;
using System.Runtime.InteropServices;

namespace NordeLor {
    [Guid("3cc743c4-6276-4b19-93cc-705709185979")]
    public enum GraphStyle : int
    {
        _sbd_gs_Bar = 0,
        _sbd_gs_Pie = 1,
        _sbd_gs_Line = 2,
        _sbd_gs_StackingBar = 3
    }
}

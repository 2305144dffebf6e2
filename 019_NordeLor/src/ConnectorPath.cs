/*
 * Lists two routing orders for IConnector.Path, crossing COM as the ints 0 and 1.
 */
using System;
using System.Runtime.InteropServices;

namespace NordeLor {
    [Guid("3c748936-72b6-4867-9e32-92ba7e1d1179")]
    public enum ConnectorPath : int
    {
        _sbd_cp_VerticalHorizontal = 0,
        _sbd_cp_HorizontalVertical = 1
    }
}

/*
 * Lists the four sides for a connector end, used as ints 0 to 3 in IConnector and the workflow's
 * connector calls.
 */
using System;
using System.Runtime.InteropServices;

namespace NordeLor {
    [Guid("50470ab7-7bd0-4837-8f91-46afc9f6acdc")]
    public enum ConnectorLocation : int
    {
        _sbd_cl_Top = 0,
        _sbd_cl_Left = 1,
        _sbd_cl_Bottom = 2,
        _sbd_cl_Right = 3
    }
}

/*
 * Lists two connector line styles, solid line and solid arrow, numbered 0 and 1.
 */
using System;
using System.Runtime.InteropServices;

namespace NordeLor {
    [Guid("b397766c-942c-41a6-be16-72e345decebc")]
    public enum ConnectorStyle : int
    {
        _sbd_cs_SolidLine = 0,
        _sbd_cs_SolidArrow = 1
    }
}

/*
 * Lists nine frame choices numbered 0 to 8. The integer value is what crosses COM, so renumbering
 * would change what native code receives.
 */
using System;
using System.Runtime.InteropServices;

namespace NordeLor {
    [Guid("c5bc6516-71e6-4a89-ba02-62cb5db04309")]
    public enum FrameType : int
    {
        _sbd_ft_void = 0,
        _sbd_ft_above = 1,
        _sbd_ft_below = 2,
        _sbd_ft_hsides = 3,
        _sbd_ft_lhs = 4,
        _sbd_ft_rhs = 5,
        _sbd_ft_vsides = 6,
        _sbd_ft_box = 7,
        _sbd_ft_border = 8
    }
}

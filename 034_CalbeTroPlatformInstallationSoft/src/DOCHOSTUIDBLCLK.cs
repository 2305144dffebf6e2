/*
 * Lists three double-click handling choices; their implicit values are 0, 1 and 2 in declaration
 * order.
 */
namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI;
public enum DOCHOSTUIDBLCLK
{
	DOCHOSTUIDBLCLK_DEFAULT,
	DOCHOSTUIDBLCLK_SHOWPROPERTIES,
	DOCHOSTUIDBLCLK_SHOWCODE
}

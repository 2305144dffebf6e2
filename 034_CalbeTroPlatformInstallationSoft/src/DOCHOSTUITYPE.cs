/*
 * Two hosting modes: browse takes implicit value 0 and author takes value 1.
 */
namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI;
public enum DOCHOSTUITYPE
{
	DOCHOSTUITYPE_BROWSE,
	DOCHOSTUITYPE_AUTHOR
}

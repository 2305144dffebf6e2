/*
 * Windows registry access-right and WOW64 view flags, combined as bit masks; Read and Execute
 * share one value.
 */
namespace CalbeTro.Platform.Support.DataProvider
{
	public enum RegSAM : int
	{
		QueryValue = 1,
		SetValue = 2,
		CreateSubKey = 4,
		EnumerateSubKeys = 8,
		Notify = 16,
		CreateLink = 32,
		WOW64_32Key = 512,
		WOW64_64Key = 256,
		WOW64_Res = 768,
		Read = 131097,
		Write = 131078,
		Execute = 131097,
		AllAccess = 983103,
	}
}

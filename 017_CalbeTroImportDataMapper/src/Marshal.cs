namespace CalbeTro.ImportDataMapper {
	/// <summary>
	/// The release calls of this namespace bind here before System.Runtime.InteropServices.Marshal: the
	/// Excel objects are not COM objects when Excel is not there (stubs/CalbeTro.ImportDataMapper.Excel),
	/// and releasing one of those would throw, so only COM objects are released.
	/// </summary>
	static class Marshal {
		public static int ReleaseComObject(object o) {
			return System.Runtime.InteropServices.Marshal.IsComObject(o) ? System.Runtime.InteropServices.Marshal.ReleaseComObject(o) : 0;
		}
	}
}

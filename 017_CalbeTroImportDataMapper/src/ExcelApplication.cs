/*
 * Shares one Excel application object across callers and keeps a use count. Each
 * GetExcelApplication call increments the count, and ReleaseApplication frees the object only when
 * it is called while the count is already zero.
 */
namespace CalbeTro.ImportDataMapper {
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Runtime.InteropServices;

	class ExcelApplication {

		private	static	CalbeTro.ImportDataMapper.Excel.Application	_thisApplication = null;
		/// <summary>
		/// For example, after two gets the count is 2, so the third ReleaseApplication call frees
		/// the object.
		/// </summary>
		private static int _refCount = 0;

		public static CalbeTro.ImportDataMapper.Excel.Application GetExcelApplication() {
			if (_thisApplication == null) {
				_thisApplication = new CalbeTro.ImportDataMapper.Excel.Application();
			}

			if (_thisApplication != null) {
				_refCount++;
			}

			return _thisApplication;
		}

		public static void ReleaseApplication() {
			if (_refCount > 0) {
				_refCount--;
				return;
			}

			if (_thisApplication != null) {
				Excel._Application thisApplication = _thisApplication;
				Marshal.ReleaseComObject(thisApplication);
				Marshal.ReleaseComObject(_thisApplication);
				_thisApplication = null;
			}
		}
	}
}

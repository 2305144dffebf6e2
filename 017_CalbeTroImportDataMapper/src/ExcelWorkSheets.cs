using System;
using System.Collections.Generic;
using System.Linq;

namespace CalbeTro.ImportDataMapper {
	using System.Runtime.Serialization.Formatters.Binary;

	/// <summary>
	/// Read-only cursor over sheet names. The index starts at 0, and the Move methods keep it
	/// inside the list, ignoring requests that fall outside it.
	/// </summary>
	public class ExcelWorkSheets : IExcelWorkSheets {
		List<String> _titles;
		int _currentItem = -1;

		/// <summary>
		/// The list is held by reference, not copied.
		/// </summary>
		internal ExcelWorkSheets(List<String> titles) {
			_titles = titles;
			_currentItem = 0;
		}

		#region IExcelWorkSheets Members

		public void MoveFirst() {
			_currentItem = 0;
		}

		public void MovePrevious() {
			if (_currentItem > 0) {
				_currentItem--;
			}
		}

		public void MoveNext() {
			if (_titles != null && _currentItem < (_titles.Count - 1)) {
				_currentItem++;
			}
		}

		public void MoveLast() {
			if (_titles != null) {
				// On an empty list this sets the index to -1.
				_currentItem = _titles.Count - 1;
			}
		}

		public void MoveTo(int newItem) {
			if (_titles != null) {
				if (newItem >= 0 && newItem < _titles.Count) {
					_currentItem = newItem;
				}
			}
		}

		public int Count {
			get {
				if (_titles != null) {
					return _titles.Count;
				}

				return 0;
			}
		}

		public int Index {
			get {
				return _currentItem;
			}
		}

		/// <summary>
		/// Returns null whenever the index is outside the list, for example an empty list at index
		/// 0, or when there is no list.
		/// </summary>
		public String Title {
			get {
				if (_titles != null) {
					if (_currentItem >= 0 && _currentItem < _titles.Count) {
						return _titles[_currentItem];
					}
				}

				return null;
			}
		}

		#endregion
	}
}

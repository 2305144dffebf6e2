using System;
using System.Collections.Generic;
using System.Linq;

namespace CalbeTro.ImportDataMapper {
	/// <summary>
	/// Cursor over the input column names, which are either headers read from the file or generated
	/// letters. The Move methods keep the index inside the list, and ColumnHeading returns null
	/// when the index is out of range.
	/// </summary>
	class InputColumns : IInputColumns {
		List<String> _columns;
		int _currentItem = -1;

		/// <summary>
		/// The list is kept by reference and may be null when no columns were loaded; Count is then
		/// 0.
		/// </summary>
		internal InputColumns(List<String> columns) {
			_columns = columns;
			_currentItem = 0;
		}

		#region Move items
		public void MoveFirst() {
			_currentItem = 0;
		}

		public void MovePrevious() {
			if (_currentItem > 0) {
				_currentItem--;
			}
		}

		public void MoveNext() {
			if ((_columns != null) && (_currentItem < (_columns.Count - 1))) {
				_currentItem++;
			}
		}

		public void MoveLast() {
			if (_columns != null) {
				// On an empty list the index becomes -1.
				_currentItem = _columns.Count - 1;
			}
		}

		public void MoveTo(int newItem) {
			if (_columns != null) {
				if (newItem >= 0 && newItem < _columns.Count) {
					_currentItem = newItem;
				}
			}
		}
		#endregion

		#region Public properties

		public int Count {
			get {
				if (_columns != null) {
					return _columns.Count;
				}

				return 0;
			}
		}

		public int Index {
			get {
				return _currentItem;
			}
		}

		public String ColumnHeading {
			get {
				if (_columns != null) {
					if (_currentItem >= 0 && _currentItem < _columns.Count) {
						return _columns[_currentItem];
					}
				}

				return null;
			}
		}

		#endregion
	}
}

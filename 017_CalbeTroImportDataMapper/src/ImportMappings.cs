/*
 * Exposes the mapper's field mappings as a cursor. The Move methods shift a current index that is
 * kept inside the list, and the properties read the mapping at that index, returning null or false
 * when the index is out of range. The list is held by reference, so setting SourceField changes
 * the mapping that MapSourceToDestination and SaveMap later use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalbeTro.ImportDataMapper {
	class ImportMappings : IImportMappings2, IImportMappings {
		List<FieldMapping> _fieldMappings;
		int _currentItem = -1;

		internal ImportMappings(List<FieldMapping> mappings) {
			this._fieldMappings = mappings;
			// The index starts at 0 even when the list is empty, and every property then returns
			// its fallback.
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
			if ((_fieldMappings != null) && (_currentItem < (_fieldMappings.Count - 1))) {
				_currentItem++;
			}
		}

		public void MoveLast() {
			if (_fieldMappings != null) {
				// For an empty list this leaves the index at -1.
				_currentItem = _fieldMappings.Count - 1;
			}
		}

		public void MoveTo(int newItem) {
			if (_fieldMappings != null) {
				if (newItem >= 0 && newItem < _fieldMappings.Count) {
					_currentItem = newItem;
				}
			}
		}
		#endregion

		#region Public properties

		public int Count {
			get {
				if (_fieldMappings != null) {
					return _fieldMappings.Count;
				}

				return 0;
			}
		}

		public int Index {
			get {
				return _currentItem;
			}
		}

		public String SourceField {
			get {
				if (_fieldMappings != null) {
					if (_currentItem >= 0 && _currentItem < _fieldMappings.Count) {
						return _fieldMappings[_currentItem].SourceField;
					}
				}

				return null;
			}
			// A write outside the range is dropped silently. Assigning null or empty marks the
			// field as unmapped.
			set {
				if (_fieldMappings != null) {
					if (_currentItem >= 0 && _currentItem < _fieldMappings.Count) {
						_fieldMappings[_currentItem].SourceField = value;
					}
				}
			}
		}

		public String DestinationField {
			get {
				if (_fieldMappings != null) {
					if (_currentItem >= 0 && _currentItem < _fieldMappings.Count) {
						return _fieldMappings[_currentItem].DestinationField;
					}
				}

				return null;
			}
		}

		public String TransformationField {
			get {
				if (_fieldMappings != null) {
					if (_currentItem >= 0 && _currentItem < _fieldMappings.Count) {
						return _fieldMappings[_currentItem].TransformationField;
					}
				}

				return null;
			}
		}

		public Boolean FieldRequired {
			get {
				if (_fieldMappings != null) {
					if (_currentItem >= 0 && _currentItem < _fieldMappings.Count) {
						return _fieldMappings[_currentItem].FieldRequired;
					}
				}

				return false;
			}
		}

		#endregion
	}
}

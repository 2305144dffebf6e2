using System;
using System.Collections;

using CalbeTroCommon;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.DotNet
{	
	/// <summary>
	/// Class that represents a list collection of commands. This class supports 
	/// cross reference and integrity management between commands on the list.
	/// </summary>
	public class Commands : ISBDCommands
	{
		ArrayList _oList;
		Hashtable _oMap;

		/// <summary>
		/// Constructor for the command collection object.
		/// </summary>
		internal Commands()
		{
			_oList = new ArrayList();
			_oMap = new Hashtable();
		}

		/// <summary>
		/// Defines the number of commands on the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return _oList.Count;
			}
		}

		/// <summary>
		/// Gets a command contained on the collection by their index or name.
		/// </summary>
		public ISBDCommand get_Item(ref object index)
		{
			// Only a boxed int is an index; any other type, even a numeric one, is treated as a
			// name key.
			if (index is int)
				return (ISBDCommand)_oList[(int)index];
			else
				return (ISBDCommand)_oMap[index];
		}

		/// <summary>
		/// Removes an element from the collection.
		/// </summary>
		public void Remove(ref object value)
		{
			ISBDCommand command = this.get_Item(ref value);
			if (command != null)
			{
				// The list and the map are kept in step; both must change together for Count and
				// lookups to agree.
				_oList.Remove(command);
				_oMap.Remove(command.Name);
			}
		}

		/// <summary>
		/// Clears all the elements on the collection.
		/// </summary>
		public void Clear()
		{
			_oList.Clear();
			_oMap.Clear();
		}

		/// <summary>
		/// Ads a command on the list, in an index before the one passed in the index parameter.
		/// </summary>
		public void Add(ISBDCommand command, ref object before)
		{
			int iIndex = -1;
			// A missing or unknown before-command appends at the end.
			if (before != null)
			{
				ISBDCommand oBefore = this.get_Item(ref before);
				if (oBefore != null)
					iIndex = _oList.IndexOf(oBefore);
			}

			if (iIndex == -1)
				_oList.Add(command);
			else
				_oList.Insert(iIndex, command);

			// Runs after the list insert, so a duplicate name throws here but leaves the command
			// in the list, and the two collections no longer match.
			_oMap.Add(command.Name, command);
		}
	}
}

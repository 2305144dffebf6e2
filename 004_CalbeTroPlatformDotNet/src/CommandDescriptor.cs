using System;

using CalbeTroPlatformUIInterfaces;
using CalbeTroPlatformInterfaces;
using CalbeTroCommon;

namespace CalbeTro.Platform.DotNet
{
	/// <summary>
	/// Structure that represents a command descriptor. It contains every property related to
	/// a command so a new command can be constructed from it.
	/// </summary>
	public struct CommandDescriptor
	{
		private string _strMessage;

		public string Name;
		public DALRONOCommandType Type;
		public bool Enabled;
		public bool Visible;
		public string HotKey;
		public int HelpContext;
		public string Method;
		public string Caption;
		public string ToolTip;
		public string CancelCommand;
		public int Max;
		public string Target;
		public DALRONOWindowType Style;
		public string Destination;
		public ISBDCustomControlFactory CustomControlFactory;

		/// <summary>
		/// Construcotr for the struct that takes the command name and initializes every value with defaults.
		/// </summary>
		public CommandDescriptor(string name)
		{
			// The message field is only filled when a check fails; it must be assigned first
			// because a struct constructor has to set every field.
			_strMessage = string.Empty;

			if (name == null)
			{
				_strMessage = "name NULL in CalbeTro.Platform.DotNet.CommandDescriptor(string name)";
				DALRONOLogger.Log(LogLevel.LL_ERROR, _strMessage);
			}

			if (name == string.Empty)
			{
				_strMessage = "name Empty in CalbeTro.Platform.DotNet.CommandDescriptor(string name)";
				DALRONOLogger.Log(LogLevel.LL_ERROR, _strMessage);
			}

			Name = name;

			Type = DALRONOCommandType.DALRONO_CMDTYPE_COMMAND;
			Enabled = true;
			Visible = true;
			HotKey = null;
			HelpContext = 0;
			// With a null name the concatenation yields "On", and Caption and ToolTip stay null;
			// nothing here stops construction.
			Method = "On" + name;
			Caption = name;
			ToolTip = name;
			CancelCommand = null;
			// Callers that do not set Max get 100.
			Max = 100;
			Target = "";
			Style = 0;
			Destination = "";
			CustomControlFactory = null;
		}

		/// <summary>
		/// Construcotr for the struct that takes the command name and caption and initializes 
		/// every value with defaults.
		/// </summary>
		public CommandDescriptor(string name, string caption):this(name)
		{
			// Runs after the name constructor, so only the caption differs from the name-based
			// defaults; the tooltip still equals the name.
			Caption = caption;
		}
	}
}

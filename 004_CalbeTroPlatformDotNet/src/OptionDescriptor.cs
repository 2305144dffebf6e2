/*
 * Describes one option entry by command name, with optional nested children. The constructor logs
 * a null or empty command but still accepts it, and it sets Height and Width to -1.
 */
using CalbeTroCommon;

namespace CalbeTro.Platform.DotNet
{
	public struct OptionDescriptor
	{
		public string Command;
		public int Height;
		public int Width;
		public bool BeginGroup;
		public OptionDescriptor[] Children;

		public OptionDescriptor(string command)
		{
			if (command == null)
			{
				string strMessage = "name NULL in CalbeTro.Platform.DotNet.OptionDescriptor(string name)";
				DALRONOLogger.Log(LogLevel.LL_ERROR, strMessage);
			}

			if (command == string.Empty)
			{
				string strMessage = "name Empty in CalbeTro.Platform.DotNet.OptionDescriptor(string name)";
				DALRONOLogger.Log(LogLevel.LL_ERROR, strMessage);
			}

			Command = command;
			Height = -1;
			Width = -1;
			BeginGroup = false;
			// Children stays null until a caller assigns an array, so code that walks the tree
			// must check for null.
			Children = null;
		}
	}
}

/*
 * Registers this assembly with ExpressionLibraryRegistry.Current after unregistering every other
 * entry for a file named Sage.Expressions.Line50.dll. An entry counts as current only when its
 * path matches this assembly's path, ignoring case, and its type comes from this loaded assembly;
 * when one exists nothing new is registered. Register always returns true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Sage.Expressions.Line50
{
	[Guid("7B487632-6374-46B6-9FD1-6A9EC475FABA")]
	[ComVisible(true)]
	public class Registration : IExpressionRegistration
	{
		/// <summary>
		/// Registers the Function Library
		/// </summary>
		[ComVisible(true)]
		public bool Register()
		{
			var registry = ExpressionLibraryRegistry.Current;
			var registered = registry.Registered;

			var needRegister = false;

			List<string> toRemove = new List<string>();

			Assembly assembly = typeof(Registration).Assembly;
			string path = new Uri(assembly.CodeBase).LocalPath;

			foreach (RegisteredExpressionLibrary _registered in registered)
			{
				if (Path.GetFileName(_registered.Filename).CompareTo("Sage.Expressions.Line50.dll") == 0)
				{
					if (string.Compare(_registered.Filename, path, StringComparison.OrdinalIgnoreCase) == 0 && _registered.Type != null && _registered.Type.Assembly == assembly)
					{
						needRegister = true;
					}
					else
					{
						// Each stale path is queued once even if the registry lists it several
						// times.
						if (!toRemove.Contains(_registered.Filename))
							toRemove.Add(_registered.Filename);
					}
				}
			}
			foreach (string _toRemove in toRemove)
			{
				registry.Unregister(_toRemove);
			}
			if (!needRegister)
			{
				registry.Register(typeof(Registration).Assembly.Location);
			}

			return true;
		}
	}
}

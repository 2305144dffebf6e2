using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.DotNet.COM
{
	/// <summary>
	/// Implements a Loader that can resolve object factry resolution even if the ProgIDs for 
	/// such objects are located on another process in order to load an assembly, type etc.
	/// </summary>
	public static class Loader
	{
		/// <summary>
		/// Creates an object from a given ProgId with type conversion.
		/// </summary>
		/// <param name="progid">ProgId string with that implements the object.</param>
		public static T CreateObjectFromProgID<T>(string progid) where T : class
		{
			// Throws ArgumentException for a null or empty progid and TypeLookupException when the
			// ProgID is not registered.
			Type type = LoadTypeFromProgID(progid);

			// Exceptions raised by the constructor itself propagate unchanged; the null check
			// covers only a null result.
			object obj = Activator.CreateInstance(type);
			if (obj == null)
			{
				throw new CreationException(progid, type);
			}

			// The as cast returns null instead of throwing, which is why T is constrained to class
			// and the null is turned into TypeConversionException.
			T resolvedObject = obj as T;
			if (resolvedObject == null)
			{
				throw new TypeConversionException(progid, obj, typeof(T));
			}

			return resolvedObject;
		}

		/// <summary>
		/// Creates a type from a given ProgId.
		/// </summary>
		private static Type LoadTypeFromProgID(string progid)
		{
			if(string.IsNullOrEmpty(progid))
			{
				throw new ArgumentException("progid cannot be null or empty");
			}

			// GetTypeFromProgID returns null rather than throwing when the ProgID is unknown; without
			// COM activation (Mono) the loaded class registered under that ProgID is used.
			Type type = null;
			try
			{
				type = Type.GetTypeFromProgID(progid);
			}
			catch (NotImplementedException)
			{
			}
			if (type == null || type.IsCOMObject)
			{
				type = FindLoadedType(progid) ?? type;
			}
			if (type == null)
			{
				throw new TypeLookupException(progid);
			}

			return type;
		}

		/// <summary>
		/// The class of a loaded assembly whose ProgId is the given one, under either prefix
		/// (SBD.14. or DALRONO.14.); null when there is none.
		/// </summary>
		private static Type FindLoadedType(string progid)
		{
			string name = progid.StartsWith("SBD.14.", StringComparison.OrdinalIgnoreCase) ? progid.Substring(7)
				: progid.StartsWith("DALRONO.14.", StringComparison.OrdinalIgnoreCase) ? progid.Substring(11) : progid;
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (System.Reflection.ReflectionTypeLoadException exception)
				{
					types = exception.Types;
				}
				foreach (Type candidate in types)
				{
					ProgIdAttribute attribute = candidate == null || candidate.IsAbstract ? null : (ProgIdAttribute)Attribute.GetCustomAttribute(candidate, typeof(ProgIdAttribute), false);
					if (attribute != null && (string.Equals(attribute.Value, progid, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(attribute.Value, "SBD.14." + name, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(attribute.Value, "DALRONO.14." + name, StringComparison.OrdinalIgnoreCase)))
					{
						return candidate;
					}
				}
			}
			return null;
		}
	}
}

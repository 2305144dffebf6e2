using System;

namespace CalbeTro.Platform.DotNet.COM
{
	/// <summary>
	/// Base class for the exceptions being raised by the class that resolve all the issues related
	/// to local or remote resolution of ProgIds and creation of classes from these. Provide a generic 
	/// implementation for the name of the ProgID and Type and implement all the common functionality
	/// such as HasResolvedType etc...
	/// </summary>
	public abstract class ResolutionException : Exception
	{
		private readonly string _progid;
		private readonly Type _type;
		
		/// <summary>
		/// Constructor for the exception class that takes the ProgId and the type that was about to 
		/// be resolved.
		/// </summary>
		/// <param name="progid">ProgId string for the component.</param>
		/// <param name="type">Type extracted from the assembly.</param>
		public ResolutionException(string progid, Type type)
		{
			// Either argument may be null; subclasses decide which ones they pass.
			_progid = progid;
			_type = type;
		}

		/// <summary>
		/// Defines the progid where the resolution began.
		/// </summary>
		public string ProgID 
		{
			get
			{
				return _progid;
			}
		}
		
		/// <summary>
		/// Defines the type that was being resolved by the Loader class.
		/// </summary>
		public Type ResolvedType 
		{
			get
			{
				return _type;
			}
		}
		
		/// <summary>
		/// Implements a safeguard method to determine if the type has been resolved or not.
		/// </summary>
		public bool HasResolvedType 
		{
			get
			{
				// TypeLookupException always passes a null type, so this is false for it and true
				// for the other two subclasses when a type was given.
				return ResolvedType != null;
			}
		}

		/// <summary>
		/// Defines the message where every Exception class must defined the string that has to be shown.
		/// </summary>
		public abstract override string Message {get;}
	}
	
	/// <summary>
	/// Defines the type that tells that the creation of the object was not possible.
	/// </summary>
	public sealed class CreationException : ResolutionException
	{
		/// <summary>
		/// Constructor for the creation exception class.
		/// </summary>
		/// <param name="progid">ProgId string for the component.</param>
		/// <param name="type">Type extracted from the assembly.</param>
		public CreationException(string progid, Type type) : base(progid, type)
		{
			
		}
		
		/// <summary>
		/// Defines and specific message for the CreationException class.
		/// </summary>
		public override string Message 
		{
			get
			{
				// Reads ResolvedType.FullName directly, so a CreationException built with a null
				// type throws while its message is being read.
				return string.Format("Could not create object of type {0} resolved from progid {1}", ResolvedType.FullName, ProgID);
			}
		}
	}
	
	/// <summary>
	/// Defines the type that tells that the type lookup was not possible.
	/// </summary>
	public sealed class TypeLookupException : ResolutionException
	{
		/// <summary>
		/// Constructor for the type look up exception class.
		/// </summary>
		/// <param name="progid">ProgId string for the component.</param>
		public TypeLookupException(string progid) : base(progid, null)
		{
		}
		
		/// <summary>
		/// Defines and specific message for the TypeLookupException class.
		/// </summary>
		public override string Message 
		{
			get
			{
				// Only the ProgID is reported, because no type exists yet at this stage.
				return string.Format("Could not resolve type for progid: {0}", ProgID);
			}
		}
	}

	/// <summary>
	/// Defines the type that tells that the type conversion was not possible.
	/// </summary>
	public sealed class TypeConversionException : ResolutionException
	{
		private readonly object _obj;
		private readonly Type _targetType;

		/// <summary>
		/// Constructor for the type conversion exception class.
		/// </summary>
		/// <param name="progid">ProgId string for the component.</param>
		/// <param name="obj">Object extracted from the type.</param>
		/// <param name="targetType">Type that has to be converted to.</param>
		public TypeConversionException(string progid, object obj, Type targetType) : base(progid, obj.GetType())
		{
			_obj = obj;
			_targetType = targetType;
		}

		/// <summary>
		/// Defines the resolved object that the type conversion was trying to resolve.
		/// </summary>
		public object ResolvedObject
		{
			get
			{
				return _obj;
			}
		}

		/// <summary>
		/// Defines the target type that the type conversion was trying to be convert to.
		/// </summary>
		public Type TargetType
		{
			get
			{
				return _targetType;
			}
		}

		/// <summary>
		/// Defines and specific message for the TypeConversionException class.
		/// </summary>
		public override string Message
		{
			get
			{
				// ResolvedObject is formatted through its ToString, so the message depends on that
				// object's own text.
				return string.Format("Could not convert object {0} of type {1} (resolved from progid {2}) to type {3}",
					ResolvedObject, ResolvedType, ProgID, TargetType);
			}
		}
	}
}

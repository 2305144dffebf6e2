using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Sage.Interop
{
	public static class COMInterop
	{
		/// <summary>
		/// Create a Progid through the CRM COMInterop utility
		/// </summary>
		/// <param name="ProgId">prog id to create</param>
		/// <returns>the object instance of new progid</returns>
		public static object CreateCOMObject(string ProgId)
		{
         // Any failure, including an unknown ProgId, is traced and then rethrown unchanged, so
         // callers still see the original exception and stack.
         try
         {
            // GetTypeFromProgID returns null for an unregistered ProgId by default, so
            // CreateInstance then throws and lands in the catch below.
            object result = Activator.CreateInstance(GetTypeFromProgID(ProgId));
            if (result == null)
            {
               throw new Exception("Failed to create " + ProgId);
            }
            else
            {
               return result;
            }
         }
         catch (Exception e)
         {
            Trace.Write("Error in COMInterop CreateCOMObject '" + ProgId + "': " + e.Message);
            // Flush after each write so the message reaches the trace listeners before the rethrow
            // can end the process.
            Trace.Flush();
            throw;
         }
		}

      /// <summary>
      /// The class registered under the ProgID, or null. Where COM activation does not exist
      /// (Mono throws), a class marked with that [ProgId] among the loaded assemblies and those
      /// beside the program stands for the registered server.
      /// </summary>
      public static Type GetTypeFromProgID(string ProgId)
      {
         try
         {
            Type registered = System.Type.GetTypeFromProgID(ProgId);
            if (registered != null)
               return registered;
         }
         catch (NotImplementedException)
         {
         }
         Type standIn = FindProgIdClass(AppDomain.CurrentDomain.GetAssemblies(), ProgId);
         if (standIn != null)
            return standIn;
         List<Assembly> beside = new List<Assembly>();
         foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
         {
            try { beside.Add(Assembly.LoadFrom(file)); }
            catch (Exception) { }
         }
         return FindProgIdClass(beside, ProgId);
      }

      private static Type FindProgIdClass(IEnumerable<Assembly> assemblies, string ProgId)
      {
         foreach (Assembly assembly in assemblies)
         {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (Exception) { continue; }
            foreach (Type type in types)
            {
               ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
               if (progId != null && progId.Value == ProgId)
                  return type;
            }
         }
         return null;
      }

      /// <summary>
      /// Property set
      /// </summary>
      /// <param name="Item">Object to set property on</param>
      /// <param name="Name">Scripting friendly name of property</param>
      /// <param name="Args">Args to set</param>
      public static void SetProperty(object Item, string Name, object[] Args)
      {
         // SetField lets the same call assign a public field when the member is not a property.
         // Unlike the other helpers, failures here are not traced.
         const BindingFlags setPropFlags = BindingFlags.SetProperty | BindingFlags.SetField | BindingFlags.Public | BindingFlags.Instance;
         Item.GetType().InvokeMember(Name, setPropFlags, null, Item, Args);
      }

      /// <summary>
      /// Property get
      /// </summary>
      /// <param name="Item">Object to item on</param>
      /// <param name="Name">Scripting friendly name of property</param>
      /// <param name="Args">Args used to obtain value</param>
      /// <returns>obtained value</returns>
      public static object GetProperty(object Item, string Name, object[] Args)
      {
         Type Obj = Item.GetType();
         object result;
         try
         {
            // Args carries index values for indexed properties; pass null or an empty array for a
            // plain property.
            result = Obj.InvokeMember(Name
               , BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance
               , null
               , Item
               , Args);
         }
         catch (System.Runtime.InteropServices.COMException e)
         {
            Trace.Write("Error in COMInterop GetProperty '" + Name + "': " + e.Message);
            Trace.Flush();
            throw;
         }
         return result;
      }

      /// <summary>
      /// Call a method on object
      /// </summary>
      /// <param name="Item">Object to call</param>
      /// <param name="Name">Scripting friendly name of method, with args in String</param>
      /// <param name="Args">Arguments to method</param>
      /// <returns>Object result of method</returns>
      /// <example>InvokeMethod(Folder, "CreateMessage","IPM.Note");</example>
      public static object InvokeMethod(object Item, string Name, object[] Args)
      {
         Type Obj = Item.GetType();
         object result;
         try
         {
            // Args go to the method in order; a method with no parameters takes null or an empty
            // array.
            result = Obj.InvokeMember(Name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, Item, Args);
         }
         catch (System.Runtime.InteropServices.COMException e)
         {
            Trace.Write("Error in COMInterop InvokeMethod '" + Name + "': " + e.Message);
            Trace.Flush();
            throw;
         }
         return result;
      }


	}


}

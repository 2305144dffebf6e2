/*
 * Locates and instantiates the mobile configuration add-in for the options dialog. Load first
 * tries the integration assembly in ALVEREN.DESKTOP_INSTALL_DIR. It falls back to the test
 * assembly in the same folder only when the first attempt yields null. LoadType yields null when
 * the file is absent or when the created object is not an ISBDConfigAddIn. When both attempts
 * yield null, Load throws MobileConfigAddInTypeException.
 */
using System;
using CalbeTro.Platform.DotNet;
using CalbeTroPlatformInterfaces;
using System.IO;
using System.Reflection;

namespace CalbeTro.Platform.SharedData.Mobile
{
    static class MobileConfigAddInLoader
    {
        private static readonly string IntegrationAssemblyName = "Sage.Mobile.Sage50Mobile.Sage50MobileAddIn.Integration.dll";
        private static readonly string AddInTypeName = "Sage.Mobile.Sage50Mobile.Sage50MobileAddIn.Integration.MobileConfigAddin";

        private static readonly string TestAppIntegrationAssemblyName = "CalbeTro.Platform.TestMobile.dll"; //we assume this is in the same directory     
        private static readonly string TestAppAddInTypeName = "CalbeTro.Platform.TestMobile.MobileConfigAddin";

       

        public static ISBDConfigAddIn Load()
        {
           
            string integrationAssemblyPath = Path.Combine(ALVEREN.DESKTOP_INSTALL_DIR, IntegrationAssemblyName);
          
            string testAppIntegrationAssemblyPath = Path.Combine(ALVEREN.DESKTOP_INSTALL_DIR, TestAppIntegrationAssemblyName);
            
            ISBDConfigAddIn mobileConfigInstance = null;

            // Load the mobile add-in
            mobileConfigInstance = LoadType(integrationAssemblyPath, AddInTypeName);

            // Load the test app
            if (mobileConfigInstance == null)
            {
                mobileConfigInstance = LoadType(testAppIntegrationAssemblyPath, TestAppAddInTypeName);
            }

            if (mobileConfigInstance == null)
            {
                throw new MobileConfigAddInTypeException(null);
            }

            return mobileConfigInstance;
        }

        /// <summary>
        /// Loads the assembly by path and creates the named type with its parameterless
        /// constructor. If the file is present but the type is missing, GetType throws
        /// TypeLoadException, which escapes Load instead of triggering the fallback.
        /// </summary>
        private static ISBDConfigAddIn LoadType(string path, string typeName)
        {
            ISBDConfigAddIn mobileConfigInstance = null;

            // Load the mobile add-in
            if (File.Exists(path))
            {
                Assembly assembly = Assembly.LoadFrom(path);
                Type type = assembly.GetType(typeName, true);
                // The as-cast turns an object that does not implement ISBDConfigAddIn into null,
                // which Load treats like a missing file.
                mobileConfigInstance = Activator.CreateInstance(type) as ISBDConfigAddIn;
            }

            return mobileConfigInstance;
        }
    }
}

// Stands in for the desktop platform's coclasses (CalbeTroPlatform): the attribute bag, and the lists of
// registered configuration add-ins and desktop applications, read from the program's settings
// (appSettings "ConfigurationAddIns" and "Applications", names separated by ';').
using System;
using System.Collections;
using System.Configuration;
using System.Runtime.InteropServices;
using CalbeTroPlatformInterfaces;

namespace CalbeTroPlatform
{
    [ProgId("DALRONO.14.Platform.Attributes")]
    public class CAttributesClass : ISBDAttributes2
    {
        private readonly Hashtable _map = new Hashtable();
        private readonly ArrayList _keys = new ArrayList();

        public object this[string Name] { get { return Name == null ? null : _map[Name]; } }
        public int Count { get { return _map.Count; } }
        public string[] Keys { get { return (string[])_keys.ToArray(typeof(string)); } }

        public void Add(string Name, ref object Value)
        {
            if (!_map.ContainsKey(Name)) _keys.Add(Name);
            _map[Name] = Value;
        }

        public void Remove(string Name) { _map.Remove(Name); _keys.Remove(Name); }
        public void Clear() { _map.Clear(); _keys.Clear(); }
        public IEnumerator GetEnumerator() { return _map.GetEnumerator(); }
    }

    internal static class Settings
    {
        internal static string[] List(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? new string[0] : value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public interface CConfigurationAddIn
    {
        string ProgID { get; }
    }

    public class CConfigurationAddInClass : CConfigurationAddIn
    {
        public CConfigurationAddInClass(string progID) { ProgID = progID; }
        public string ProgID { get; private set; }
    }

    public interface CConfigurationAddInRegistration
    {
        int Count { get; }
        CConfigurationAddIn this[int Index] { get; }
    }

    [ProgId("DALRONO.14.Platform.ConfigurationAddInRegistration")]
    public class CConfigurationAddInRegistrationClass : CConfigurationAddInRegistration
    {
        private readonly string[] _progIDs = Settings.List("ConfigurationAddIns");
        public int Count { get { return _progIDs.Length; } }
        public CConfigurationAddIn this[int Index] { get { return new CConfigurationAddInClass(_progIDs[Index]); } }
    }

    public interface CApplicationRegistration
    {
        void Load();
        int Count { get; }
        string get_Name(int Index);
    }

    [ProgId("DALRONO.14.Platform.ApplicationRegistration")]
    public class CApplicationRegistrationClass : CApplicationRegistration
    {
        private string[] _names = new string[0];
        public void Load() { _names = Settings.List("Applications"); }
        public int Count { get { return _names.Length; } }
        public string get_Name(int Index) { return _names[Index]; }
    }
}

namespace CalbeTroDatasource
{
    public interface IDataReader { }
    public interface IDataSource { }
    public interface CCachedDataReader : IDataReader { }
}

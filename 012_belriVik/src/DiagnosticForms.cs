using System.Collections.Generic;
using System.Reflection;
using teldaLix;

namespace belriVik
{
    /// <summary>The clients connected to the data service.</summary>
    public class Connections : ListForm
    {
        /// <summary>
        /// Column order must match the order of the AddRow arguments in Fill, since values are
        /// placed by position.
        /// </summary>
        public Connections() : base("Connections", "ID", "IP", "Connected (secs)", "User", "Dataset", "Type") { }

        protected override void Fill(AdminClient ac)
        {
            List<DataServiceConnection> list = new List<DataServiceConnection>();
            ac.GetDataServiceConnectionList(ref list);
            foreach (DataServiceConnection c in list)
                AddRow(c.m_Id, c.m_Ip, c.m_ConnectedSecs, c.m_User, c.m_Dataset, c.m_Type);
        }
    }

    /// <summary>The files the data service holds open, and for whom.</summary>
    public class OpenFiles : ListForm
    {
        public OpenFiles() : base("Open Files", "Connection", "Host", "File", "Writable") { }

        protected override void Fill(AdminClient ac)
        {
            List<FileSession> list = new List<FileSession>();
            ac.GetFileSessions(ref list);
            foreach (FileSession f in list)
                AddRow(f.m_ConnectionId, f.m_Host, f.m_File, f.m_fWritable);
        }
    }

    /// <summary>How often the data service answered each kind of call.</summary>
    public class CallStats : ListForm
    {
        public CallStats() : base("Service Call Stats", "Request", "Name", "Calls") { }

        protected override void Fill(AdminClient ac)
        {
            List<ServiceCallStat> list = new List<ServiceCallStat>();
            ac.QueryServiceCallStats(ref list);
            foreach (ServiceCallStat s in new List<ServiceCallStat>(list))
                AddRow(s.m_RequestType, ac.GetServiceCallName(s.m_RequestType), s.m_CallCount);
        }
    }

    /// <summary>The data service's memory use.</summary>
    public class MemoryUsage : ListForm
    {
        public MemoryUsage() : base("Service Memory Usage", "Working Set (bytes)", "Private Usage (bytes)") { }

        protected override void Fill(AdminClient ac)
        {
            List<MemUsage> list = new List<MemUsage>();
            ac.QueryMemoryUsage(ref list);
            foreach (MemUsage m in list)
                AddRow(m.m_WorkingSetSize, m.m_PrivateUsage);
        }
    }

    /// <summary>The data service's own description of itself, a line a row.</summary>
    public class DataServiceInfo : ListForm
    {
        public DataServiceInfo() : base("Data Service Info", "Info") { }

        protected override void Fill(AdminClient ac)
        {
            // A null reply becomes "", which splits into one empty string, so the form shows a
            // single blank row rather than none. A trailing '\r' is trimmed so CRLF and LF replies
            // look the same.
            foreach (string line in (ac.GetServiceInfo() ?? "").Split('\n'))
                AddRow(line.TrimEnd('\r'));
        }
    }

    /// <summary>The crash dump files the data service found.</summary>
    public class CrashDumps : ListForm
    {
        private readonly List<string> _dumpFiles;

        /// <summary>
        /// The list is kept by reference, not copied, so Refresh shows the caller's list as it then
        /// stands and never asks the service again.
        /// </summary>
        public CrashDumps(List<string> dumpFiles) : base("Crash Dumps", "File")
        {
            _dumpFiles = dumpFiles;
        }

        protected override void Fill(AdminClient ac)
        {
            foreach (string file in _dumpFiles)
                AddRow(file);
        }
    }

    /// <summary>Every field of one company as the data service reports it.</summary>
    public class CompanyInfo : ListForm
    {
        private readonly CompanyEx _company;

        /// <summary>
        /// The title reads company.m_Company here, so a null company throws before the form exists.
        /// </summary>
        public CompanyInfo(CompanyEx company) : base("Company Info - " + company.m_Company, "Field", "Value")
        {
            _company = company;
        }

        protected override void Fill(AdminClient ac)
        {
            // Every public field becomes a row, named without its first two characters:
            // "m_Company" shows as "Company". A public field with a name shorter than two
            // characters would make Substring throw.
            foreach (FieldInfo field in typeof(CompanyEx).GetFields())
                AddRow(field.Name.Substring(2), field.GetValue(_company));
        }
    }
}

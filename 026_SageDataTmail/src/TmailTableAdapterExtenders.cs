/*
 * Subclasses of the generated Tmail table adapters that are built from a connection string and,
 * for most tables, report the highest value in one column. Each constructor puts the string on the
 * inherited Connection before any query runs. Every GetLastRecordId runs the same steps: open the
 * connection if it is closed, run a SELECT Max(...) scalar, cast the result to int, and close the
 * connection in finally. Any failure is traced and yields -1. The Statistics and Version extenders
 * add only the constructor.
 */
using System;

using Sage.Data.Tmail.TmailTableAdapters;
using System.Data.OleDb;
using System.Diagnostics;


namespace Sage.Data.Tmail
{
    /// <summary>
    /// Summary description for Message TableAdapter extender.
    /// </summary>
    public sealed class MessageTableAdapterExtender : MessageTableAdapter
    {
        /// <summary>
        /// Setting ConnectionString on the inherited Connection points every query of this adapter,
        /// generated or added here, at the given database.
        /// </summary>
        public MessageTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// Returns the largest MsgID in Message, so with rows 1, 5 and 9 it yields 9. On an empty
        /// table Max gives NULL, ExecuteScalar returns DBNull, the cast throws and the catch
        /// returns -1. So -1 means either an empty table or a failure.
        /// </summary>
        public int GetLastRecordId() 
        {

            try
            {
                // Opening only from Closed lets a connection that is already open be reused. Any
                // other state is left as it is, and the command then fails if the connection is
                // unusable.
                if(this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max(MsgID) FROM Message", this.Connection);

                // The unboxing cast succeeds only when the provider returns a boxed Int32. Any
                // other numeric type throws and ends in -1.
                return (int)cmd.ExecuteScalar();
            }
            catch(System.Exception ex)
            {
                // Failures go to System.Diagnostics.Trace listeners rather than Errors.WriteLog,
                // and are flushed at once.
                Trace.WriteLine("Error in GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally 
            { if(this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close(); }
        }
    }

    /// <summary>
    /// Summary description for MessageHistory TableAdapter extender.
    /// </summary>
    public sealed class MessageHistoryTableAdapterExtender : MessageHistoryTableAdapter
    {
        public MessageHistoryTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// Reads Max(EventMsgID) from MessageEvents, a table whose name differs from the adapter's.
        /// The result and the -1 cases follow MessageTableAdapterExtender.GetLastRecordId.
        /// </summary>
        public int GetLastRecordId() 
        {

            try
            {
                if(this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max(EventMsgID) FROM MessageEvents", this.Connection);

                return (int)cmd.ExecuteScalar();
            }
            catch(System.Exception ex)
            {
                Trace.WriteLine("Error in GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally 
            { if(this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close(); }
        }
    }
    /// <summary>
    /// Summary description for CustomerMapping TableAdapter extender.
    /// </summary>
    public sealed class CustomerMappingTableAdapterExtender : CustomerMappingTableAdapter
    {
        public CustomerMappingTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// Takes Max(MapID) from CustomerMapping. SupplierMapping below has its own MapID column,
        /// so the two values are independent.
        /// </summary>
        public int GetLastRecordId() 
        {

            try
            {
                if(this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max(MapID) FROM CustomerMapping", this.Connection);

                return (int)cmd.ExecuteScalar();
            }
            catch(System.Exception ex)
            {
                Trace.WriteLine("Error in GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally 
            { if(this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close(); }
        }
    }

    /// <summary>
    /// Summary description for SupplierMapping TableAdapter extender.
    /// </summary>
    public sealed class SupplierMappingTableAdapterExtender : SupplierMappingTableAdapter
    {
        public SupplierMappingTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// Max(MapID) over SupplierMapping; -1 on an empty table or an error.
        /// </summary>
        public int GetLastRecordId() 
        {

            try
            {
                if(this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max(MapID) FROM SupplierMapping", this.Connection);

                return (int)cmd.ExecuteScalar();
            }
            catch(System.Exception ex)
            {
                Trace.WriteLine("Error in GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally 
            { if(this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close(); }
        }
    }

    /// <summary>
    /// Summary description for SupplierProdMapping TableAdapter extender.
    /// </summary>
    public sealed class SupplierProdMappingTableAdapterExtender : SupplierProdMappingTableAdapter
    {
        public SupplierProdMappingTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// Square brackets quote ID as an identifier in the SQL text. The table is named
        /// SuppProdMapping, not SupplierProdMapping.
        /// </summary>
        public int GetLastRecordId() 
        {

            try
            {
                if(this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max([ID]) FROM SuppProdMapping", this.Connection);

                return (int)cmd.ExecuteScalar();
            }
            catch(System.Exception ex)
            {
                Trace.WriteLine("Error in GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally 
            { if(this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close(); }
        }
    }
    /// <summary>
    /// Summary description for CustProdMapping TableAdapter extender.
    /// </summary>
    public sealed class CustomerProdMappingTableAdapterExtender : CustProdMappingTableAdapter
    {
        public CustomerProdMappingTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// This extender's base is CustProdMappingTableAdapter. The query is shaped like the
        /// supplier one above, but against CustProdMapping.
        /// </summary>
        public int GetLastRecordId() 
        {

            try
            {
                if(this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max([ID]) FROM CustProdMapping", this.Connection);

                return (int)cmd.ExecuteScalar();
            }
            catch(System.Exception ex)
            {
                Trace.WriteLine("Error in GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally 
            { if(this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close(); }
        }
    }
    /// <summary>
    /// Summary description for Statistics TableAdapter extender.
    /// </summary>
    public sealed class StatisticsTableAdapterExtender : StatisticsTableAdapter
    {
        /// <summary>
        /// Only the connection string is set; no GetLastRecordId is offered for Statistics.
        /// </summary>
        public StatisticsTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }
    }

    /// <summary>
    /// Summary description for Status TableAdapter extender.
    /// </summary>
    public sealed class StatusTableAdapterExtender : StatusTableAdapter
    {
        public StatusTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// Returns Max([Value]) from Status, which is the highest stored Value and not a count of
        /// rows. The brackets quote the column name.
        /// </summary>
        public int GetLastRecordId()
        {

            try
            {
                if (this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max([Value]) FROM Status", this.Connection);

                return (int) cmd.ExecuteScalar();
            }
            catch (System.Exception ex)
            {
                // The message names the type, so the trace shows which adapter failed.
                Trace.WriteLine("Error in StatusTableAdapterExtenders.GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally
            {
                // Closes whenever the connection is open at the end, even one the caller opened
                // before the call, so no caller keeps a connection open across this method.
                if (this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close();
            }
        }
    }
    /// <summary>
    /// Summary description for Version TableAdapter extender.
    /// </summary>
    public sealed class VersionTableAdapterExtender : VersionTableAdapter
    {
        /// <summary>
        /// Like the Statistics extender, this only sets the connection string.
        /// </summary>
        public VersionTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }
    }

    /// <summary>
    /// Summary description for Event TableAdapter extender.
    /// </summary>
    public sealed class EventIDTableAdapterExtender : EventIDTableAdapter
    {
        public EventIDTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// Max(EventTypeID) from EventID; with type IDs 1 to 12 present it returns 12.
        /// </summary>
        public int GetLastRecordId()
        {

            try
            {
                if (this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max(EventTypeID) FROM EventID", this.Connection);

                return (int)cmd.ExecuteScalar();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Error in EventIDTableAdapterExtender.GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally
            {
                if (this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close();
            }
        }
    }
    /// <summary>
    /// Summary description for MsgType TableAdapter extender.
    /// </summary>
    public sealed class MsgTypeTableAdapterExtender : MsgTypeTableAdapter
    {
        public MsgTypeTableAdapterExtender(string ConnectionString)
        {
            this.Connection.ConnectionString = ConnectionString;

        }

        /// <summary>
        /// Max([Value]) from MsgType, with the same result rules as StatusTableAdapterExtender.
        /// </summary>
        public int GetLastRecordId()
        {

            try
            {
                if (this.Connection.State == System.Data.ConnectionState.Closed)
                    this.Connection.Open();

                OleDbCommand cmd = new OleDbCommand("SELECT Max([Value]) FROM MsgType", this.Connection);

                return (int)cmd.ExecuteScalar();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Error in MsgTypeTableAdapterExtender.GetLastRecordId: " + ex.Message);
                Trace.Flush();
                return -1;
            }
            finally
            {
                if (this.Connection.State == System.Data.ConnectionState.Open) this.Connection.Close();
            }
        }
    }
}

using System;
using System.Data.Common;
using Mono.Data.Sqlite;

// The TableAdapters of the TMail typed DataSet (lost), with what the extenders use: a connection
// made on first use. The TMail database is a SQLite file with the tables of TMail.sql (the
// Access/Jet file and its OleDb provider do not exist on Linux, and Mono's OleDb throws);
// a connection string is TmailConstants.ConnectionStringNoDb + the file's path, whose Jet
// keys SQLite leaves unused.
namespace Sage.Data.Tmail.TmailTableAdapters
{
    public abstract class TmailTableAdapter : System.ComponentModel.Component
    {
        private SqliteConnection _connection;

        internal SqliteConnection Connection
        {
            get
            {
                if (_connection == null)
                    _connection = new SqliteConnection();
                return _connection;
            }
            set { _connection = value; }
        }
    }

    public partial class MessageTableAdapter : TmailTableAdapter { }
    public partial class MessageHistoryTableAdapter : TmailTableAdapter { }
    public partial class CustomerMappingTableAdapter : TmailTableAdapter { }
    public partial class SupplierMappingTableAdapter : TmailTableAdapter { }
    public partial class SupplierProdMappingTableAdapter : TmailTableAdapter { }
    public partial class CustProdMappingTableAdapter : TmailTableAdapter { }
    public partial class StatisticsTableAdapter : TmailTableAdapter { }
    public partial class StatusTableAdapter : TmailTableAdapter { }
    public partial class VersionTableAdapter : TmailTableAdapter { }
    public partial class EventIDTableAdapter : TmailTableAdapter { }
    public partial class MsgTypeTableAdapter : TmailTableAdapter { }
}

namespace Sage.Data.Tmail
{
    /// <summary>
    /// The command the extenders make on an adapter's connection (inside this namespace it is
    /// used in place of System.Data.OleDb.OleDbCommand). The TMail tables' numbers are Jet Long
    /// Integers, so a SQLite integer comes back as an Int32.
    /// </summary>
    internal sealed class OleDbCommand
    {
        private readonly DbCommand _command;

        public OleDbCommand(string commandText, DbConnection connection)
        {
            _command = connection.CreateCommand();
            _command.CommandText = commandText;
        }

        public object ExecuteScalar()
        {
            object value = _command.ExecuteScalar();
            return value is long ? (object)checked((int)(long)value) : value;
        }
    }
}

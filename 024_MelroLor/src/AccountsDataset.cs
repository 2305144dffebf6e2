using Sage.Data.Exchange.Odbc;
using System.IO;
using System.Text;

namespace MelroLor
{
    /// <summary>
    /// Dataset which access Accounts data.
    /// </summary>
    public class AccountsDataset : OdbcDataset
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="AccountsDataset"/> class.
        /// </summary>
        /// 
        /// <param name="dataSource">
        /// The <see cref="DataSource"/> containing details of the Accounts company.
        /// </param>
        /// 
        /// <param name="description">
        /// A description for the dataset.
        /// </param>
        public AccountsDataset(
            DataSource dataSource,
            string description = "")
            : base(
            dataSource.DSN,
            dataSource.UserName,
            dataSource.Password,
            dataSource.Identifier,
            dataSource.Name,
            description,
            dataSource.Path,
            dataSource.GlobalIdentifier,
            true)
        {
            // Kept as its own property because the connection string below appends a folder under
            // this path.
            DataPath = dataSource.Path;
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="AccountsDataset"/> class.
        /// </summary>
        /// <param name="dsn">
        /// The data source name.
        /// </param>
        /// 
        /// <param name="userName">
        /// The user name.
        /// </param>
        /// 
        /// <param name="password">
        /// The password.
        /// </param>
        /// 
        /// <param name="identifier">
        /// The company identifier.
        /// </param>
        /// 
        /// <param name="companyGuid">
        /// The company global identifier.
        /// </param>
        /// 
        /// <param name="name">
        /// The companyName.
        /// </param>
        /// 
        /// <param name="description">
        /// The description.
        /// </param>
        /// 
        /// <param name="dataPath">
        /// The path to data.
        /// </param>
        public AccountsDataset(
            string dsn,
            string userName,
            string password,
            string identifier,
            string companyGuid,
            string name,
            string description,
            string dataPath)
            : base(
            dsn,
            userName,
            password,
            identifier,
            name,
            description,
            dataPath,
            companyGuid)
        {
            // Same as the other constructor: the connection string depends on this path being set
            // here.
            DataPath = dataPath;
        }

        /// <summary>
        /// Gets the data path.
        /// </summary>
        public string DataPath { get; private set; }

        /// <summary>
        /// Gets the connection string as provided by the <see cref="Dataset.GetConnectionString"/> method.
        /// </summary>
        protected override string OnGetConnectionString()
        {
            // The connection string is the base string followed by a DIR entry pointing at the
            // ACCDATA folder under the data path.
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(base.OnGetConnectionString());
            // With a data path such as C:\Company the result ends in ";DIR=C:\Company\ACCDATA".
            stringBuilder.AppendFormat(";DIR={0}", Path.Combine(DataPath, "ACCDATA"));
            return stringBuilder.ToString();            
        }
    }
}

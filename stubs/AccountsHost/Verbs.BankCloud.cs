// Verbs that do what the accounts program's bank-cloud module did with part 005 (BankCloud).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using Sage.BankingCloud.Client.Models;

namespace AccountsHost
{
    public static partial class Verbs
    {
        // bankcloudexport [connection string]: the company reference data as JSON (default DSN SageLine50v24).
        public static int BankCloudExport(string[] args)
        {
            using (var connection = new OdbcConnection(args.Length > 0 ? args[0] : "DSN=SageLine50v24"))
            {
                connection.Open();
                var company = new BankCloud.ODBCCompany();
                company.GetData(connection);
                Console.WriteLine(company.ToString());
            }
            return 0;
        }

        // bankcloudsettings: the three bank-cloud settings of the registry.
        public static int BankCloudSettings(string[] args)
        {
            Console.WriteLine("referencedatalocation=" + Module1.ReadReferenceDataLocation());
            Console.WriteLine("repeattransactions=" + Module1.ReadRepeatTransactions());
            Console.WriteLine("localtransactions=" + Module1.ReadLocalTransactions());
            return 0;
        }

        // bankcloudfilter <last id> <id>...: the transactions after the last id, in id order.
        public static int BankCloudFilter(string[] args)
        {
            var filter = new BankCloud.FilterTransactionsByTranId(int.Parse(args[0]));
            List<BankTransaction> transactions = args.Skip(1).Select(id => new BankTransaction { transactionId = int.Parse(id) }).ToList();
            transactions = transactions.FindAll(filter.GreaterThanTranId);
            transactions.Sort(BankCloud.FilterTransactionsByTranId.Compare);
            Console.WriteLine(string.Join(" ", transactions.Select(t => t.transactionId)));
            return 0;
        }

        // bankcloudresolve <assembly name>: the dll that the bank-cloud module's resolver finds beside it.
        public static int BankCloudResolve(string[] args)
        {
            var assembly = Module1.ResolveAssembly(new ResolveEventArgs(args[0]));
            Console.WriteLine(assembly == null ? "not found" : assembly.Location);
            return assembly == null ? 1 : 0;
        }
    }
}

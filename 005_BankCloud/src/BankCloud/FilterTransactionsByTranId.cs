/*
 * Filters and orders bank transactions by their numeric transactionId. An instance holds a
 * threshold id for GreaterThanTranId, and the static Compare orders transactions by id.
 */
using System;
using System.Dynamic;
using Sage.BankingCloud.Client.Models;

namespace BankCloud
{
    public struct FilterTransactionsByTranId
    {
        private int m_transId;

        public FilterTransactionsByTranId(int transId)
        {
            this.m_transId = transId;
        }

        public bool GreaterThanTranId(Sage.BankingCloud.Client.Models.BankTransaction transaction) {
            return transaction.transactionId > this.m_transId;
        }

        /// <summary>
        /// Sorts ascending by id: for ids 5 and 9 CompareTo returns a negative value, so id 5 comes
        /// first.
        /// </summary>
        public static int Compare(Sage.BankingCloud.Client.Models.BankTransaction transaction1, Sage.BankingCloud.Client.Models.BankTransaction transaction2) {
            return transaction1.transactionId.CompareTo(transaction2.transactionId);
        }
    }
}

namespace MelroLor
{
    /// <summary>Ledger id values for S50.</summary>
    class LedgerId
    {
        /// <summary>Invoice ledger id. Used for invoice, quote, and credit notes.</summary>
		public const int Invoice = 261;

        /// <summary>Purchase order ledger id.</summary>
        public const int Pop = 268;
	}
}

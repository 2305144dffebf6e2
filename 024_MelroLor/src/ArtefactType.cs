namespace MelroLor
{
    /// <summary>
    /// Contains constants for types of Data Exchange artefacts (artifacts)
    /// </summary>
    class ArtefactType
    {
        /// <summary>
        /// These values are dictionary keys and are encoded into artefact ids, so changing one
        /// breaks ids that already exist.
        /// </summary>
        public const string Invoice = "SalesInvoice";
        public const string Quotation = "Quotation";
        public const string Credit = "SalesCredit";
        public const string Letter = "Letter";
        public const string Statement = "Statement";
        public const string PurchaseOrder = "PurchaseOrder";
    }
}

/*
 * Carries one sales line entirely as strings, with the same 24 fields as TABLESALESITEM (qty in
 * lower case). Every value is set once through the constructor; the setters are private, so an
 * instance cannot change after it is built.
 */
namespace EVSAVEL
{
   class slaesitemsyncclass
    {
        
        public string id { get; private set; }
        public string ItemId { get; private set; }
        public string ItemName { get; private set; }
        public string qty { get; private set; }
        public string Rate { get; private set; }
        public string TaxPer { get; private set; }
        public string TaxAmount { get; private set; }
        public string Amount { get; private set; }
        public string BatchCode { get; private set; }
        public string OriginalRate { get; private set; }
        public string ItemDiscountPer { get; private set; }
        public string ItemDiscountAmt { get; private set; }
        public string RateInclusive { get; private set; }
        public string SRate { get; private set; }
        public string ITaxableAmount { get; private set; }
        public string INetAmount { get; private set; }
        public string TaxClassID { get; private set; }
        public string CGSTTaxPer { get; private set; }
        public string CGSTTaxAmt { get; private set; }
        public string SGSTTaxPer { get; private set; }
        public string SGSTTaxAmt { get; private set; }
        public string IGSTTaxPer { get; private set; }
        public string IGSTTaxAmt { get; private set; }
        public string LID { get; private set; }
        /// <summary>
        /// All 24 arguments are positional strings, so the compiler cannot catch two swapped
        /// values; callers must pass them in exactly the order of the properties above. No value is
        /// parsed or checked, so null or non-numeric text is stored as given.
        /// </summary>
        public slaesitemsyncclass(string id, string ItemId, string ItemName, string qty, string Rate, string TaxPer, string TaxAmount, string Amount, string BatchCode, string OriginalRate, string ItemDiscountPer, string ItemDiscountAmt, string RateInclusive, string SRate, string ITaxableAmount, string INetAmount, string TaxClassID, string CGSTTaxPer, string CGSTTaxAmt, string SGSTTaxPer, string SGSTTaxAmt, string IGSTTaxPer, string IGSTTaxAmt, string LID)
        {
            this.id = id;
            this.ItemId = ItemId;
            this.ItemName = ItemName;
            this.qty = qty;
            this.Rate = Rate;
            this.TaxPer = TaxPer;
            this.TaxAmount = TaxAmount;
            this.Amount = Amount;
            this.BatchCode = BatchCode;
            this.OriginalRate = OriginalRate;
            this.ItemDiscountPer = ItemDiscountPer;
            this.ItemDiscountAmt = ItemDiscountAmt;
            this.RateInclusive = RateInclusive;
            this.SRate = SRate;
            this.ITaxableAmount = ITaxableAmount;
            this.INetAmount = INetAmount;
            this.TaxClassID = TaxClassID;
            this.CGSTTaxPer = CGSTTaxPer;
            this.CGSTTaxAmt = CGSTTaxAmt;
            this.SGSTTaxPer = SGSTTaxPer;
            this.SGSTTaxAmt = SGSTTaxAmt;
            this.IGSTTaxPer = IGSTTaxPer;
            this.IGSTTaxAmt = IGSTTaxAmt;
            this.LID = LID;
        }


    }
}

/*
 * sqlite-net row for one invoice line: item ID and name, quantity, rate and original rate, item
 * discount, batch code, taxable and net amounts, a tax class, and tax percent and amount split
 * into CGST, SGST and IGST parts. LID is a plain int with no declared relation, so any link it
 * encodes is kept only by the code that writes it.
 */
using SQLite;

namespace EVSAVEL
{
    class TABLESALESITEM
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public int ItemId { get; set; }
        [MaxLength(15)]
        public string ItemName { get; set; }
        [MaxLength(15)]
        public int Qty { get; set; }
        [MaxLength(15)]
        public decimal Rate { get; set; }
        [MaxLength(30)]
        public int TaxPer { get; set; }
        [MaxLength(30)]
        public decimal TaxAmount { get; set; }
        [MaxLength(30)]
        public decimal Amount { get; set; }
        [MaxLength(30)]
        public string BatchCode { get; set; }
        [MaxLength(30)]
        public decimal OriginalRate { get; set; }
        [MaxLength(15)]
        public int ItemDiscountPer { get; set; }
        [MaxLength(15)]
        public decimal ItemDiscountAmt { get; set; }
        /// <summary>
        /// RateInclusive is stored as an int, not a bool.
        /// </summary>
        [MaxLength(15)]
        public int RateInclusive { get; set; }
        [MaxLength(15)]
        public decimal SRate { get; set; }
        [MaxLength(15)]
        public decimal ITaxableAmount { get; set; }
        [MaxLength(15)]
        public decimal INetAmount { get; set; }
        [MaxLength(15)]
        public int TaxClassID { get; set; }
        /// <summary>
        /// Tax percentages here are ints, so only whole-number rates fit, while the matching
        /// amounts are decimal.
        /// </summary>
        [MaxLength(15)]
        public int CGSTTaxPer { get; set; }
        [MaxLength(15)]
        public decimal CGSTTaxAmt { get; set; }
        [MaxLength(15)]
        public int SGSTTaxPer { get; set; }
        [MaxLength(15)]
        public decimal SGSTTaxAmt { get; set; }
        [MaxLength(15)]
        public int IGSTTaxPer { get; set; }
        [MaxLength(15)]
        public decimal IGSTTaxAmt { get; set; }
        [MaxLength(15)]
        public int LID { get; set; }
    
    }
}

/*
 * sqlite-net row for a sales invoice header: invoice number and date, voucher type, ledger ID, the
 * tax, gross, taxable and bill amounts with a cash discount, tax mode, MOP, the PrimaryCCIDS text
 * and an AutoNum counter.
 */
using System;
using SQLite;

namespace EVSAVEL
{
    class TABLESALES
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string InvNo { get; set; }
        [MaxLength(15)]
        public DateTime InvDate { get; set; }
        [MaxLength(15)]
        public int VchType { get; set; }
        [MaxLength(30)]
        public int LedgerID { get; set; }
        /// <summary>
        /// The amounts use decimal, so two-place money values are held exactly rather than with
        /// binary rounding.
        /// </summary>
        [MaxLength(30)]
        public decimal TaxAmt { get; set; }
        [MaxLength(30)]
        public decimal GrossAmt { get; set; }
        [MaxLength(30)]
        public decimal BillAmt { get; set; }
        [MaxLength(30)]
        public string PartyGSTIN { get; set; }
        [MaxLength(30)]
        public decimal TaxableAmt { get; set; }
        [MaxLength(30)]

        public decimal CashDiscount { get; set; }
        [MaxLength(30)]

        public string TaxMode { get; set; }
        [MaxLength(30)]
        public string MOP { get; set; }
        [MaxLength(30)]
        public string PrimaryCCIDS { get; set; }
        [MaxLength(30)]
        public int AutoNum { get; set; }        
    }
}

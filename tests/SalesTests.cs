/*
 * Exercises the sales flow: choosing a voucher and customer, adding cart lines, line and cart
 * arithmetic, saving online or offline, syncing, the pending and uploaded lists, and printing.
 * Tests chain Run commands in one app session. They check the screen text, device toasts, the
 * local SQLite tables through Local and the server tables through Server. Sugar and Tea build the
 * standard two-line cart and must run in that order. Cart, Saved and Printer build on them, so
 * most tests start from the same bill.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace EVSAVEL.Tests
{
    public class SalesTests : AppTest
    {
        // BINDU STORES: SUGAR (exclusive) 2 at 48 less 10%, TEA POWDER (inclusive) 2 at 120 less 5%.
        static readonly string[] Sugar = { "click btnnew", "item list 1", "item list 0", "item listView1 0", "click giqty1", "type txtdiscper 10" },
            Tea = { "click btnupdatecart", "item listView1 1", "type txtdiscper 5", "type txtqty 2" };

        /// <summary>
        /// Logs in and opens the voucher screen before running the given commands, returning the
        /// screen after them.
        /// </summary>
        string Sales(params string[] commands) { Login(); Run("click btnsales"); return Run(commands); }
        /// <summary>
        /// Tea's first command commits the sugar line, so it only works after Sugar. The final
        /// commands commit tea and open the cart view.
        /// </summary>
        string Cart() => Sales(Sugar) + Run(Tea) + Run("click btnupdatecart", "click btnviewcart");
        /// <summary>
        /// The default answer, Cancel, saves without printing; Yes sends the receipt to the printer
        /// output file.
        /// </summary>
        void Saved(string answer = "Cancel") { Cart(); Run("click btnSave", "dialog " + answer); }
        static void Has(string text, params string[] parts) { foreach (var part in parts) Assert.Contains(part, text); }
        static string Printer()
        {
            // Sets a printer entry and sends its output to a fresh temp file, so tests read the
            // printed text from disk.
            Android.DeviceSettings.Printer = "Printer|00:11:22:33:44:55";
            return Android.DeviceSettings.PrinterOut = Path.GetTempFileName();
        }

        [Fact]
        public void VoucherScreenListsTheUsersSalesVouchers() => Has(Sales("show"), "0: SALES\n  1: SALES B2B\nbtnnew");

        [Fact]
        public void CustomerSearchNarrowsAndOpensCategories()
        {
            // Three customers are listed before any search, and typing "ind" narrows them to one.
            Has(Sales("click btnnew"), "3 rows");
            Has(Run("type txtcustomer ind"), "1 rows\n  0: BINDU STORES");
            Has(Run("item list 0"), "MARKET ROAD, THRISSUR", "0487-2420202", "32AAGFB1234K1Z2", "0: GROCERY\n  1: STATIONERY");
        }

        [Fact]
        public void ItemsAreThoseInStockAtTheVouchersCostCentre()
        {
            // Only items in stock at the voucher's cost centre appear, with stock and rate
            // columns.
            Has(Sales("click btnnew", "item list 0", "item list 0"), "2 rows\n  0: SUGAR 1KG | 5 | 48.00\n  1: TEA POWDER 250G | 5 | 120.00");
            Has(Run("type txtsrch tea", "click imgsrch"), "1 rows\n  0: TEA");
            Run("back", "back", "back", "select spinner2 1", "click btnnew", "item list 0");  // SALES B2B: GODOWN
            Has(Run("item list 0"), "1 rows\n  0: SUGAR");
        }

        [Fact]
        public void LineAmountsForExclusiveAndInclusiveRatesWithDiscount()
        {
            // Sugar's rate excludes tax: 2 × 48 = 96.00, less 10% (9.60) gives 86.40 taxable, and
            // 5% tax adds 4.32 for a net of 90.72.
            Has(Sales(Sugar), "\"96.00\"\ntxtdiscdispaly TextView \"9.60\"", "\"86.40\"", "\"4.32\"", "txtnetamt TextView \"90.72\"");
            // Tea's rate includes tax: 2 × 120 = 240.00, less 5% (12.00) leaves a net of 228.00.
            // That splits into 217.14 taxable (228 / 1.05) and 10.86 tax.
            Has(Run(Tea), "\"240.00\"\ntxtdiscdispaly TextView \"12.00\"", "\"217.14\"", "\"10.86\"", "txtnetamt TextView \"228.00\"");
            // Setting the tea quantity to 0 is refused, so the stored tea line keeps its 228.
            Run("click btnupdatecart", "item listView1 1", "type txtqty 0", "click btnupdatecart");
            Assert.Contains("Please Atleast One Quantity", Device.Toasts);
            Assert.Equal("90.72,228", Local("select INetAmount from TABLESALESITEM order by ItemId"));
            // 5% splits into 2.5% CGST and 2.5% SGST
            Assert.Equal("2.5,2.5", Local("select cast(CGSTTaxPer as text) from TABLESALESITEM order by ItemId"));
        }

        [Fact]
        public void ClearingTheQuantityKeepsTheFiguresAndAddsNothing()
        {
            Sales(Sugar);
            // Emptying the quantity box leaves the old figures on screen, yet committing is
            // refused and no line is stored.
            Has(Run("type txtqty"), "txtnetamt TextView \"90.72\"");
            Run("click btnupdatecart");
            Assert.Contains("Please Atleast One Quantity", Device.Toasts);
            Assert.Equal("0", Local("select count(*) from TABLESALESITEM"));
        }

        [Fact]
        public void AQuantityBelowOneIsRefused()
        {
            Sales(Sugar);
            // After the box is emptied, giqty1 restarts the quantity at 1; the two giqty2 clicks
            // below then try to go under one.
            Has(Run("type txtqty", "click giqty1"), "txtqty EditText \"1\"");
            Run("click giqty2", "click giqty2", "click btnupdatecart");
            Assert.Contains("Please Atleast One Quantity", Device.Toasts);
            Assert.Equal("0", Local("select count(*) from TABLESALESITEM"));
        }

        [Fact]
        public void AFractionalLineDiscountIsSaved()
        {
            Sales(Sugar);
            // A lone "." must be accepted while typing. 96.00 less 2.5% is 93.60, and adding 5%
            // tax gives 98.28.
            Has(Run("type txtdiscper .", "type txtdiscper 2.5"), "txtnetamt TextView \"98.28\"");
            Run("click btnupdatecart", "click btnviewcart", "click btnSave", "dialog Cancel");
            Assert.Equal("98.28", Server("EVSA01", "select INetAmount from tblAndroidSalesItem"));
        }

        [Fact]
        public void CartTotalsCashDiscountEditDeleteAndCancel()
        {
            // Cart totals are the line sums: 96 + 240 = 336 gross, 9.6 + 12 = 21.6 discount, 86.40
            // + 217.14 = 303.54 taxable and 4.32 + 10.86 = 15.18 tax.
            Has(Cart(), "\"S-1\"", "0: 1 | SUGAR 1KG | 2 | 48 | 90.72\n  1: 2 | TEA POWDER 250G | 2 | 120 | 228",
                "\"336\"\ntxttotalrateDisc TextView \"21.6\"\ntxttaxable TextView \"303.54\"\ntxttax TextView \"15.18\"");
            Run("type txtItemdisc .");
            // A cash discount of 5 comes off the line total of 318.72 (90.72 + 228), giving
            // 313.72.
            Has(Run("type txtItemdisc 5"), "txtBillAmount TextView \"313.72\"");
            // a line edited from the cart keeps its discount and batch, and a discount alone may change
            Has(Run("item listView1 0"), "txtdiscper EditText \"10\"");
            // At 20% the sugar line becomes 96 × 0.8 = 76.80, plus 5% tax = 80.64, while tea stays
            // at 228.
            Run("select spinnerbatch 1", "type txtdiscper 20", "click btnupdatecart", "click btnviewcart");
            Assert.Equal("80.64,228", Local("select INetAmount from TABLESALESITEM order by ItemId"));
            Has(Run("item listView1 0"), "spinnerbatch Spinner selected 1");
            Run("click btnviewcart", "item listView1 1", "click btndelete", "dialog Yes");
            Assert.Equal("SUGAR 1KG", Local("select ItemName from TABLESALESITEM"));
            // btnPlus answered Yes abandons the cart, empties the local lines and returns to the
            // categories.
            Has(Run("click btnPlus", "dialog Yes"), "categoryactivity");
            Assert.Equal("0", Local("select count(*) from TABLESALESITEM"));
        }

        [Fact]
        public void SaveStoresUploadsAndLowersStock()
        {
            Cart();
            Run("type txtItemdisc 5", "click btnSave");
            Has(Run("dialog Cancel"), "customeractivity");
            // BillAmt stays 318.72, with the cash discount of 5 stored separately in CashDiscount.
            Assert.Equal("S-1", Server("EVSA01", "select InvNo from tblAndroidSales where InvId=1 and BillAmt=318.72 and CashDiscount=5 and CCID=1"));
            Assert.Equal("1,2", Server("EVSA01", "select ItemId from tblAndroidSalesItem where InvID=1 and Qty=2 and INetAmount in (90.72,228) order by ItemId"));
            // An online save leaves no pending invoice in the local table.
            Assert.Equal("0", Local("select count(*) from TABLESALES"));
            // Each line sold 2 units, and the local stock of both items at cost centre 1 reflects
            // that.
            Assert.Equal("48,28", Local("select cast(qoh as int) from TABLEVWSTOCKQTY where ccid=1 and itemid<3 order by itemid"));
        }

        [Fact]
        public void SaveWithTheCashDiscountBoxClearedAndACustomerIdAbove32767()
        {
            // Moves the customer's ledger id to 40000, above 32767, the largest 16-bit signed
            // value.
            Server("EVSA01", "update tblLedger set LID=40000 where LID=102");
            Cart();
            // An emptied cash-discount box must save as 0.
            Run("type txtItemdisc", "click btnSave", "dialog Cancel");
            Assert.Equal("S-1", Server("EVSA01", "select InvNo from tblAndroidSales where LedgerID=40000 and CashDiscount=0 and BillAmt=318.72"));
        }

        [Fact]
        public void AnItemWithNoStockAtTheCostCentreStopsTheSave()
        {
            // TEA POWDER added under SALES (MAIN SHOP), then SUGAR under SALES B2B (GODOWN, no tea there)
            Sales("click btnnew", "item list 1", "item list 0", "item listView1 1", "click btnupdatecart", "back", "back", "back",
                "select spinner2 1", "click btnnew", "item list 1", "item list 0", "item listView1 0", "click btnupdatecart", "click btnviewcart", "click btnSave");
            Assert.Contains("Insufficient stock for the Item:TEA POWDER 250GUpdate stock", Device.Toasts);
            // The save is stopped, and both cart lines stay in the local table.
            Assert.Equal("2", Local("select count(*) from TABLESALESITEM"));
        }

        [Fact]
        public void OfflineSaveStaysPendingAndACancelledCartKeepsIt()
        {
            Android.DeviceSettings.Offline = true;
            Saved();
            // Offline, the server gets no invoice, while the local invoice keeps both lines queued
            // for syncing.
            Assert.Equal("", Server("EVSA01", "select InvNo from tblAndroidSales"));
            Assert.Equal("S-1:2", Local("select s.InvNo||':'||count(*) from TABLESALES s join TABLESALESITEMTOSYNC i on i.InvID=s._Id"));
            // Abandoning a new cart must not remove the earlier pending invoice.
            Run("item list 1", "item list 0", "item listView1 0", "click btnupdatecart", "click btnviewcart", "click btnPlus", "dialog Yes");
            Assert.Equal("S-1", Local("select InvNo from TABLESALES"));
        }

        [Fact]
        public void ASaleIsStoredWhenTheLocalIdPasses32767()
        {
            Android.DeviceSettings.Offline = true;
            Cart();
            // SQLite AUTOINCREMENT continues from the sqlite_sequence value, so the next
            // TABLESALES id is 40001.
            Local("insert into sqlite_sequence values('TABLESALES',40000)");
            Run("click btnSave", "dialog Cancel");
            Assert.Equal("40001:2", Local("select s._Id||':'||count(*) from TABLESALES s join TABLESALESITEMTOSYNC i on i.InvID=s._Id"));
            // and it is uploaded by the next sync
            Android.DeviceSettings.Offline = false;
            // Syncing while online uploads the pending invoice and clears the local table.
            Run("back", "click btnsync");
            Assert.Contains("sync doneS-1", Device.Toasts);
            Assert.Equal("0", Local("select count(*) from TABLESALES"));
        }

        [Fact]
        public void PendingSalesListAndOpenOneReadOnly()
        {
            Android.DeviceSettings.Offline = true;
            Cart();
            // Row 2 of spinner1 is the payment mode that is later read back as CARD.
            Run("select spinner1 2", "click btnSave", "dialog Cancel", "back");
            Has(Run("click btnview"), "1 rows\n  0: S-1 | ", " | BINDU STORES | 318.72");
            var screen = Run("item listView1 0");
            Has(screen, "0: 1 | SUGAR 1KG | 2 | 48 | 90.72\n  1: 2 | TEA POWDER 250G | 2 | 120 | 228");
            // A pending sale opens read-only, with no save button.
            Assert.DoesNotContain("btnSave", screen);
            Assert.Equal("CARD", Device.View<Android.Widget.Spinner>("spinner1").SelectedItem.ToString());
        }

        [Fact]
        public void UploadedSalesOfTheCostCentreAndTheirLinesWithGst()
        {
            Saved();
            // The uploaded list shows the sale's date as dd/MM/yyyy.
            Has(Run("back", "click btnonlinesale"), "0: S-1 | " + DateTime.Now.ToString("dd'/'MM'/'yyyy") + " | BINDU STORES | 318.72");
            // The cart's 15.18 tax splits evenly into 7.59 CGST and 7.59 SGST.
            Has(Run("item listView1 0"), "0: 1 | SUGAR 1KG | 2 | 48.00 | 90.72", "txtcgst TextView \"7.59\"\ntxtsgst TextView \"7.59\"");
            // The sale was made under the first voucher's cost centre, so the second voucher lists
            // none.
            Has(Run("back", "select spinner2 1", "click btnonlinesale"), "0 rows");
        }

        [Fact]
        public void SyncUploadsThePendingInvoices()
        {
            Android.DeviceSettings.Offline = true;
            Saved();
            Android.DeviceSettings.Offline = false;
            Run("back", "click btnsync");
            Assert.Contains("sync doneS-1", Device.Toasts);
            Assert.Equal("S-1", Server("EVSA01", "select InvNo from tblAndroidSales"));
            Assert.Equal("0", Local("select count(*) from TABLESALES"));
        }

        [Fact]
        public void StockListAtTheCostCentreAndItsPrint()
        {
            var printed = Printer();
            Sales();
            // A 70-character item code forces the printout to wrap.
            Local("update TABLEVWSTOCKQTY set itemcode='" + string.Concat(Enumerable.Repeat("ABCDEFGHIJ", 7)) + "' where itemid=1");
            Has(Run("click btnviewItems"), "4 rows\n  0: S002 | 100.00 | 10.00\n  1: S001 | 40.00 | 60.00");
            Run("menu 0");
            // The code prints in 23-character pieces, with continuation lines indented three
            // spaces. Since 70 = 3 × 23 + 1, a lone J is left over.
            Has(File.ReadAllText(printed), "ABCDEFGHIJABCDEFGHIJABC\n   DEFGHIJABCDEFGHIJABCDEF\n   GHIJABCDEFGHIJABCDEFGHI\n   J ", "4  G002                      120.0030.00");
        }

        [Fact]
        public void SaveThenPrintSendsTheReceipt()
        {
            var printed = Printer();
            Saved("Yes");
            // The sugar receipt line shows quantity 2, tax 4.32, rate 48 and taxable 86.4, and the
            // customer's GST number prints as Trn No.
            Has(File.ReadAllText(printed), "InvNo : S-1", "Trn No : 32AAGFB1234K1Z2", " 1 SUGAR 1KG        2    4.32  48   86.4", "BillAmt :  318.72");
        }

        [Fact]
        public void AnUploadedSaleIsReprinted()
        {
            var printed = Printer();
            Cart();
            // menu 0 on an uploaded sale's detail screen reprints it, including the cash discount
            // of 5.
            Run("type txtItemdisc 5", "click btnSave", "dialog Cancel", "back", "click btnonlinesale", "item listView1 0", "menu 0");
            Has(File.ReadAllText(printed), "InvNo : S-1", "CashDisc :  5.00");
        }
    }
}

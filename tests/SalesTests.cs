using Xunit;

namespace EVSAVEL.Tests
{
    public class SalesTests : AppTest
    {
        // BINDU STORES: SUGAR (exclusive) 2 at 48 less 10%, TEA POWDER (inclusive) 2 at 120 less 5%.
        static readonly string[] TwoLines = { "click btnnew", "item list 1", "item list 0", "item listView1 0", "click giqty1",
            "type txtdiscper 10", "click btnupdatecart", "item listView1 1", "type txtqty 2", "type txtdiscper 5", "click btnupdatecart" };

        string Sales(params string[] commands) { Login(); Run("click btnsales"); return Run(commands); }

        string Cart() => Sales(TwoLines) + Run("click btnviewcart");

        [Fact]
        public void VoucherScreenListsTheUsersSalesVouchers()
        {
            var screen = Sales("show");
            Assert.Contains("0: SALES\n  1: SALES B2B\nbtnnew", screen);
        }

        [Fact]
        public void CustomerSearchNarrowsAndOpensCategories()
        {
            var screen = Sales("click btnnew");
            Assert.Contains("list ListView 3 rows", screen);
            Assert.Contains("list ListView 1 rows\n  0: BINDU STORES", Run("type txtcustomer ind"));
            screen = Run("item list 0");
            foreach (var text in new[] { "BINDU STORES", "MARKET ROAD, THRISSUR", "0487-2420202", "32AAGFB1234K1Z2", "0: GROCERY\n  1: STATIONERY" })
                Assert.Contains(text, screen);
        }

        [Fact]
        public void ItemsAreThoseInStockAtTheVouchersCostCentre()
        {
            var screen = Sales("click btnnew", "item list 0", "item list 0");
            Assert.Contains("2 rows\n  0: SUGAR 1KG | 5 | 48.00\n  1: TEA POWDER 250G | 5 | 120.00", screen);
            Assert.Contains("1 rows\n  0: TEA POWDER 250G", Run("type txtsrch tea", "click imgsrch"));
            Run("back", "back", "back", "select spinner2 1", "click btnnew", "item list 0");  // SALES B2B: GODOWN
            Assert.Contains("1 rows\n  0: SUGAR 1KG | 5 | 48.00", Run("item list 0"));
        }

        [Fact]
        public void LineAmountsForExclusiveAndInclusiveRatesWithDiscount()
        {
            var screen = Sales("click btnnew", "item list 1", "item list 0", "item listView1 0", "click giqty1", "type txtdiscper 10");
            Assert.Contains("txtgross TextView \"96.00\"\ntxtdiscdispaly TextView \"9.60\"\nTextView \"TAXABLE\"\ntxttaxableamt TextView \"86.40\"", screen);
            Assert.Contains("txttaxableamount TextView \"4.32\"\nTextView \"NET\"\ntxtnetamt TextView \"90.72\"", screen);
            Run("click btnupdatecart", "item listView1 1", "type txtdiscper 5");
            screen = Run("type txtqty 2");
            Assert.Contains("txtdiscdispaly TextView \"12.00\"\nTextView \"TAXABLE\"\ntxttaxableamt TextView \"217.14\"", screen);
            Assert.Contains("txttaxableamount TextView \"10.86\"\nTextView \"NET\"\ntxtnetamt TextView \"228.00\"", screen);
            Run("click btnupdatecart", "item listView1 1", "type txtqty 0", "click btnupdatecart");
            Assert.Contains("Please Atleast One Quantity", Device.Toasts);
            Assert.Equal("90.72,228", Local("select INetAmount from TABLESALESITEM order by ItemId"));
        }

        [Fact]
        public void CartTotalsCashDiscountEditDeleteAndCancel()
        {
            var screen = Cart();
            Assert.Contains("txttotalDisc TextView \"S-1\"", screen);
            Assert.Contains("0: 1 | SUGAR 1KG | 2 | 48 | 90.72\n  1: 2 | TEA POWDER 250G | 2 | 120 | 228", screen);
            Assert.Contains("txtgross TextView \"336\"\ntxttotalrateDisc TextView \"21.6\"\ntxttaxable TextView \"303.54\"\ntxttax TextView \"15.18\"", screen);
            Assert.Contains("txtBillAmount TextView \"313.72\"", Run("type txtItemdisc 5"));
            // a discount-only edit keeps the line's batch and is saved; delete takes that line only
            Assert.Contains("txtdiscper EditText \"10\"", Run("item listView1 0"));
            Run("select spinnerbatch 1", "type txtdiscper 20", "click btnupdatecart", "click btnviewcart");
            Assert.Equal("80.64,228", Local("select INetAmount from TABLESALESITEM order by ItemId"));
            Assert.Contains("spinnerbatch Spinner selected 1", Run("item listView1 0", "click btnviewcart", "item listView1 0"));
            Run("click btnviewcart");
            Run("item listView1 1", "click btndelete", "dialog Yes");
            Assert.Equal("SUGAR 1KG", Local("select ItemName from TABLESALESITEM"));
            Assert.Contains("categoryactivity", Run("click btnPlus", "dialog Yes"));
            Assert.Equal("0", Local("select count(*) from TABLESALESITEM"));
        }

        [Fact]
        public void SaveStoresUploadsAndLowersStock()
        {
            Cart();
            Run("type txtItemdisc 5", "click btnSave");
            Assert.Contains("customeractivity", Run("dialog Cancel"));
            Assert.Equal("S-1", Server("EVSA01", "select InvNo from tblAndroidSales where InvId=1 and BillAmt=318.72 and CashDiscount=5 and CCID=1"));
            Assert.Equal("1,2", Server("EVSA01", "select ItemId from tblAndroidSalesItem where InvID=1 and Qty=2 and INetAmount in (90.72,228) order by ItemId"));
            Assert.Equal("0", Local("select count(*) from TABLESALES"));
            Assert.Equal("48,28", Local("select cast(qoh as int) from TABLEVWSTOCKQTY where ccid=1 and itemid<3 order by itemid"));
            Assert.Equal("1", Local("select OrderNo from vouchertable where VchID=1"));
        }

        [Fact]
        public void OfflineSaveStaysPendingAndACancelledCartKeepsIt()
        {
            Android.DeviceSettings.Offline = true;
            Cart();
            Run("click btnSave", "dialog Cancel");
            Assert.Equal("", Server("EVSA01", "select InvNo from tblAndroidSales"));
            Assert.Equal("S-1:2", Local("select s.InvNo||':'||count(*) from TABLESALES s join TABLESALESITEMTOSYNC i on i.InvID=s._Id"));
            Run("item list 1", "item list 0", "item listView1 0", "click btnupdatecart", "click btnviewcart", "click btnPlus", "dialog Yes");
            Assert.Equal("S-1", Local("select InvNo from TABLESALES"));
        }
    }
}

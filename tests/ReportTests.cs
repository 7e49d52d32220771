/*
 * Drives the report screens through the shared AppTest session and checks the screen text that
 * comes back. Each test logs in, opens the report menu, picks a report by its list row, optionally
 * ticks a cost-centre row, sets a date range and shows the report. Report bundles that sequence.
 * Tests that need another range, or have no from-date box, build their own command chain.
 */
using Xunit;

namespace EVSAVEL.Tests
{
    public class ReportTests : AppTest
    {
        /// <summary>From the main menu: report N of the menu, cost centre row ticked (-1: none), 1 to 31 Dec 2026, SHOW.</summary>
        string Report(int n, int costCentre)
        {
            Login();
            Run("click btnreport", "item list " + n);
            // A negative costCentre leaves every row unticked. The all-cost-centres sales summary
            // relies on this.
            if (costCentre >= 0) Run("check list " + costCentre);
            return Run("click txtfdate", "date 2026-12-01", "click txttodate", "date 2026-12-31", "click btnshow");
        }

        [Fact]
        public void ReportMenuListsTheEightReportsAndBackReturnsToTheMainMenu()
        {
            Login();
            var screen = Run("click btnreport");
            Assert.Contains("(reportheadingactivity)", screen);
            Assert.Contains("lblcompany TextView \"Company : EVSA01\"", screen);
            // The menu has eight rows. Row 7 is the purchase item summary that Report(7, …) opens.
            Assert.Contains("list ListView 8 rows", screen);
            Assert.Contains("7: Purchase ItemSummary", screen);
            Assert.Contains("(headingactivity)", Run("back"));
        }

        [Fact]
        public void DateFilterListsCostCentresAndTodayAndUpReturnsToTheMenu()
        {
            Login();
            var screen = Run("click btnreport", "item list 0");
            // Both date boxes show today's date in dd-MMM-yyyy form before any date is picked.
            var today = System.DateTime.Today.ToString("dd-MMM-yyyy");
            Assert.Contains("txtfdate EditText \"" + today + "\"", screen);
            Assert.Contains("txttodate EditText \"" + today + "\"", screen);
            Assert.Contains("0: [ ] MAIN SHOP", screen);
            Assert.Contains("1: [ ] GODOWN", screen);
            // menu home goes back to the report menu, whereas back in the previous test reached
            // the main menu.
            Assert.Contains("(reportheadingactivity)", Run("menu home"));
        }

        /// <summary>
        /// The last column is the sum of the other two: 50.00 + 2792.00 = 2842.00.
        /// </summary>
        [Fact]
        public void SalesServiceSummaryOfMainShop() =>
            Assert.Contains("0: SALES | 50.00 | 2792.00 | 2842.00", Report(0, 0));

        [Fact]
        public void SalesSummaryOfAllCostCentres()
        {
            var screen = Report(1, -1);
            // With no cost centre ticked, the SALES total equals the main-shop total of report 0,
            // 2842.00.
            Assert.Contains("0: SALES | 2842.00", screen);
            Assert.Contains("1: SALES B2B | 1344.00", screen);
            Assert.Contains("2: SALES RETURN | 100.80", screen);
        }

        [Fact]
        public void PurchaseSummaryOfGodown()
        {
            var screen = Report(6, 1);
            Assert.Contains("ListView 1 rows", screen);
            Assert.Contains("0: PURCHASE | 1344.00", screen);
        }

        [Fact]
        public void PurchaseSummaryOfABillWithNoAmountShowsZero()
        {
            // The inserted bill has a NULL column, and the report must still list it, as 0.00.
            Server("EVSA01", "insert into tblPurchase values (4,'P-3','2026-11-20 00:00:00',3,201,1,'CREDIT',NULL,0)");
            Login();
            // This test uses its own date range instead of Report's, so that the inserted bill's
            // date falls inside it.
            var screen = Run("click btnreport", "item list 6", "click txtfdate", "date 2026-11-01", "click txttodate", "date 2026-11-30", "click btnshow");
            Assert.Contains("0: PURCHASE | 0.00", screen);
        }

        [Fact]
        public void SalesItemSummaryOfGodown()
        {
            var screen = Report(2, 1);
            Assert.Contains("ListView 1 rows", screen);
            Assert.Contains("0: S001 | 65.00 | 60.00 | 1344.00", screen);
        }

        [Fact]
        public void PurchaseItemSummaryOfMainShop() =>
            Assert.Contains("0: G001 | 50.00 | 42.00 | 4630.50", Report(7, 0));

        [Fact]
        public void StockItemSummaryOfGodownLeavesOutNoStock()
        {
            var screen = Report(3, 1);
            // Only two rows are listed, because items with no stock at the godown are left out.
            Assert.Contains("ListView 2 rows", screen);
            Assert.Contains("0: GODOWN | SUGAR 1KG | KG | 42.00 | 48.00 | 50.00 | 20.00", screen);
        }

        /// <summary>
        /// Paired totals add up: 1142.00 + 1700.00 = 2842.00, 100.80 + 0.00 = 100.80 and 220.50 +
        /// 0.00 = 220.50.
        /// </summary>
        [Fact]
        public void TransactionStatisticsOfMainShopShowsEachTotal() =>
            Assert.Contains("0: 1142.00 | 1700.00 | 2842.00 | 200.00 | 100.80 | 0.00 | 100.80 | 0.00 | 4410.00 | 4410.00 | 220.50 | 0.00 | 220.50 | 1000.00 | 500.00 | 1961.70", Report(4, 0));

        [Fact]
        public void DebitsListShowsOnlyTheToDateAndCustomerBalances()
        {
            Login();
            var screen = Run("click btnreport", "item list 5");
            // This report has no from-date box, so only the to-date is set before SHOW.
            Assert.DoesNotContain("txtfdate", screen);
            screen = Run("click txttodate", "date 2026-12-31", "click btnshow");
            Assert.Contains("0: 102 | BINDU STORES | 0487-2420202 | 9847000102 | 700.00", screen);
            Assert.Contains("1: 103 | CITY STATIONERS | 080-25550303 | 9845000103 | 1344.00", screen);
        }
    }
}

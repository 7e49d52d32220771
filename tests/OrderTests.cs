/*
 * Covers the order flow from the main menu. An order is built by choosing a customer, a category
 * and an item, with + changing the quantity and the lines gathered in temptable. Saving uploads
 * the order to the server's tblOrderAndtest, or keeps it on the phone as a pending order when the
 * device is offline. OrderCart is the common start: one SUGAR 1KG line at qty 2 and rate 48.00 for
 * ANIL KUMAR, 96.00 in all. Two tests use values above 32767, the largest signed 16-bit number,
 * for an item id and an order number.
 */
using Xunit;

namespace EVSAVEL.Tests
{
    public class OrderTests : AppTest
    {
        /// <summary>Main menu ORDER, NEW, ANIL KUMAR, GROCERY, SUGAR 1KG with + (qty 2), ADD, then the order cart.</summary>
        string OrderCart()
        {
            Login();
            // The two item list 0 steps pick the customer and then the category from the same
            // list. The item starts at quantity 1, + raises it to 2, and ADD puts it in the cart.
            Run("click btnorder", "click btnnew", "item list 0", "item list 0", "item listView1 0", "click btnplus", "click btnUpdateCart");
            return Run("click btnviewcart");
        }

        [Fact]
        public void OrderMenuListsTheOrderVoucherTypes()
        {
            Login();
            // Only the order voucher type is offered; SALES B2B, which is also in vouchertable, is
            // left out.
            var screen = Run("click btnorder");
            Assert.Contains("0: SALES ORDER", screen);
            Assert.DoesNotContain("SALES B2B", screen);
            Assert.Contains("btnonlinesale Button \"VIEW ORDERS\"", screen);
            Assert.Contains("btnview Button \"PENDING ORDERS\"", screen);
        }

        [Fact]
        public void OrderLinesAreAddedChangedAndDeleted()
        {
            OrderCart();
            // TEA POWDER added with 1, then added again with 2: one line, qty 2.
            Run("click btnAdd", "item list 0", "item listView1 1", "click btnUpdateCart", "item listView1 1", "click btnplus", "click btnUpdateCart");
            var screen = Run("click btnviewcart");
            // The columns are serial, item, qty, rate and amount. TEA POWDER added twice forms a
            // single line, 2 × 120.00 = 240.00.
            Assert.Contains("lstview ListView 2 rows", screen);
            Assert.Contains("1: 2 | TEA POWDER 250G | 2 | 120.00 | 240.00", screen);
            // Editing SUGAR from the cart preloads its qty of 2, so + gives 3, and 3 × 48.00 =
            // 144.00.
            Run("item lstview 0", "click btnplus", "click btnUpdateCart");
            Assert.Contains("0: 1 | SUGAR 1KG | 3 | 48.00 | 144.00", Run("click btnviewcart"));
            // Deleting row 1 after Yes leaves only SUGAR, on screen and in temptable.
            screen = Run("item lstview 1", "click btndelete", "dialog Yes");
            Assert.Contains("lstview ListView 1 rows", screen);
            Assert.Equal("SUGAR 1KG", Local("select ItemName from temptable"));
        }

        [Fact]
        public void AnItemWithALargeIdIsAddedAndDeleted()
        {
            Login();
            // Moving TEA POWDER to item id 40000, above 32767, checks that its cart line can still
            // be added and deleted.
            Local("update TABLEVWSTOCKQTY set itemid=40000 where itemid=2");
            Run("click btnorder", "click btnnew", "item list 0", "item list 0", "item listView1 1", "click btnUpdateCart");
            Assert.Contains("0: 1 | TEA POWDER 250G | 1 | 120.00 | 120.00", Run("click btnviewcart"));
            Assert.Contains("lstview ListView 0 rows", Run("item lstview 0", "click btndelete", "dialog Yes"));
        }

        [Fact]
        public void AClearedQuantityIsNotAddedAndPlusStartsAtOne()
        {
            OrderCart();
            // Clearing txtqty before ADD is refused with a toast, and the cart keeps its single
            // SUGAR line at qty 2.
            Run("click btnAdd", "item list 0", "item listView1 1", "type txtqty", "click btnUpdateCart");
            Assert.Contains("Please Atleast One Quantity", Device.Toasts);
            Assert.Contains("1 rows\n  0: 1 | SUGAR 1KG | 2 | 48.00 | 96.00", Run("click btnviewcart"));
            // When the quantity field is empty, + gives 1.
            Assert.Contains("txtqty EditText \"1\"", Run("item lstview 0", "type txtqty", "click btnplus"));
        }

        [Fact]
        public void SaveUploadsTheOrderAndKeepsItsNumber()
        {
            var screen = OrderCart();
            Assert.Contains("txtCustomer TextView \"ANIL KUMAR\"", screen);
            Assert.Contains("txtOrderNo TextView \"1\"", screen);
            Assert.Contains("txtAmount TextView \"96.00\"", screen);
            Assert.Contains("toast: OrderNo1 has been Saved", Run("click btnSave"));
            // Each uploaded line reads orderno|ItemID|rate|qty|status|LID|username, here
            // 1|1|48|2|0|101|ADMIN, and the local OrderTable is left empty afterwards.
            Assert.Equal("1|1|48|2|0|101|ADMIN", Server("EVSA01", "select orderno||'|'||ItemID||'|'||rate||'|'||qty||'|'||status||'|'||LID||'|'||username from tblOrderAndtest"));
            Assert.Equal("0", Local("select count(*) from OrderTable"));
            // The next order takes the number after the uploaded one.
            Assert.Contains("txtOrderNo TextView \"2\"", Run("item list 1", "item list 0", "item listView1 0", "click btnUpdateCart", "click btnviewcart"));
        }

        [Fact]
        public void OrderNumbersAbove32767AreKeptAndListedAsPending()
        {
            // The server already holds order 40000 before this phone's first order.
            Server("EVSA01", "insert into tblOrderAndtest(orderno,ItemID,rate,qty,status,LID,username) values(40000,1,48,1,0,101,'ADMIN')");
            OrderCart();
            Run("click btnSave");
            // The second order, for customer 1, is built while offline; it is numbered 40001 and
            // saved on the phone.
            Android.DeviceSettings.Offline = true;
            Assert.Contains("txtOrderNo TextView \"40001\"", Run("item list 1", "item list 0", "item listView1 0", "click btnUpdateCart", "click btnviewcart"));
            Run("click btnSave", "back", "back", "click btnorder");
            // Pending orders lists it under BINDU STORES, and opening it shows its single SUGAR
            // line at qty 1.
            Assert.Contains("0: BINDU STORES", Run("click btnview"));
            Assert.Contains("0: 1 | SUGAR 1KG | 1 | 48.00 | 48.00", Run("item listcategory 0"));
        }

        [Fact]
        public void ViewOrdersListsTheUploadedOrders()
        {
            OrderCart();
            Run("click btnSave", "back", "back", "click btnorder");
            // View Orders lists the uploaded order by number, with its customer and the amount 96.
            Assert.Contains("0: 1 | ", Run("click btnonlinesale"));
            Assert.Contains("| ANIL KUMAR | 96", Device.Screen());
        }

        [Fact]
        public void PendingOrdersShowTheOfflineOrderReadOnly()
        {
            OrderCart();
            // Offline, Save keeps the order on the phone. Pending Orders then lists it by customer
            // and opens it read-only, with no Save button.
            Android.DeviceSettings.Offline = true;
            Run("click btnSave", "back", "back", "click btnorder");
            Assert.Contains("0: ANIL KUMAR", Run("click btnview"));
            var screen = Run("item listcategory 0");
            Assert.Contains("0: 1 | SUGAR 1KG | 2 | 48.00 | 96.00", screen);
            Assert.DoesNotContain("btnSave", screen);
        }
    }
}

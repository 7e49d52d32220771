/*
 * Checks company choice, synchronization and login, each time on a newly reset phone. Each test
 * reaches its starting screen through the shared Register, Synchronize and Login helpers. It then
 * checks the screen text, the toasts and the rows in the phone's local SQLite file. The tests also
 * show how the company screen changes once a company has been synchronized: it first offers only
 * that company at entry 0, and the full list is still reachable from its menu.
 */
using Xunit;

namespace EVSAVEL.Tests
{
    public class CompanyLoginTests : AppTest
    {
        [Fact]
        public void SynchronizeCopiesTheCompanyCatalog()
        {
            // Spinner entry 2 is EVSA TRADERS THRISSUR, so the copied data belongs to company code
            // EVSA02. The rows checked show that users, customers, voucher types, stock quantities
            // and app settings are all copied.
            Assert.Contains("(loginactivity)", Synchronize(2));
            Assert.Equal("ADMIN,SALES", Local("select UserName from usertable"));
            Assert.Contains("32AAGFB1234K1Z2", Local("select GSTIN from customertable"));
            Assert.Equal("SALES,SALES B2B,SALES ORDER", Local("select VoucherType from vouchertable"));
            Assert.NotEqual("", Local("select qoh from TABLEVWSTOCKQTY"));
            Assert.Equal("1", Local("select ValueName from TABLEAPPSETTINGS where KeyName='BLNBATCHCODE'"));
            Assert.Equal("EVSA02", Local("select companyCode from memlasttable"));
            Assert.Equal("32", Local("select StateCode from memlasttable"));
        }

        [Fact]
        public void CompanyMenuChangesCompanyAndSynchronizesIt()
        {
            Synchronize(2);
            // Going back and confirming Exit lands on the company screen, which lists only the
            // last synchronized company, at entry 0.
            var screen = Run("back", "dialog Exit");
            Assert.Contains("0: EVSA TRADERS THRISSUR", screen);
            // Menu 2 with Ok brings back the full list, where KOCHI is entry 1. Synchronizing it
            // switches memlasttable to EVSA01 and makes KOCHI the company offered at entry 0.
            Assert.Contains("1: EVSA TRADERS KOCHI", Run("menu 2", "dialog Ok"));
            Assert.Contains("(loginactivity)", Run("select spinner1 1", "dialog Syncronize"));
            Assert.Equal("EVSA01", Local("select companyCode from memlasttable"));
            Assert.Contains("0: EVSA TRADERS KOCHI", Run("back", "dialog Exit"));
            // With the local users deleted, menu 0 still reaches login and the users are back, so
            // this menu entry synchronizes again.
            Local("delete from usertable");
            Assert.Contains("(loginactivity)", Run("menu 0"));
            Assert.Equal("ADMIN,SALES", Local("select UserName from usertable"));
            // Cancelling the menu 2 dialog leaves the company screen with its login button, and
            // that button opens login directly.
            Assert.Contains("btnlogin Button", Run("back", "dialog Exit", "menu 2", "dialog Cancel"));
            Assert.Contains("(loginactivity)", Run("click btnlogin"));
        }

        [Fact]
        public void SynchronizeWithoutTheServerSaysSoAndKeepsTheCopiedUsers()
        {
            Synchronize();
            Run("back", "dialog Exit");
            // With the server stopped, synchronizing shows a Sync Error toast. The users copied
            // earlier stay in the local file, so ADMIN with 123 still opens the main menu.
            server.Stop();
            Assert.Contains("toast: Sync Error", Run("menu 0"));
            Assert.Contains("btnsales Button", Run("type username ADMIN", "type password 123", "click loginbutton"));
        }

        [Fact]
        public void LoginOpensTheMainMenu()
        {
            // SALES uses 1234 and ADMIN uses 123; each user has its own password.
            var screen = Login("SALES", "1234");
            Assert.Contains("btnsales Button \"SALES\"", screen);
            Assert.Contains("btnorder Button \"ORDER\"", screen);
            Assert.Contains("btnreport Button \"REPORTS\"", screen);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var screen = Login("ADMIN", "1234");
            Assert.Contains("toast: Check Username and password", screen);
            // After the refusal, retyping the right password logs in. Back from the main menu asks
            // for confirmation, and Yes returns to login.
            Assert.Contains("(loginactivity)", Run("type password 123", "click loginbutton", "back", "dialog Yes"));
        }

        [Fact]
        public void ReportLoginChecksTheUserOnTheServerAndOpensTheReportMenu()
        {
            // No synchronization happens before Report, so no users have been copied locally. Even
            // so, the SALES password 1234 opens the report headings and 123 is refused.
            Register();
            Run("select spinner1 1", "dialog Report", "type username SALES", "type password 123");
            Assert.Contains("toast: Check Username and password", Run("click loginbutton"));
            Assert.Contains("(reportheadingactivity)", Run("type password 1234", "click loginbutton"));
        }
    }
}

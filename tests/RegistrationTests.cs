/*
 * Covers the first-run registration screen and what it writes. Register sends the cloud name,
 * client id, mobile and email, records the phone in tblErpConnectRegn on the DCSONLINE catalog,
 * fills LOGINTABLE, imeitable and memlasttable locally, and moves on to the company list. Tests
 * that clear DeviceSettings.DeviceId record the typed mobile number as the phone's IMEI. Restart
 * shows what a later start reads back from the local file.
 */
using Xunit;

namespace EVSAVEL.Tests
{
    public class RegistrationTests : AppTest
    {
        [Fact]
        public void StartShowsTheRegistrationForm()
        {
            // Before any input the app opens on the registration form, with REGISTER and DEMO
            // buttons.
            var screen = Device.Screen();
            foreach (var view in new[] { "cloudname EditText", "clientid EditText", "txtmobile EditText", "txtemail EditText", "btnregister Button \"REGISTER\"", "demo Button \"DEMO\"" })
                Assert.Contains(view, screen);
        }

        [Fact]
        public void RegisterListsTheClientsCompaniesAndRecordsThePhone()
        {
            // With no device id, the typed mobile is recorded as the IMEI on the server, with
            // status insert, and in imeitable, while memlasttable starts at company 1.
            Android.DeviceSettings.DeviceId = "";
            var screen = Register();
            Assert.Contains("(companyactivity)", screen);
            Assert.Contains("1: EVSA TRADERS KOCHI", screen);
            Assert.Contains("2: EVSA TRADERS THRISSUR", screen);
            Assert.Equal("9876543210", Server("DCSONLINE", "select IMEI from tblErpConnectRegn where CLIENTID='1001' and status='insert'"));
            Assert.Equal("localhost,3300", Local("select cloudname from LOGINTABLE"));
            Assert.Equal("9876543210", Local("select imei from imeitable"));
            Assert.Equal("1", Local("select company from memlasttable"));
        }

        [Fact]
        public void RegisterWithoutMobileOrDeviceIdIsRefused()
        {
            Android.DeviceSettings.DeviceId = "";
            // Without a mobile and without a device id the registration is refused: the app stays
            // on MainActivity and writes no row to tblErpConnectRegn.
            var screen = Run("type cloudname localhost,3300", "type clientid 1001", "click btnregister");
            Assert.Contains("toast: Check CloudDetails , ClientID & MobileNumber", screen);
            Assert.Contains("(MainActivity)", screen);
            Assert.Equal("", Server("DCSONLINE", "select IMEI from tblErpConnectRegn"));
        }

        [Fact]
        public void StartingAgainOpensTheLastCompany()
        {
            Synchronize();
            // Restart resets the app's statics but keeps the local file, so the app opens on the
            // company screen with only the last synchronized company.
            var screen = Restart();
            Assert.Contains("(companyactivity)", screen);
            Assert.Contains("0: EVSA TRADERS KOCHI", screen);
            Assert.Contains("(loginactivity)", Run("click btnlogin"));
        }

        [Fact]
        public void ChangeClientRegistersAgainFromTheSavedDetails()
        {
            Register();
            // Menu 1 on the company screen reopens registration filled from the saved details;
            // registering with a new mobile replaces the stored one.
            var screen = Run("menu 1");
            Assert.Contains("clientid EditText \"1001\"", screen);
            Assert.Contains("txtmobile EditText \"9876543210\"", screen);
            Assert.Contains("1: EVSA TRADERS KOCHI", Run("type txtmobile 9000000001", "click btnregister"));
            Assert.Equal("9000000001", Local("select mobile from LOGINTABLE"));
        }

        [Fact]
        public void RegisteringAgainWhenTheSavedDetailsAreGoneStoresThem()
        {
            Android.DeviceSettings.DeviceId = "";
            Register();
            // With LOGINTABLE emptied and the app restarted, a registration without a mobile shows
            // no toast. Adding the mobile then registers and stores the details again.
            Local("delete from LOGINTABLE");
            Restart();
            Assert.DoesNotContain("toast:", Run("type cloudname localhost,3300", "type clientid 1001", "click btnregister"));
            Assert.Contains("(companyactivity)", Run("type txtmobile 9876543210", "click btnregister"));
            Assert.Equal("9876543210", Local("select mobile from LOGINTABLE"));
        }

        [Fact]
        public void RegisteredPhoneWithoutMobileIsUpdatedUnlessBlocked()
        {
            Register();
            // When a registered device id registers again with an empty mobile, its server row is
            // marked update.
            Run("menu 1", "type txtmobile", "click btnregister");
            Assert.Equal("update", Server("DCSONLINE", "select status from tblErpConnectRegn where IMEI='IMEI0001'"));

            // Setting BLNBlocked on the server row makes the same registration show Blocked and
            // stay on MainActivity.
            Server("DCSONLINE", "update tblErpConnectRegn set BLNBlocked=1");
            var screen = Run("type txtmobile", "click btnregister");
            Assert.Contains("toast: Blocked", screen);
            Assert.Contains("(MainActivity)", screen);
        }

        [Fact]
        public void DemoSynchronizesTheDemoCompanyAndLogsIn()
        {
            // DEMO lists the demo company without any registration. Menu 0 synchronizes it, copies
            // its users and opens login with ADMIN filled in and disabled.
            var screen = Run("click demo");
            Assert.Contains("0: EvsaVelERPDemo36", screen);
            screen = Run("menu 0");
            Assert.Contains("username EditText \"ADMIN\" (disabled)", screen);
            Assert.NotEqual("", Local("select UserName from usertable"));
            Assert.Contains("btnsales Button \"SALES\"", Run("click loginbutton"));
        }
    }
}

using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using DeviceStandIn;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EVSAVEL.Tests
{
    /// <summary>
    /// Each test is a fresh phone: a new local file in the app's personal folder, the app's statics as at a
    /// process start, and the SQL Server stand-in on its seed in a folder of its own. Tests type and click
    /// on the device as a user would and read the screen and the rows written.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected Device Device;
        protected readonly SqlServerStandIn.Server server;
        readonly string sqlData = Path.Combine(Path.GetTempPath(), "evsavel-sql-" + Guid.NewGuid().ToString("N"));
        protected static readonly string LocalDb = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "cloud.db3");

        protected AppTest()
        {
            File.Delete(LocalDb);
            Android.DeviceSettings.DeviceId = "IMEI0001";
            Android.DeviceSettings.Offline = false;
            Android.DeviceSettings.Printer = null;
            SqlConnection.ClearAllPools();
            server = new SqlServerStandIn.Server(sqlData);
            server.Start();
            Restart();
        }

        /// <summary>Starts the app again, as a new process would: the app's statics are reset.</summary>
        protected string Restart()
        {
            foreach (var field in typeof(MainActivity).Assembly.GetType("EVSAVEL.variables").GetFields(BindingFlags.Static | BindingFlags.Public))
                field.SetValue(null, field.FieldType == typeof(string) ? null : Activator.CreateInstance(field.FieldType));
            Device = new Device();
            return Device.Start();
        }

        public void Dispose()
        {
            server.Stop();
            SqlConnection.ClearAllPools();
        }

        protected string Run(params string[] commands)
        {
            string screen = null;
            foreach (var command in commands)
            {
                screen = Device.Run(command);
                Assert.True(Device.Error == null, command + ": " + Device.Error + "\n" + screen);
            }
            return screen;
        }

        /// <summary>Registers the phone for the sample client and returns the company screen.</summary>
        protected string Register(string mobile = "9876543210") =>
            Run("type cloudname localhost,3300", "type clientid 1001", "type txtmobile " + mobile, "type txtemail sales@example.com", "click btnregister");

        /// <summary>Registers, picks company N and synchronizes it: the login screen.</summary>
        protected string Synchronize(int company = 1)
        {
            Register();
            Run("select spinner1 " + company);
            return Run("dialog Syncronize");
        }

        /// <summary>Registers, synchronizes and logs in: the main menu.</summary>
        protected string Login(string user = "ADMIN", string password = "123")
        {
            Synchronize();
            return Run("type username " + user, "type password " + password, "click loginbutton");
        }

        /// <summary>The first column of each row of a query on the phone's local file, joined with commas.</summary>
        protected static string Local(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + LocalDb))
            {
                connection.Open();
                return Join(new SqliteCommand(sql, connection).ExecuteReader());
            }
        }

        /// <summary>The same on a catalog of the SQL Server stand-in, through SqlClient.</summary>
        protected static string Server(string catalog, string sql)
        {
            using (var connection = new SqlConnection("Data Source=localhost,3300;Initial Catalog=" + catalog + ";User ID=sa;Password=x"))
            {
                connection.Open();
                return Join(new SqlCommand(sql, connection).ExecuteReader());
            }
        }

        static string Join(System.Data.IDataReader reader)
        {
            var rows = new System.Collections.Generic.List<string>();
            while (reader.Read()) rows.Add(Convert.ToString(reader[0]));
            return string.Join(",", rows);
        }
    }
}

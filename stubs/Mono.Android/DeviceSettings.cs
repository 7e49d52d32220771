// Stand-in for Android (Mono.Android) on this machine: the phone's settings that Android would know itself.
// Read from environment variables at first use; tests may set them.
using System;
using System.IO;

namespace Android
{
    public static class DeviceSettings
    {
        /// <summary>EVSAVEL_DEVICE_ID: TelephonyManager.DeviceId (the IMEI); empty when unset.</summary>
        public static string DeviceId { get; set; } = Env("EVSAVEL_DEVICE_ID") ?? "";

        /// <summary>EVSAVEL_SIM_SERIAL: TelephonyManager.SimSerialNumber; empty when unset.</summary>
        public static string SimSerial { get; set; } = Env("EVSAVEL_SIM_SERIAL") ?? "";

        /// <summary>EVSAVEL_OFFLINE=1: no network, ConnectivityManager.ActiveNetworkInfo is null.</summary>
        public static bool Offline { get; set; } = Env("EVSAVEL_OFFLINE") == "1";

        /// <summary>EVSAVEL_PRINTER: the bonded Bluetooth printer as "Name|Address"; no bonded device when unset.</summary>
        public static string Printer { get; set; } = Env("EVSAVEL_PRINTER");

        /// <summary>EVSAVEL_PRINTER_OUT: the file that receives (appended) every byte sent to the printer; default printer.out in the current directory.</summary>
        public static string PrinterOut { get; set; } = Env("EVSAVEL_PRINTER_OUT") ?? Path.Combine(Environment.CurrentDirectory, "printer.out");

        /// <summary>The folder of the app's NAME.axml layouts: the layout folder beside the program.</summary>
        internal static readonly string LayoutDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "layout");

        static string Env(string name)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}

// Stand-in for Android (Mono.Android) on this machine: graphics, text, util, network, telephony and the Bluetooth
// printer. Telephony, network and the bonded printer come from Android.DeviceSettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Java.Util;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public int ToArgb() => argb;

        public static Color White => new Color(unchecked((int)0xffffffff));

        /// <summary>"#RRGGBB" or "#AARRGGBB", as Android's Color.parseColor.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only the two hex forms parse here, so a colour name such as "red" throws
            // ArgumentException, while Android's parseColor also accepts a set of colour names.
            if (colorString != null && Regex.IsMatch(colorString, "^#([0-9a-fA-F]{6}|[0-9a-fA-F]{8})$"))
            {
                var value = uint.Parse(colorString.Substring(1), NumberStyles.HexNumber);
                return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xff000000 : value)));
            }
            throw new ArgumentException("Not a colour: " + colorString);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color) { Color = color; }
        public Android.Graphics.Color Color { get; }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4 }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start; BeforeCount = before; AfterCount = after;
        }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
}

namespace Android.Util
{
    public class SparseBooleanArray : Java.Lang.Object
    {
        readonly List<KeyValuePair<int, bool>> pairs;   // by key
        internal SparseBooleanArray(IEnumerable<KeyValuePair<int, bool>> values) { pairs = values.OrderBy(p => p.Key).ToList(); }
        public int Size() => pairs.Count;
        public int KeyAt(int index) => pairs[index].Key;
        public bool Get(int key) => pairs.FirstOrDefault(p => p.Key == key).Value;
    }
}

namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>Null when the device is offline (EVSAVEL_OFFLINE=1), as Android with no network.</summary>
        public NetworkInfo ActiveNetworkInfo => DeviceSettings.Offline ? null : new NetworkInfo();
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => !DeviceSettings.Offline;
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        public string DeviceId => DeviceSettings.DeviceId ?? "";
        /// <summary>
        /// slotIndex is ignored, so every slot gives the same id, and an unset id gives "" where
        /// Android can give null.
        /// </summary>
        public string GetDeviceId(int slotIndex) => DeviceId;
        public string SimSerialNumber => DeviceSettings.SimSerial ?? "";
    }
}

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        static readonly BluetoothAdapter adapter = new BluetoothAdapter();
        BluetoothAdapter() { }
        /// <summary>
        /// This is never null here, unlike Android on a device without Bluetooth.
        /// </summary>
        public static BluetoothAdapter DefaultAdapter => adapter;

        /// <summary>The printer of EVSAVEL_PRINTER ("Name|Address"), or none.</summary>
        public ICollection<BluetoothDevice> BondedDevices
        {
            get
            {
                var printer = Printer();
                return printer == null ? new List<BluetoothDevice>() : new List<BluetoothDevice> { new BluetoothDevice(printer[0], printer[1]) };
            }
        }

        internal static string[] Printer()
        {
            var setting = DeviceSettings.Printer;
            if (string.IsNullOrEmpty(setting)) return null;
            var i = setting.IndexOf('|');
            return i < 0 ? new[] { setting, "00:11:22:33:44:55" } : new[] { setting.Substring(0, i), setting.Substring(i + 1) };
        }

        public BluetoothDevice GetRemoteDevice(string address)
        {
            if (address == null || !Regex.IsMatch(address, "^([0-9A-F]{2}:){5}[0-9A-F]{2}$"))
                throw new ArgumentException("Not a Bluetooth address: " + address);
            var printer = Printer();
            return new BluetoothDevice(printer != null && printer[1] == address ? printer[0] : null, address);
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal BluetoothDevice(string name, string address) { Name = name; Address = address; }
        public string Name { get; }
        public string Address { get; }
        /// <summary>
        /// The uuid is ignored; the socket checks only, on Connect, that the device's address is
        /// the configured printer's.
        /// </summary>
        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket(this);
    }

    /// <summary>A socket to the bonded printer: every byte written goes to the end of the EVSAVEL_PRINTER_OUT file.</summary>
    public sealed class BluetoothSocket : Java.Lang.Object
    {
        readonly BluetoothDevice device;
        Stream output;
        internal BluetoothSocket(BluetoothDevice device) { this.device = device; }

        public void Connect()
        {
            var printer = BluetoothAdapter.Printer();
            if (printer == null || printer[1] != device.Address) throw new IOException("No printer answers at " + device.Address + ".");
            output = new PrinterStream();
        }

        /// <summary>
        /// Unlike a real socket, reads never wait for the printer: once connected, the input stream
        /// is empty and ends at once.
        /// </summary>
        public Stream InputStream => output == null ? throw new IOException("socket not connected") : new MemoryStream(new byte[0], false);
        public Stream OutputStream => output ?? throw new IOException("socket not connected");
        public void Close() { output?.Close(); }

        sealed class PrinterStream : Stream
        {
            bool closed;
            public override void Write(byte[] buffer, int offset, int count)
            {
                if (closed) throw new IOException("socket closed");
                using (var file = new FileStream(DeviceSettings.PrinterOut, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    file.Write(buffer, offset, count);
            }
            public override void Close() { closed = true; base.Close(); }
            public override void Flush() { }
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => !closed;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }
}

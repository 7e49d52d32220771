// Stand-in for Android (Mono.Android) on this machine: the Java.Lang, Java.IO and Java.Util types the app uses.
using System;
using System.IO;
using System.Text;
using Android.StandIn;

namespace Java.Lang
{
    public class Object
    {
        /// <summary>A .NET object handed to Java (an adapter item) is wrapped; ToString stays the item's own.</summary>
        internal static Object Wrap(object value) => value as Object ?? (value == null ? null : new Wrapper(value));

        sealed class Wrapper : Object
        {
            readonly object value;
            public Wrapper(object value) { this.value = value; }
            public override string ToString() => value.ToString();
        }
    }

    public static class JavaSystem
    {
        /// <summary>Ends the app's process: the device's run ends and no more of the app's code runs after this call.</summary>
        public static void Exit(int status)
        {
            Host.Ended = true;
            throw new ProcessEndedException();
        }
    }
}

namespace Java.IO
{
    public abstract class Reader : Java.Lang.Object
    {
        public abstract bool Ready();
        public abstract long Skip(long n);
        public abstract void Close();
    }

    public class InputStreamReader : Reader
    {
        readonly StreamReader reader;
        public InputStreamReader(Stream @in) { reader = new StreamReader(@in, Encoding.UTF8); }
        public override bool Ready() => reader.Peek() >= 0;
        public override long Skip(long n)
        {
            long i = 0;
            while (i < n && reader.Read() >= 0) i++;
            return i;
        }
        public override void Close() => reader.Dispose();
    }

    public class BufferedReader : Reader
    {
        readonly Reader reader;
        public BufferedReader(Reader @in) { reader = @in; }
        public override bool Ready() => reader.Ready();
        public override long Skip(long n) => reader.Skip(n);
        public override void Close() => reader.Close();
    }

    public abstract class Writer : Java.Lang.Object
    {
        /// <summary>Writes one character: the low 16 bits of c.</summary>
        public virtual void Write(int c) => Write(((char)c).ToString());
        public abstract void Write(string str);
        public abstract void Flush();
        public abstract void Close();
    }

    /// <summary>Encodes characters as UTF-8 (Android's default charset) into the stream.</summary>
    public class OutputStreamWriter : Writer
    {
        readonly Stream stream;
        bool closed;
        public OutputStreamWriter(Stream @out) { stream = @out; }
        public override void Write(string str)
        {
            if (closed) throw new IOException("Stream closed");
            var bytes = Encoding.UTF8.GetBytes(str ?? "null");
            stream.Write(bytes, 0, bytes.Length);
        }
        public override void Flush() { if (!closed) stream.Flush(); }
        public override void Close() { if (!closed) { stream.Flush(); stream.Close(); closed = true; } }
    }

    /// <summary>Holds what is written and passes it on once 8192 characters are held, at Flush and at Close.</summary>
    public class BufferedWriter : Writer
    {
        readonly Writer writer;
        readonly StringBuilder buffer = new StringBuilder();
        bool closed;
        public BufferedWriter(Writer @out) { writer = @out; }
        public override void Write(string str)
        {
            if (closed) throw new IOException("Stream closed");
            buffer.Append(str ?? "null");
            if (buffer.Length >= 8192) Drain();
        }
        void Drain() { if (buffer.Length > 0) { writer.Write(buffer.ToString()); buffer.Clear(); } }
        public override void Flush() { if (closed) throw new IOException("Stream closed"); Drain(); writer.Flush(); }
        public override void Close() { if (!closed) { Drain(); writer.Close(); closed = true; } }
    }
}

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid value;
        UUID(Guid value) { this.value = value; }
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public override string ToString() => value.ToString();
    }
}

// Stand-in for Microsoft.WindowsAPICodePack.Shell.PropertySystem (not served): the shell properties of a file.
// With no Windows shell here it reads what the shell would: size and dates from the file system, and for MP4 files
// the duration (movie header) and frame size (first video track header) from the file itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public interface IShellProperty
    {
        string CanonicalName { get; }

        object ValueAsObject { get; }
    }

    /// <summary>
    /// Unlike the Code Pack's collection, which holds every property the shell reports and can be
    /// indexed by canonical name, this one holds only the few added below and can only be
    /// enumerated, so a missing property is just absent.
    /// </summary>
    public sealed class ShellPropertyCollection : IEnumerable<IShellProperty>, IDisposable
    {
        private readonly List<IShellProperty> _properties = new List<IShellProperty>();

        public ShellPropertyCollection(string path)
        {
            var info = new FileInfo(path);
            if (!info.Exists)
            {
                throw new FileNotFoundException("No such file.", path);
            }

            Add("System.Size", (ulong)info.Length);
            Add("System.DateCreated", info.CreationTime);
            Add("System.DateModified", info.LastWriteTime);
            // Only files whose bytes parse as ISO media boxes with a movie header get a duration,
            // and a frame size too, here; the Windows shell fills these through each format's
            // property handler, so other video formats report them there as well.
            if (Mp4Header.TryRead(path, out var duration, out var width, out var height))
            {
                Add("System.Media.Duration", (ulong)duration.Ticks);
                if (width > 0 && height > 0)
                {
                    Add("System.Video.FrameWidth", width);
                    Add("System.Video.FrameHeight", height);
                }
            }
        }

        public IEnumerator<IShellProperty> GetEnumerator() => _properties.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }

        private void Add(string name, object value) => _properties.Add(new Property(name, value));

        private sealed class Property : IShellProperty
        {
            public Property(string name, object value)
            {
                CanonicalName = name;
                ValueAsObject = value;
            }

            public string CanonicalName { get; }

            public object ValueAsObject { get; }
        }
    }

    /// <summary>Reads the movie header (mvhd) and the track headers (tkhd) of an ISO media (MP4) file.</summary>
    internal static class Mp4Header
    {
        public static bool TryRead(string path, out TimeSpan duration, out uint width, out uint height)
        {
            duration = TimeSpan.Zero;
            width = height = 0;
            try
            {
                var bytes = File.ReadAllBytes(path);
                var found = false;
                var w = 0u;
                var h = 0u;
                var d = TimeSpan.Zero;
                Walk(bytes, 0, bytes.Length, ref found, ref d, ref w, ref h);
                duration = d;
                width = w;
                height = h;
                return found;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private static void Walk(byte[] b, int start, int end, ref bool found, ref TimeSpan duration, ref uint width, ref uint height)
        {
            var pos = start;
            while (pos + 8 <= end)
            {
                long size = ReadUInt32(b, pos);
                var type = Encoding.ASCII.GetString(b, pos + 4, 4);
                var header = 8;
                if (size == 1 && pos + 16 <= end)
                {
                    size = (long)ReadUInt64(b, pos + 8);
                    header = 16;
                }
                else if (size == 0)
                {
                    size = end - pos;
                }

                if (size < header || pos + size > end)
                {
                    return;
                }

                var body = pos + header;
                switch (type)
                {
                    case "moov":
                    case "trak":
                        Walk(b, body, (int)(pos + size), ref found, ref duration, ref width, ref height);
                        break;
                    case "mvhd":
                        var version = b[body];
                        var timescale = version == 1 ? ReadUInt32(b, body + 20) : ReadUInt32(b, body + 12);
                        var units = version == 1 ? ReadUInt64(b, body + 24) : ReadUInt32(b, body + 16);
                        if (timescale > 0)
                        {
                            duration = TimeSpan.FromTicks((long)(units * TimeSpan.TicksPerSecond / timescale));
                            found = true;
                        }

                        break;
                    case "tkhd":
                        var sizeOffset = b[body] == 1 ? 88 : 76;
                        if (width == 0 && body + sizeOffset + 8 <= pos + size)
                        {
                            width = ReadUInt32(b, body + sizeOffset) >> 16;
                            height = ReadUInt32(b, body + sizeOffset + 4) >> 16;
                        }

                        break;
                }

                pos += (int)size;
            }
        }

        private static uint ReadUInt32(byte[] b, int i) => (uint)(b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]);

        private static ulong ReadUInt64(byte[] b, int i) => (ulong)ReadUInt32(b, i) << 32 | ReadUInt32(b, i + 4);
    }
}

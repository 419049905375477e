// Stand-in for the shell-link wrapper of vbAccelerator.Components.Shell, which wraps Windows' COM
// IShellLink. It reads and writes shortcut (.lnk) files in the Shell Link binary format itself,
// with only the members the Iconifier calls.
using System;
using System.IO;
using System.Text;

namespace vbAccelerator.Components.Shell
{
    public class ShellLink : IDisposable
    {
        private const int HeaderSize = 0x4C, FlagsOffset = 20, IconIndexOffset = 56;
        private const int HasIdList = 0x1, HasLinkInfo = 0x2, HasIconLocation = 0x40, IsUnicode = 0x80;

        private string fileName;
        private byte[] header;
        private byte[] idListAndLinkInfo;
        // NAME, RELATIVE_PATH, WORKING_DIR, ARGUMENTS, ICON_LOCATION, in the order the file holds them.
        private readonly string[] strings = new string[5];
        private byte[] extraData;

        public string Target { get; private set; }
        public string IconPath { get; set; }
        public int IconIndex { get; set; }

        public ShellLink()
        {
            Target = "";
            IconPath = "";
        }

        public void Open(string linkFile)
        {
            byte[] data = File.ReadAllBytes(linkFile);
            if (data.Length < HeaderSize || BitConverter.ToInt32(data, 0) != HeaderSize)
                throw new IOException("'" + linkFile + "' is not a shortcut file.");
            fileName = linkFile;
            header = new byte[HeaderSize];
            Array.Copy(data, header, HeaderSize);
            int flags = BitConverter.ToInt32(data, FlagsOffset);
            IconIndex = BitConverter.ToInt32(data, IconIndexOffset);
            int pos = HeaderSize;
            if ((flags & HasIdList) != 0)
                pos += 2 + BitConverter.ToUInt16(data, pos);
            Target = "";
            if ((flags & HasLinkInfo) != 0)
            {
                int size = BitConverter.ToInt32(data, pos);
                if ((BitConverter.ToInt32(data, pos + 8) & 1) != 0)
                    Target = ReadAnsi(data, pos + BitConverter.ToInt32(data, pos + 16)) + ReadAnsi(data, pos + BitConverter.ToInt32(data, pos + 24));
                pos += size;
            }
            idListAndLinkInfo = new byte[pos - HeaderSize];
            Array.Copy(data, HeaderSize, idListAndLinkInfo, 0, idListAndLinkInfo.Length);
            bool unicode = (flags & IsUnicode) != 0;
            for (int i = 0; i < strings.Length; i++)
            {
                strings[i] = null;
                if ((flags & (0x4 << i)) == 0)
                    continue;
                int count = BitConverter.ToUInt16(data, pos);
                int bytes = unicode ? count * 2 : count;
                strings[i] = (unicode ? Encoding.Unicode : Encoding.Default).GetString(data, pos + 2, bytes);
                pos += 2 + bytes;
            }
            IconPath = strings[4] ?? "";
            extraData = new byte[data.Length - pos];
            Array.Copy(data, pos, extraData, 0, extraData.Length);
        }

        /// <summary>
        /// Writes the link back to the file it was opened from, with the icon location and index
        /// as they are set now; every other part is kept byte for byte.
        /// </summary>
        public void Save()
        {
            strings[4] = string.IsNullOrEmpty(IconPath) ? null : IconPath;
            int flags = BitConverter.ToInt32(header, FlagsOffset) | IsUnicode;
            flags = strings[4] == null ? flags & ~HasIconLocation : flags | HasIconLocation;
            using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
            {
                Array.Copy(BitConverter.GetBytes(flags), 0, header, FlagsOffset, 4);
                Array.Copy(BitConverter.GetBytes(IconIndex), 0, header, IconIndexOffset, 4);
                writer.Write(header);
                writer.Write(idListAndLinkInfo);
                foreach (string text in strings)
                    if (text != null)
                    {
                        writer.Write((ushort)text.Length);
                        writer.Write(Encoding.Unicode.GetBytes(text));
                    }
                writer.Write(extraData);
            }
        }

        /// <summary>
        /// The icon the shell would show: the icon file when the location names one, else the
        /// target's associated icon; null when neither can be read.
        /// </summary>
        public System.Drawing.Icon LargeIcon
        {
            get
            {
                try
                {
                    string path = Environment.ExpandEnvironmentVariables(IconPath);
                    if (Path.GetExtension(path) == ".ico" && File.Exists(path))
                        return new System.Drawing.Icon(path, 32, 32);
                    return File.Exists(Target) ? System.Drawing.Icon.ExtractAssociatedIcon(Target) : null;
                }
                catch
                {
                    return null;
                }
            }
        }

        public void Dispose()
        {
        }

        private static string ReadAnsi(byte[] data, int start)
        {
            int end = Array.IndexOf(data, (byte)0, start);
            return Encoding.Default.GetString(data, start, end - start);
        }
    }
}

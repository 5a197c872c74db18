// Stand-in for the Windows CE cab wizard CabWiz\cabwiz.exe, which PdaExport.GeneratePdaData
// (Selvivik.TellMeMore.ContentAccess/Export/PDAExport.cs) runs on the INF it writes (CreateInfFile):
// "cabwiz.exe <folder>\mycab.inf". It packs the files that [SourceDisksFiles] names, read from the folder that
// [SourceDisksNames] gives, into a cabinet named after the INF (mycab.cab) beside it: one folder, stored without
// compression. The device set-up data the wizard adds (install folder, shortcuts) is not written. Takes the caller's
// Windows paths (backslashes as separators).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CabWiz
{
    internal static class Program
    {
        private const int BlockSize = 32768;

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: cabwiz <file.inf>");
                return 1;
            }
            string inf = args[0].Replace('\\', '/');
            string folder = Path.GetDirectoryName(inf);
            List<string> files = new List<string>();
            string section = null;
            foreach (string raw in File.ReadAllLines(inf))
            {
                string line = raw.Trim();
                if (line.StartsWith("[", StringComparison.Ordinal))
                {
                    section = line.Trim('[', ']');
                }
                else if (section == "SourceDisksNames" && line.StartsWith("1=", StringComparison.Ordinal))
                {
                    // 1=,"<name>",,<folder>
                    string[] fields = line.Substring(2).Split(',');
                    if (fields.Length > 3 && fields[3].Trim().Length > 0)
                    {
                        folder = fields[3].Trim().Trim('"').Replace('\\', '/');
                    }
                }
                else if (section == "SourceDisksFiles" && line.EndsWith("=1", StringComparison.Ordinal))
                {
                    files.Add(Path.GetFileName(line.Substring(0, line.Length - 2).Replace('\\', '/')));
                }
            }
            Write(Path.ChangeExtension(inf, ".cab"), folder, files);
            return 0;
        }

        /// <summary>The checksum of a data block (MS-CAB): its 32-bit little-endian words XORed, the last bytes as one.</summary>
        private static uint Checksum(byte[] bytes, int offset, int length, uint seed)
        {
            uint sum = seed;
            int i = 0;
            for (; i + 4 <= length; i += 4)
            {
                sum ^= (uint)(bytes[offset + i] | bytes[offset + i + 1] << 8 | bytes[offset + i + 2] << 16 | bytes[offset + i + 3] << 24);
            }
            uint last = 0;
            for (; i < length; i++)
            {
                last = (last << 8) | bytes[offset + i];
            }
            return sum ^ last;
        }

        /// <summary>A cabinet (MS-CAB) of one uncompressed folder holding the files in order.</summary>
        private static void Write(string cab, string folder, List<string> files)
        {
            MemoryStream data = new MemoryStream();
            MemoryStream entries = new MemoryStream();
            BinaryWriter entry = new BinaryWriter(entries, Encoding.ASCII);
            foreach (string name in files)
            {
                string path = Path.Combine(folder, name);
                byte[] content = File.ReadAllBytes(path);
                DateTime time = File.GetLastWriteTime(path);
                entry.Write((uint)content.Length);
                entry.Write((uint)data.Length);
                entry.Write((ushort)0);
                entry.Write((ushort)(((time.Year - 1980) << 9) | (time.Month << 5) | time.Day));
                entry.Write((ushort)((time.Hour << 11) | (time.Minute << 5) | (time.Second / 2)));
                entry.Write((ushort)0x20);
                entry.Write(Encoding.ASCII.GetBytes(name + "\0"));
                data.Write(content, 0, content.Length);
            }
            byte[] stream = data.ToArray();
            int blocks = (stream.Length + BlockSize - 1) / BlockSize;
            uint filesOffset = 36 + 8;
            uint dataOffset = filesOffset + (uint)entries.Length;
            uint size = dataOffset + (uint)(blocks * 8) + (uint)stream.Length;
            using (BinaryWriter writer = new BinaryWriter(File.Create(cab.Replace('\\', '/'))))
            {
                writer.Write(Encoding.ASCII.GetBytes("MSCF"));
                writer.Write(0u);
                writer.Write(size);
                writer.Write(0u);
                writer.Write(filesOffset);
                writer.Write(0u);
                writer.Write((byte)3);
                writer.Write((byte)1);
                writer.Write((ushort)1);
                writer.Write((ushort)files.Count);
                writer.Write((ushort)0);
                writer.Write((ushort)0);
                writer.Write((ushort)0);
                // the folder: its first data block, the block count, no compression
                writer.Write(dataOffset);
                writer.Write((ushort)blocks);
                writer.Write((ushort)0);
                writer.Write(entries.ToArray());
                for (int offset = 0; offset < stream.Length; offset += BlockSize)
                {
                    int length = Math.Min(BlockSize, stream.Length - offset);
                    byte[] sizes = { (byte)length, (byte)(length >> 8), (byte)length, (byte)(length >> 8) };
                    writer.Write(Checksum(sizes, 0, 4, Checksum(stream, offset, length, 0)));
                    writer.Write(sizes);
                    writer.Write(stream, offset, length);
                }
            }
        }
    }
}

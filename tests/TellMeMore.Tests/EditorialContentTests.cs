/*
 * Exercises the editorial content library on files in a temporary folder. One test round-trips a
 * binary-serialised activity through Serializer. Others check that CompactedContentAccess.Create
 * packs a content folder into numbered .acc chunk files plus a gzipped BinaryFormatter table, and
 * that Get reads a packed file back from it. A last test compares how grammar lists and function
 * tables treat a repeated key. xUnit builds a new instance for every test, so the constructor and
 * Dispose give each test its own folder.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;
using Selvivik.EditorialContent.Exploitation.Indexing;
using Xunit;

namespace TellMeMore.Tests.EditorialContent
{
    public class EditorialContentTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ec-" + Guid.NewGuid().ToString("N"));

        public EditorialContentTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void ActivityContentIsReadBackFromItsFile()
        {
            AIWordOrder wordOrder = new AIWordOrder();
            wordOrder.Sentence.Text = "je suis";
            wordOrder.Sentence.AddSlice(new Zone { IndexStart = 0, IndexEnd = 1 }, SliceType.WordZone);
            string path = Path.Combine(_dir, "x.ai");
            using (FileStream fs = File.Create(path))
            {
                // The file is written with BinaryFormatter, which is the format
                // DeserializeFromFile is expected to read.
                new BinaryFormatter().Serialize(fs, wordOrder);
            }

            AIWordOrder read = (AIWordOrder)Serializer.DeserializeFromFile(path);

            Assert.Equal("je suis", read.Sentence.Text);
            // Slices are grouped by SliceType, so the word-zone group is cast to SliceCollection
            // to reach the zone that ends at index 1.
            Assert.Equal(1, ((SliceCollection)read.Sentence.Slices[SliceType.WordZone]).Slices[0].IndexEnd);
        }

        [Fact]
        public void MissingContentFileIsReportedAsDeserializationError()
        {
            // A missing file is expected to surface as ContentDeserializationException, not as
            // FileNotFoundException.
            Assert.Throws<ContentDeserializationException>(() => Serializer.DeserializeFromFile(Path.Combine(_dir, "none.ai")));
        }

        [Fact]
        public void CreatePacksFilesIntoChunksAndGzipsOnlyActivityFiles()
        {
            // The code builds Windows paths: under Mono a backslash is a plain file-name character,
            // so the content folder is the directory literally named "pack\" and the chunks and
            // table are written beside it as "pack\001.acc", "pack\table.acc".
            string content = Path.Combine(_dir, "pack");
            Directory.CreateDirectory(content + @"\");
            // 300 identical bytes compress well, which lets the test check that the stored length
            // is below the original.
            byte[] activity = Enumerable.Repeat((byte)'a', 300).ToArray();
            File.WriteAllBytes(Path.Combine(content + @"\", "x.ai"), activity);
            File.WriteAllBytes(Path.Combine(content + @"\", "y.ogg"), new byte[] { 1, 2, 3 });

            // A maximum chunk size of 10 bytes is smaller than either file.
            CompactedContentAccess.Create(content, 10);

            Hashtable table = ReadTable(content + @"\table.acc");
            // Table keys end with the file name in upper case, so entries are found by suffix.
            CompactedFile ai = Entry(table, "X.AI");
            CompactedFile ogg = Entry(table, "Y.OGG");
            Assert.Equal(300, ai.UncompressedLength);
            Assert.True(ai.Length < 300);
            Assert.Equal(3, ogg.Length);
            // Each file goes past maxSize on its own, so each starts a chunk of its own, at offset 0.
            Assert.NotEqual(ai.FileIndex, ogg.FileIndex);
            Assert.Equal(0, ogg.Offset);
            // The chunk name is the file index written with three digits, so index 1 reads
            // "001.acc".
            byte[] chunk = File.ReadAllBytes(content + string.Format(@"\{0:000}.acc", ai.FileIndex));
            // Only the activity's own range, Offset to Offset + Length, is decompressed, which
            // checks both the offset and the gzip stream.
            using (GZipStream gz = new GZipStream(new MemoryStream(chunk, ai.Offset, ai.Length), CompressionMode.Decompress))
            {
                MemoryStream raw = new MemoryStream();
                gz.CopyTo(raw);
                Assert.Equal(activity, raw.ToArray());
            }
            // The .ogg file is stored as is, not gzipped, so its three bytes are read straight
            // from its offset.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(content + string.Format(@"\{0:000}.acc", ogg.FileIndex)).Skip(ogg.Offset).Take(3).ToArray());
        }

        // Compacted content: Get finds a file that Create packed, under the backslash path its callers build
        // (Paths.Content + @"D01\C000001\R0001\..."), as the site, MediaServer and the exports ask for it.
        [Fact]
        public void GetReadsBackAFileOfTheCreatedTable()
        {
            string content = Path.Combine(_dir, "Content");
            Directory.CreateDirectory(Path.Combine(content, "D01", "C000001", "R0001"));
            byte[] activity = Enumerable.Repeat((byte)'a', 300).ToArray();
            File.WriteAllBytes(Path.Combine(content, "D01", "C000001", "R0001", "0001.ai"), activity);
            // A chunk size of 1000 holds the single 300-byte file.
            CompactedContentAccess.Create(content, 1000);

            using (MemoryStream read = CompactedContentAccess.Get(content + @"\D01\C000001\R0001\0001.ai"))
            {
                Assert.Equal(activity, read.ToArray());
            }
        }

        [Fact]
        public void CreateWrapsAMissingFolderInSerializationError()
        {
            Assert.Throws<ContentSerializationException>(() => CompactedContentAccess.Create(Path.Combine(_dir, "none"), 10));
        }

        [Fact]
        public void GrammarListsKeepTheFirstEntryWhileFunctionsKeepTheLast()
        {
            GrammarList list = new GrammarList();
            GrammarPoint first = new GrammarPoint();
            list.AddGrammarPoint("p1", first);
            list.AddGrammarPoint("p1", new GrammarPoint());
            Functions functions = new Functions();
            functions.AddFunction(5, 1);
            functions.AddFunction(5, 2);

            // A second AddGrammarPoint with the same key leaves the first point in place, while a
            // second AddFunction overwrites the value, so 5 maps to 2.
            Assert.Same(first, list.GrammarPoints["p1"]);
            Assert.Equal(GrammarSectionType.None, first.Section);
            Assert.Equal(2, functions.Table[5]);
        }

        private static Hashtable ReadTable(string path)
        {
            using (GZipStream gz = new GZipStream(File.OpenRead(path), CompressionMode.Decompress))
            {
                return (Hashtable)new BinaryFormatter().Deserialize(gz);
            }
        }

        private static CompactedFile Entry(Hashtable table, string name)
        {
            // Single throws if no key, or more than one key, ends with the name.
            string key = table.Keys.Cast<string>().Single(k => k.EndsWith(name, StringComparison.Ordinal));
            return (CompactedFile)table[key];
        }
    }
}

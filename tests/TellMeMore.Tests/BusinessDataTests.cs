/*
 * Checks that business data types keep their values through text and serialization. A free
 * navigation context reports its mode and an end-of-activity marker in its ToString output. A
 * phoneme sub activity and an empty audio export collection are written with a
 * DataContractSerializer into a MemoryStream, rewound and read back. Importation directories are
 * read from partial XML, where a given directory gains a trailing separator, and are written back
 * without the missing element. Each test builds its own objects and streams, so the tests share no
 * state.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Question;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Xunit;

namespace TellMeMore.Tests.BusinessData
{
    public class NavigationContextTests
    {
        /// <summary>
        /// Each row sets EndOfActivityInstances and gives the exact end of ToString: with true, ";
        /// eoai" comes before the closing brace, and with false, the text ends right after
        /// "WS=Undefined".
        /// </summary>
        [Theory]
        [InlineData(false, "; WS=Undefined}")]
        [InlineData(true, "; WS=Undefined; eoai}")]
        public void FreeContext_IsInFreeModeAndMarksTheEndOfActivityInstances(bool end, string suffix)
        {
            NavigationContextFree context = new NavigationContextFree();
            context.EndOfActivityInstances = end;

            Assert.Equal(NavigationMode.Free, context.Mode);
            Assert.Contains("M=Free", context.ToString());
            Assert.EndsWith(suffix, context.ToString());
        }

        // A phoneme sub activity sent to a client keeps its audio graph.
        [Fact]
        public void PhonemeSubActivityKeepsItsAudioGraphThroughTheDataContractSerializer()
        {
            var subActivity = new Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme.SubActivityPronunciationPhoneme();
            subActivity.AudioGraph.GraphData = "0,12,40,12,0";
            var serializer = new DataContractSerializer(subActivity.GetType());
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, subActivity);
                // WriteObject leaves the position at the end of the stream, so without this rewind
                // ReadObject would find nothing to read.
                stream.Position = 0;
                var received = (Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme.SubActivityPronunciationPhoneme)serializer.ReadObject(stream);
                Assert.Equal("0,12,40,12,0", received.AudioGraph.GraphData);
            }
        }

        // An audio export track goes through the data contract serializer as a collection.
        [Fact]
        public void AudioExportTrackGoesThroughTheDataContractSerializer()
        {
            var serializer = new DataContractSerializer(typeof(Selvivik.TellMeMore.BusinessData.Export.AudioExportCollection));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, new Selvivik.TellMeMore.BusinessData.Export.AudioExportCollection());
                stream.Position = 0;
                // The empty collection written must come back as an empty collection, which shows
                // the type goes through the serializer as a collection.
                Assert.Empty((Selvivik.TellMeMore.BusinessData.Export.AudioExportCollection)serializer.ReadObject(stream));
            }
        }

        // Product settings whose directories leave some out read and write back; a given directory
        // ends with its separator.
        [Fact]
        public void ProductSettingsWithoutSomeDirectoriesReadAndWriteBack()
        {
            var serializer = new XmlSerializer(typeof(Selvivik.TellMeMore.BusinessData.Product.Importation.Directories));
            var directories = (Selvivik.TellMeMore.BusinessData.Product.Importation.Directories)serializer.Deserialize(
                new StringReader("<Directories><outputDirectory>C:\\out</outputDirectory></Directories>"));

            // The XML gives the directory without a trailing backslash, and the value read back
            // ends with one.
            Assert.Equal("C:\\out\\", directories.OutputDirectory);
            // The XML has no contentDirectory element, so that property stays null.
            Assert.Null(directories.ContentDirectory);
            var written = new StringWriter();
            serializer.Serialize(written, directories);
            Assert.Contains("<outputDirectory>C:\\out\\</outputDirectory>", written.ToString());
            // A null directory is left out of the written XML entirely, so a read-then-write round
            // trip adds no empty elements.
            Assert.DoesNotContain("contentDirectory", written.ToString());
        }
    }
}

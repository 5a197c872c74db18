/*
 * Unit tests pin the value behaviour and persistence of shared types. They cover SelvivikId
 * equality and null handling, SelvivikId round trips through the Serializer helpers, data contract
 * round trips of service contract types, the language-to-code-page mapping, reading a
 * LocalizedTextDictionary from XML, and MathRules percent rounding. Each test builds its own
 * inputs inline and no state is shared between tests; only the contract test uses the private
 * RoundTrip helper.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Utility;
using Xunit;

namespace TellMeMore.Tests.Types
{
    public class TypesTests
    {
        /// <summary>
        /// The cases show that comparison is ordinal and case-sensitive ("abc" differs from "ABC"),
        /// and that an id built from an empty string equals a null reference under the == operator.
        /// </summary>
        [Theory]
        [InlineData("0200000001", "0200000001", true)]
        [InlineData("0200000001", "0200000002", false)]
        [InlineData("", null, true)]
        [InlineData("", "0200000001", false)]
        [InlineData("abc", "ABC", false)]
        public void IdsCompareByValueWithEmptyEqualToNull(string a, string b, bool equal)
        {
            // When b is null, id2 is a null reference rather than an id wrapping null, so the
            // operators' null-reference branch is exercised.
            SelvivikId id1 = new SelvivikId(a), id2 = b == null ? null : new SelvivikId(b);

            Assert.Equal(equal, id1 == id2);
            // != is a separate operator overload, so it is checked on its own to stay the exact
            // negation of ==.
            Assert.Equal(!equal, id1 != id2);
        }

        [Theory]
        [InlineData(SerializationFormatType.Binary)]
        [InlineData(SerializationFormatType.Soap)]
        public void IdSurvivesASerializationRoundTrip(SerializationFormatType format)
        {
            var id = new SelvivikId("02000000010000000003");

            // Each theory case passes the same format to both calls, so an id is written and read
            // in one format.
            object back = Serializer.Deserialize(Serializer.Serialize(id, format), format);

            Assert.Equal(id, back);
            // Assert.Equal uses Equals, so these Base64 and Clone paths pass only if value
            // equality holds between the original and the returned objects.
            Assert.Equal(id, Serializer.DeserializeFromBase64(Serializer.SerializeToBase64(id)));
            Assert.Equal(id, Serializer.Clone(id));
        }

        [Fact]
        public void IdWithANullValueComparesAndHashesWithoutThrowing()
        {
            // Unlike the null reference in the first test, this is an instance holding a null
            // value; its Equals and GetHashCode must cope with that null.
            SelvivikId nullValued = new SelvivikId(null);

            Assert.False(nullValued.Equals(new SelvivikId("0200000001")));
            Assert.True(nullValued.Equals(new SelvivikId(null)));
            // Two null-valued ids compare equal, so they must also hash alike.
            Assert.Equal(new SelvivikId(null).GetHashCode(), nullValued.GetHashCode());
        }

        // The service contract types keep their values through the data contract serializer.
        [Fact]
        public void ContractTypesSurviveADataContractRoundTrip()
        {
            Medium medium = RoundTrip(new Medium { Reference = "a.mp3", MediumType = MediumType.Video });
            Assert.Equal("a.mp3", medium.Reference);
            Assert.Equal(MediumType.Video, medium.MediumType);
            // Duration is computed after the round trip: from 1 January to 3 January is two days.
            Period period = RoundTrip(new Period(new SelvivikId("P1"), new DateTime(2024, 1, 1), new DateTime(2024, 1, 3)));
            Assert.Equal(TimeSpan.FromDays(2), period.Duration);
            Assert.Equal(ActivityTypeGroupType.Activities, RoundTrip(ActivityTypeGroupType.Activities));
            Assert.True(RoundTrip(new GroupOfPupils(new SelvivikId("G1"), true, "g", "")).Active);
            PupilTellMeMoreOptions options = RoundTrip(new PupilTellMeMoreOptions { UseChronometer = true });
            // Only UseChronometer is set here. The other members are asserted as they come back,
            // so they must be serialized: DataContractSerializer does not run the constructor when
            // reading.
            Assert.Equal((RecoThreshold.Normal, true, -1, 1, true, true), (options.SpeechRecognitionThreshold, options.UseChronometer,
                options.ChronometerDuration, options.WrittenExpressionTolerance, options.PlayBackgroundSounds, options.DiscoveryMode));
            // A collection holding one two-day period reports a two-day Duration.
            Assert.Equal(TimeSpan.FromDays(2), RoundTrip(new PeriodCollection { period }).Duration);
            Assert.Equal(PeriodicityType.EveryWeek, RoundTrip(new Periodicity { TypeOfPeriodicity = PeriodicityType.EveryWeek }).TypeOfPeriodicity);
            Assert.Equal(ServiceType.Messaging, RoundTrip(ServiceType.Messaging));
            MistakeMysteryPhrase phrase = RoundTrip(new MistakeMysteryPhrase { Text = "t", Step = 2 });
            Assert.Equal(("t", 2), (phrase.Text, phrase.Step));
            MistakeWrittenProductionSentence closest = new MistakeWrittenProductionSentence { SentenceIndex = 1 };
            // Add is called without assigning the list, so the type must create
            // ClosestAnswerSentences itself, and the nested item must survive the round trip.
            closest.ClosestAnswerSentences.Add(new SentenceWithEndOfLine { FollowedByEndOfLine = true });
            closest = RoundTrip(closest);
            Assert.Equal((1, true), (closest.SentenceIndex, closest.ClosestAnswerSentences[0].FollowedByEndOfLine));
        }

        /// <summary>
        /// Uses a serializer for the static type T, so a value of a derived type would need known
        /// types to be written.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // Without rewinding, ReadObject would start at the end of the stream and find
                // nothing to read.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void EmptyStreamDeserializesToTheGivenNullValue()
        {
            // Assert.Same shows that an empty stream yields the very fallback object that was
            // passed in, not a copy of it.
            Assert.Same(SelvivikId.Empty, Serializer.Deserialize(new System.IO.MemoryStream(), SerializationFormatType.Binary, SelvivikId.Empty));
        }

        /// <summary>
        /// Pins the code page returned for each listed language id.
        /// </summary>
        [Theory]
        [InlineData(24, 932)]
        [InlineData(39, 936)]
        [InlineData(2, 1256)]
        [InlineData(17, 1252)]
        public void CodePageIsTheOneOfTheLanguageId(int languageId, int codePage)
        {
            Assert.Equal(codePage, Languages.GetCodePage(languageId));
        }

        [Fact]
        public void LocalizedTextsAreReadFromIndentedXml()
        {
            LocalizedTextDictionary texts = new LocalizedTextDictionary();
            // The XML is indented, so whitespace nodes sit between the elements and the reader has
            // to skip them.
            using (XmlReader reader = XmlReader.Create(new StringReader(
                "<root>\n  <texts>\n    <item key=\"en-US\" value=\"Hello\" />\n    <item key=\"fr-FR\" value=\"Bonjour\" />\n  </texts>\n  <next />\n</root>")))
            {
                // ReadStartElement consumes <root>, and MoveToContent then skips the whitespace to
                // land on <texts>. After ReadXml, MoveToContent skips the trailing whitespace.
                // Landing on "next" proves that ReadXml consumed the whole texts element, end tag
                // included, and nothing beyond it.
                reader.ReadStartElement("root");
                reader.MoveToContent();
                texts.ReadXml(reader);
                reader.MoveToContent();

                Assert.Equal("next", reader.LocalName);
            }
            // Entries come back in document order.
            Assert.Equal(new[] { "en-US=Hello", "fr-FR=Bonjour" }, texts.Select(t => t.Key + "=" + t.Value).ToArray());
        }

        /// <summary>
        /// Traced cases: 1/3 at precision 1 is 33.333%, rounded to 33.3%. 1/100000 is 0.001%, which
        /// would round to 0, but is raised to 1% because it is not exactly zero. 99999/100000 would
        /// round to 100 and is held at 99%. 5/4 at precision 2 is held at a value of 1, shown as
        /// "100.00%". A zero divisor gives 0%.
        /// </summary>
        [Theory]
        [InlineData(1, 3, 1, 0.333, "33.3%")]
        [InlineData(2, 3, 0, 0.67, "67%")]
        [InlineData(1, 100000, 0, 0.01, "1%")]
        [InlineData(99999, 100000, 0, 0.99, "99%")]
        [InlineData(5, 4, 2, 1, "100.00%")]
        [InlineData(0, 4, 0, 0, "0%")]
        [InlineData(3, 0, 0, 0, "0%")]
        public void PercentIsRoundedAndKeptOffZeroAndFullUnlessExact(int dividend, int divisor, int precision, double value, string text)
        {
            var format = new NumberFormatInfo { PercentPositivePattern = 1 }; // "n%", whatever the runtime's culture data

            PercentView percent = MathRules.GetRoundedPercent(dividend, divisor, precision, format);

            // A precision of 10 decimal places absorbs floating-point error in the expected
            // values.
            Assert.Equal(value, percent.Value, 10);
            Assert.Equal(text, percent.Text);
            // Format is applied to Value times 100, so it must be a composite format that rebuilds
            // Text from the percentage number.
            Assert.Equal(text, string.Format(format, percent.Format, percent.Value * 100));
        }
    }
}

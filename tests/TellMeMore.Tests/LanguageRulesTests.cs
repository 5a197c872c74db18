/*
 * Tests of CultureRules as exercised here. They cover correcting the spacing of mistyped text for
 * a culture, adding a full stop at the end of a sentence, capitalising its start, splitting text
 * into sentences, finding where two texts first differ, counting words and stripping accents. Each
 * expected value is a worked case of that behaviour.
 */
using System.Linq;
using Selvivik.LanguageRules;
using Xunit;

namespace TellMeMore.Tests.LanguageRules
{
    public class LanguageRulesTests
    {
        [Fact]
        public void FrenchAnswerIsSpacedSplitAndComparedToTheExpectedOne()
        {
            // A learner's answer goes through the same rules as the expected text before the two are compared.
            string typed = CultureRules.CorrectMisTypedText("Bonjour!Comment allez-vous?Très bien,merci", "fr-FR");
            // Typed text has no final mark, so a full stop is appended; the corrected spacing is
            // otherwise kept.
            string expected = CultureRules.FormatTextForEndOfSentence(typed);

            Assert.Equal("Bonjour ! Comment allez-vous ? Très bien, merci.", expected);
            Assert.Equal(new[] { "Bonjour !", "Comment allez-vous ?", "Très bien, merci." }, CultureRules.SplitTextIntoSentences(expected));
            // The expected text is the typed text plus one full stop, so the first difference
            // falls just past the end of the typed text.
            Assert.Equal(typed.Length, CultureRules.GetFirstDifferencePosition(typed, expected));
        }

        /// <summary>
        /// French puts a space before ! ? : ; and inside guillemets, while English removes spaces
        /// before punctuation. The culture name is matched whatever its case, and an unknown
        /// culture ("xx-XX") leaves the text as typed. Repeated marks collapse to one, and a
        /// closing straight quote followed by a letter gets a space.
        /// </summary>
        [Theory]
        [InlineData("fr-FR", "Il dit:«oui» ;non", "Il dit : « oui » ; non")]
        [InlineData("fr-CA", "Quoi?Vraiment !", "Quoi ? Vraiment !")]
        [InlineData("FR-fr", "Quoi?", "Quoi ?")]
        [InlineData("en-US", "Hello , world ! (really )", "Hello, world! (really)")]
        [InlineData("en-AU", "Wait … what ?", "Wait... what?")]
        [InlineData("fr-FR", "Il est parti ...", "Il est parti...")]
        [InlineData("fr-FR", "Attends ...je reviens!", "Attends... je reviens !")]
        [InlineData("de-DE", "Ja/Nein", "Ja / Nein")]
        [InlineData("es-ES", "Hola ,¿ qué tal?", "Hola, ¿qué tal?")]
        [InlineData("xx-XX", "a ,b", "a ,b")]
        [InlineData("en-US", "He said \"yes\"and left", "He said \"yes\" and left")]
        [InlineData("fr-FR", "Il dit \"oui\" puis part", "Il dit \"oui\" puis part")]
        [InlineData("fr-FR", "Il dit \"oui\"puis part", "Il dit \"oui\" puis part")]
        [InlineData("fr-FR", "Non,,, merci..", "Non, merci.")]
        [InlineData("en-US", "Yes -- no", "Yes-no")]
        public void MisTypedTextFollowsTheSpacingRulesOfItsCulture(string culture, string text, string corrected)
        {
            Assert.Equal(corrected, CultureRules.CorrectMisTypedText(text, culture));
        }

        /// <summary>
        /// Closing quotes, straight or curly, stay with the sentence they end; a trailing piece
        /// with no end mark is still a sentence.
        /// </summary>
        [Theory]
        [InlineData("Bonjour. Ça va ? Oui!! Et toi", new[] { "Bonjour.", "Ça va ?", "Oui!!", "Et toi" })]
        [InlineData("He said \"no.\" Then he left...", new[] { "He said \"no.\"", "Then he left..." })]
        [InlineData("He said \u201Cyes.\u201D She said \u2018no.\u2019 Fine", new[] { "He said \u201Cyes.\u201D", "She said \u2018no.\u2019", "Fine" })]
        public void TextIsSplitAfterEachRunOfEndMarks(string text, string[] sentences)
        {
            Assert.Equal(sentences, CultureRules.SplitTextIntoSentences(text).ToArray());
        }

        /// <summary>
        /// Equal texts give -1; when one text is a prefix of the other, the result is the shorter
        /// one's length.
        /// </summary>
        [Theory]
        [InlineData("abc", "abc", -1)]
        [InlineData("abc", "abd", 2)]
        [InlineData("ab", "abc", 2)]
        public void FirstDifferenceIsTheFirstUnequalPosition(string a, string b, int position)
        {
            Assert.Equal(position, CultureRules.GetFirstDifferencePosition(a, b));
        }

        /// <summary>
        /// Letter case and a final full stop alone do not count as differences ("A car" against "a
        /// car." gives -1). A missing space still does: "A car" against "Acar" gives 1.
        /// </summary>
        [Theory]
        [InlineData("A car", "a car.", -1)]
        [InlineData("A cat.", "A car.", 4)]
        [InlineData("A car", "Acar", 1)]
        [InlineData("A car is", "A car", 6)]
        public void TolerantDifferenceIgnoresCaseSpacesAndPunctuation(string tested, string correct, int position)
        {
            Assert.Equal(position, CultureRules.GetTolerantFirstDifferencePosition(tested, correct, "en-US"));
        }

        /// <summary>
        /// Punctuation alone is no word; tab and non-breaking space separate words like a space.
        /// </summary>
        [Theory]
        [InlineData("Hello, world. How are you?", 5)]
        [InlineData("  ...  ", 0)]
        [InlineData("un\tdeux\u00A0trois", 3)]
        public void WordsAreCountedBetweenSeparators(string text, int words)
        {
            Assert.Equal(words, CultureRules.CountWordsInText(text));
        }

        /// <summary>
        /// Text already ending in an end mark, and empty text, come back unchanged.
        /// </summary>
        [Theory]
        [InlineData("bonjour", "bonjour.")]
        [InlineData("Vraiment ?", "Vraiment ?")]
        [InlineData("", "")]
        public void EndOfSentenceGetsAFullStopOnlyWhenMissing(string text, string formatted)
        {
            Assert.Equal(formatted, CultureRules.FormatTextForEndOfSentence(text));
        }

        /// <summary>
        /// The first letter after a leading inverted mark is the one uppercased, accented letters
        /// included.
        /// </summary>
        [Theory]
        [InlineData("¿qué tal?", "es-ES", "¿Qué tal?")]
        [InlineData("été", "fr-FR", "Été")]
        public void BeginningOfSentenceIsCapitalisedAfterAnInvertedMark(string text, string language, string formatted)
        {
            Assert.Equal(formatted, CultureRules.FormatTextForBeginningOfSentence(text, language));
        }

        [Fact]
        public void AccentsAreRemoved()
        {
            // Only diacritics go; the letters and punctuation stay.
            Assert.Equal("Elephant a cote, nino", CultureRules.RemoveAccents("Éléphant à côté, niño"));
        }
    }
}

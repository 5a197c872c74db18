/*
 * Checks the conjugation library through its factory. A tool per language conjugates a verb into
 * persons, forms and elements, and LanConversion maps mood and tense ids to label keys, throwing
 * ConjugationException for ids that have none. Lines rebuilds each displayed form from the tool's
 * elements, so the tests compare whole strings instead of element indexes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ConjugationLibrary;
using Xunit;

namespace TellMeMore.Tests.Conjugation
{
    public class ConjugationTests
    {
        // Joins the elements of each person the way ConjugationAccess.GetConjugationOfVerb reads them.
        private static List<string> Lines(IConjugationTool tool)
        {
            var lines = new List<string>();
            // Walks persons, then each person's forms, then each form's elements. A space follows
            // an element only where IsSpaceAfterElement says so, so "je", "suis" and "arrivé" join
            // into "je suis arrivé" with no trailing space.
            for (int i = 0; i < tool.PersonNumber(); i++)
                for (int j = 0; j < tool.FormNumber(i); j++)
                {
                    var text = new StringBuilder();
                    for (int k = 0; k < tool.ElementNumber(i, j); k++)
                        text.Append(tool.ElementString(i, j, k)).Append(tool.IsSpaceAfterElement(i, j, k) ? " " : "");
                    lines.Add(text.ToString());
                }
            return lines;
        }

        [Fact]
        public void ConjugatesAFrenchVerbThroughTheFactoryTool()
        {
            IConjugationTool tool = ConjugationFactory.GetConjugationTool(ConjuLanguage.Fra);

            // Mood 0, tense 4 by position as ConjugationAccess passes them: indicatif passé composé.
            Assert.True(tool.Conjugate("arriver", 0, 0, 4, ImposeConjuAuxi.ImposeAuxiDefaut, ImposeConjuRegu.ImposeReguDefaut, 2));

            // One line per person and form: six lines means each person has exactly one form in
            // this tense.
            Assert.Equal(new[] { "je suis arrivé", "tu es arrivé", "il/elle est arrivé", "nous sommes arrivés", "vous êtes arrivés", "ils/elles sont arrivés" }, Lines(tool));
            // In the first line, element 0 is the pronoun and element 1 is "suis", which must be
            // typed as the auxiliary.
            Assert.Equal(ConjuTypeRenvoi.Auxiliaire, tool.ElementType(0, 0, 1));
        }

        [Fact]
        public void ArabicElementsKeepTheirArabicLetters()
        {
            IConjugationTool tool = ConjugationFactory.GetConjugationTool(ConjuLanguage.Arb);

            Assert.True(tool.Conjugate("كتب", 0, 0, 0, ImposeConjuAuxi.ImposeAuxiDefaut, ImposeConjuRegu.ImposeReguDefaut, 2));

            // The first element of person 0, form 0 is compared letter for letter, so any change
            // to the Arabic characters on the way out fails the test.
            Assert.Equal("أنا", tool.ElementString(0, 0, 0));
        }

        [Fact]
        public void FrenchMoodAndTenseIdsMapToLabelKeys()
        {
            IConjugationTool tool = ConjugationFactory.GetConjugationTool(ConjuLanguage.Fra);

            // GetConjugationModes: mode ids give the mood labels, tenses are asked for by mood position.
            Assert.Equal(new[] { "STR_CONJUG_116", "STR_CONJUG_117", "STR_CONJUG_118", "STR_CONJUG_121", "STR_CONJUG_119", "STR_CONJUG_120" },
                tool.ModesIds().Select(LanConversion.GetLanIdForGivenMode));
            // The tense names and tense ids of mood 1 must have equal counts, so that ids pair
            // with tenses by position.
            Assert.Equal(tool.Times(1).Count, tool.TimesIds(1).Count);
            // Mood 1 has four tenses here, each mapped in order to its label key.
            Assert.Equal(new[] { "STR_CONJUG_012", "STR_CONJUG_013", "STR_CONJUG_014", "STR_CONJUG_015" },
                tool.TimesIds(1).Select(LanConversion.GetLanIdForGivenTime));
        }

        [Theory]
        [InlineData((int)ConjuMode.ConjuFraMode_Infinitif, "STR_CONJUG_121")]
        [InlineData((int)ConjuMode.ConjuItaMode_Gerondif, "STR_CONJUG_150")]
        [InlineData((int)ConjuMode.ConjuAmeMode_Sunjonctif, "STR_CONJUG_133")]
        [InlineData((int)ConjuMode.ConjuMexMode_Participe, "STR_CONJUG_139")]
        public void ModeIdsMapToTheirLabelKey(int mode, string key)
        {
            Assert.Equal(key, LanConversion.GetLanIdForGivenMode(mode));
        }

        /// <summary>
        /// Each row pairs an enum id with its expected key; the Mex participle tense maps to an
        /// empty string, which is a result here, not a failure.
        /// </summary>
        [Theory]
        [InlineData((int)ConjuTime.ConjuFraTempsIndicatif_PasseCompose, "STR_CONJUG_003")]
        [InlineData((int)ConjuTime.ConjuEspTempsSubjonctif_PreteritoPluscuamperfecto2, "STR_CONJUG_071")]
        [InlineData((int)ConjuTime.ConjuAmeTempsInfinitif_Present, "STR_CONJUG_152")]
        [InlineData((int)ConjuTime.ConjuAngTempsSubjonctif_Past, "STR_CONJUG_064")]
        [InlineData((int)ConjuTime.ConjuMexTempsParticipe, "")]
        [InlineData((int)ConjuTime.ConjuDutTempsIndicatif_ConditionalPerfect, "STR_CONJUG_094")]
        public void TimeIdsMapToTheirLabelKey(int time, string key)
        {
            Assert.Equal(key, LanConversion.GetLanIdForGivenTime(time));
        }

        /// <summary>
        /// Two defined modes, the arbitrary 999, one defined tense and -1 have no label; each must
        /// throw ConjugationException from the lookup that isMode selects.
        /// </summary>
        [Theory]
        [InlineData((int)ConjuMode.ConjuFraMode_Conditionnel, true)]
        [InlineData((int)ConjuMode.ConjuAraMode_VoixPassive, true)]
        [InlineData(999, true)]
        [InlineData((int)ConjuTime.ConjuAraTempsImperatif, false)]
        [InlineData(-1, false)]
        public void IdsWithoutLabelThrow(int id, bool isMode)
        {
            if (isMode)
                Assert.Throws<ConjugationException>(() => LanConversion.GetLanIdForGivenMode(id));
            else
                Assert.Throws<ConjugationException>(() => LanConversion.GetLanIdForGivenTime(id));
        }

        [Fact]
        public void UnknownLanguageHasNoTool()
        {
            // A value cast from 42 names no supported language, so the factory throws instead of
            // returning a tool.
            Assert.Throws<ConjugationException>(() => ConjugationFactory.GetConjugationTool((ConjuLanguage)42));
        }
    }
}

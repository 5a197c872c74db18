/*
 * Turns a verb and a tense into a structured conjugation table, lists the moods and tenses a
 * language offers, and maps an activity id to a conjugation language. GetConjugationOfVerb takes
 * the verb text as stored, with markers in braces, and uses it twice: PreConjugation trims it down
 * to the words the library should conjugate, while GetConjuAuxi and GetConjuRegu read auxiliary
 * and regularity choices from the untrimmed text. The library tool comes from ConjugationFactory
 * for each call, and its person/form/element output is copied into Conjugation business objects.
 * The mood and tense numbers that GetConjugationModes hands out are position counters, and
 * GetConjugationOfVerb passes them back to the library unchanged.
 */
using ConjugationLibrary;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.Internationalization;
using System.Collections.ObjectModel;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess
{
    public class ConjugationAccess
    {
        #region Constructors

        /// <summary>
        /// Singleton pattern
        /// </summary>
        private ConjugationAccess()
        {

        }

        /// <summary>
        /// The shared instance also serves as the lock object in GetConjugationOfVerb.
        /// GetConjugationModes and CanBeConjugated take no lock.
        /// </summary>
        public static ConjugationAccess Instance
        {
            get
            {
                return Selvivik.Types.Singleton<ConjugationAccess>.Instance;
            }
        }

        #endregion

        /// <summary>
        /// The tense's MoodId and TenseId must be the position indices built by
        /// GetConjugationModes, not the library's own mode or time ids.
        /// </summary>
        public Conjugation GetConjugationOfVerb(ConjuLanguage lang, string verb, ConjugationTense tense)
        {
            Conjugation conjugation = new Conjugation();
            conjugation.Tense = tense;
            // Conjugate leaves its result in the tool, and the counting and element calls below
            // read it back. The lock keeps each Conjugate call and its reads together while other
            // callers of this method wait.
            lock (Instance)
            {
                try {
                    // Get the appropriate conjugation tool
                    IConjugationTool conjugationTool = ConjugationFactory.GetConjugationTool(lang);

                    // Pre-conjugate the verb
                    string markedVerb = verb;
                    // For example, "se laver {être}" becomes "se laver", while markedVerb keeps
                    // "{être}" so GetConjuAuxi can still find it.
                    verb = PreConjugation(lang, verb);

                    //conjugate the verb using the proper library
                    // With all the proper settings for "auxiliaire" and "regular"
                    ImposeConjuAuxi auxi = GetConjuAuxi(lang, markedVerb);         // conjugation may depend on auxiliary setting
                    // The auxiliary and regularity markers are read from the verb as given.
                    // PreConjugation keeps the marker text only where it appends the remainder,
                    // e.g. "{modal aux.}" for English or "{ARA:" for Arabic.
                    ImposeConjuRegu regu = GetConjuRegu(lang, markedVerb);         // and regularity

                    // The mood and tense arguments are the position counters from
                    // GetConjugationModes, so a tense built there maps back to the same library
                    // slot.
                    conjugationTool.Conjugate(verb, 0, tense.MoodId, tense.TenseId, auxi, regu, 2);


                    //map the output of the library to the output of this method
                    for (int i = 0; i < conjugationTool.PersonNumber(); i++)
                    {
                        // One line per grammatical person, in the order the library reports them.
                        // Each level's count is queried with its parent indices, so i, j and k
                        // stay in step with the tool's output.
                        ConjugationLine cLine = new ConjugationLine();

                        for (int j = 0; j < conjugationTool.FormNumber(i); j++)
                        {
                            ConjugationForm cForm = new ConjugationForm();

                            for (int k = 0; k < conjugationTool.ElementNumber(i, j); k++)
                            {
                                //Fill conjugation element
                                ConjugationElement element = new ConjugationElement();
                                element.Text = conjugationTool.ElementString(i, j, k);
                                // Spacing is kept per element, so callers can rebuild the
                                // displayed phrase by joining element texts.
                                element.IsSpaceAfter = conjugationTool.IsSpaceAfterElement(i, j, k);
                                // Library element types are turned into business types, so callers
                                // never depend on the library enum.
                                element.TextType = GetBusinessTextType(conjugationTool.ElementType(i, j, k));

                                //add it to the form
                                cForm.Elements.Add(element);
                            }

                            cLine.Forms.Add(cForm);
                        }

                        // Add all the forms of this "person".
                        conjugation.ConjugationLines.Add(cLine);
                    }

                }
                catch(System.Exception ex)
                {
                    // Every failure in the block is rethrown as this one type with the original as
                    // inner exception, including a NullReferenceException from PreConjugation on a
                    // null verb. The lock is released as the exception leaves.
                    throw new ConjugationLibrary.ConjugationException("Error during conjugation.",ex);
                }
            }

            return conjugation;
        }

        /// <summary>
        /// Titles are looked up in language, and translations use only the first entry of
        /// translationLanguages; if that collection is empty, Translation is left unset.
        /// </summary>
        public Collection<ConjugationMood> GetConjugationModes( ConjuLanguage lang,
                                                                Collection<string> translationLanguages,
                                                                string language)
        {
            Collection<ConjugationMood> moods = new Collection<ConjugationMood>();

            // Get the appropriate conjugation tool
            IConjugationTool conjugationTool = ConjugationFactory.GetConjugationTool(lang);

            //fill moods collection using conjugation library
            //set the right values
            Collection<int> modesIds = conjugationTool.ModesIds();

            //set the moid id
            int moodId = 0;
            // Library mode ids are used only to find title strings. For example, if ModesIds
            // returns {12, 7}, the moods get MoodId 0 and 1, and TimesIds is called with 0 and 1.
            foreach (int id in modesIds)
            {
                // Create one ConjugationMood per mode, for the default conjugation table
                ConjugationMood mood = new ConjugationMood();
                
                mood.MoodId = moodId;
                mood.Title.Transcriptions.Add(TranscriptionType.Standard, 
                                                Core.GetLanString(LanConversion.GetLanIdForGivenMode(id), language));
                
                if( translationLanguages.Count > 0 )
                {
                    mood.Title.Translation = Core.GetLanString(LanConversion.GetLanIdForGivenMode(id), translationLanguages[0]);
                }

                // The library is queried with the position counter, not with the library mode id
                // in id.
                Collection<int> tensesIds = conjugationTool.TimesIds(moodId);

                //set the tense id
                int tenseId = 0;
                foreach (int timeId in tensesIds)
                {
                    // Create one ConjugationTense per mode tense, for the default conjugation table
                    ConjugationTense tense = new ConjugationTense();
                    // tenseId restarts at 0 for each mood, so a tense is identified by the pair
                    // (MoodId, TenseId), not by TenseId alone.
                    tense.TenseId = tenseId;
                    tense.Title.Transcriptions.Add(TranscriptionType.Standard,
                                                    Core.GetLanString(LanConversion.GetLanIdForGivenTime(timeId), language));
                    
                    if (translationLanguages.Count > 0)
                    {
                        tense.Title.Translation = Core.GetLanString(LanConversion.GetLanIdForGivenTime(timeId), translationLanguages[0]);
                    }

                    // Copying the mood index lets a single ConjugationTense carry everything
                    // GetConjugationOfVerb needs.
                    tense.MoodId = moodId;

                    // Add the tense
                    mood.Tenses.Add(tense);

                    ++tenseId;
                }

                // Add the mood
                moods.Add(mood);

                ++moodId;
            }

            return moods;
        }


        /// <summary>
        /// The verb goes to the library as given: PreConjugation is not applied and no lock is
        /// taken.
        /// </summary>
        public bool CanBeConjugated(ConjuLanguage lang, string verb)
        {
            // Get the appropriate conjugation tool
            IConjugationTool conjugationTool = ConjugationFactory.GetConjugationTool(lang);

            return conjugationTool.CanBeConjugated(verb);
        }

        /// <summary>
        /// Determines the verb's language.
        /// </summary>
        /// <param name="activityId">The activity id of the context.</param>
        /// <returns>The conjugation language.</returns>
        public static ConjuLanguage GetConjugationLanguage(SelvivikId activityId)
        {
            // Only a 20-character id is accepted, and its first two characters select the
            // language. If activityId is null, the && stops the first test early, so control
            // reaches the null branch below.
            if (activityId != null && activityId.ToString() != null && activityId.ToString().Length == 20)
            {
                string discipline = activityId.ToString().Substring(0, 2);
                switch (discipline)
                {
                    case "03":
                        return ConjuLanguage.All;
                    case "04":
                        return ConjuLanguage.Ame;
                    case "01":
                        return ConjuLanguage.Ang;
                    case "13":
                        return ConjuLanguage.Arb;
                    case "07":
                        return ConjuLanguage.Dut;
                    case "06":
                        return ConjuLanguage.Esp;
                    case "02":
                        return ConjuLanguage.Fra;
                    case "05":
                        return ConjuLanguage.Ita;
                    default:
                        // A well-formed id whose discipline code is not listed is rejected, not
                        // given a default language.
                        throw new ContentMappingException("Unknown activity language for conjugation: " + discipline);
                }
            }
            else if (activityId == null || activityId.ToString() == null)
            {
                throw new ContentMappingException("Activity Id is null");
            }
            else
            {
                // Reached for ids that are not null but whose length is not 20.
                throw new ContentMappingException("Invalid activity ID: " + activityId.ToString());
            }
        }

        #region Protected/private methods

        /// <summary>
        /// Pre-conjugate the verbs in order to properly conjugate reflexive verbs
        /// </summary>
        /// <param name="lang">Lang.</param>
        /// <param name="verb">Verb.</param>
        /// <returns>the pre-conjugated verb</returns>
        public string PreConjugation(ConjuLanguage lang, string verb)
        {
            // Do not conjugate ellipsis
            if (verb.Contains("..."))
            {
                // Every "..." is removed before the empty check, so a verb that is only "..."
                // comes back as an empty string.
                verb = verb.Replace("...", "");
            }

            if (string.IsNullOrEmpty(verb))
            {
                return verb;
            }

            string outVerb;
            string inVerb = verb;
            string firstWord;
            int idx;

            // Remove infinitive markers or reflexive pronouns.
            int skipCharCount = 0; // count of character to jump when all characters are pre-conjugate
            // Each language checks for at most one prefix, ignoring case, and only its width is
            // recorded. The prefix text itself is put back after the first word is isolated.
            if (lang == ConjuLanguage.Ang || lang == ConjuLanguage.Ame)
            {
                if (inVerb.StartsWith("to ", System.StringComparison.OrdinalIgnoreCase))
                {
                    skipCharCount = 3; // "to ".Length = 3
                }
            }
            if (lang == ConjuLanguage.Fra && inVerb.StartsWith("se ", System.StringComparison.OrdinalIgnoreCase))
            {
                skipCharCount = 3; // "se ".Length = 3
            }
            if (lang == ConjuLanguage.All && inVerb.StartsWith("sich ", System.StringComparison.OrdinalIgnoreCase))
            {
                skipCharCount = 5; // "sich ".Length = 5
            }

            // For some reasons reflexive verbs of italian are defective.
            if (lang == ConjuLanguage.Ita && inVerb == "rendersi")
            {
                // Only the exact text "rendersi" is replaced. The original verb still supplies
                // outVerb below.
                inVerb = "rendere";
            }

            if (lang == ConjuLanguage.Dut && inVerb.StartsWith("zich ", System.StringComparison.OrdinalIgnoreCase))
            {
                skipCharCount = 5; // "zich ".Length = 5
            }

            // A prefix matches only when the verb is longer than the prefix, so skipCharCount
            // never exceeds the verb length.
            inVerb = inVerb.Substring(skipCharCount);

            // Find the first space.
            idx = inVerb.IndexOf(" ", System.StringComparison.OrdinalIgnoreCase);

            // inVerb is cut at the first space to keep just the first word after the prefix.
            if (idx >= 0)
            {
                inVerb = inVerb.Remove(idx);
            }
            else
            {
                // With no space, idx becomes 0, so outVerb below is the whole text after the
                // prefix. For "to go", outVerb is "go".
                idx = 0;
            }

            // Concatenate the removed parts with the verb.
            inVerb = verb.Remove(skipCharCount) + inVerb;
            // The prefix is taken from the original verb, so its case is kept. For "to scuba dive"
            // this gives "to scuba", and outVerb becomes "dive".
            inVerb = inVerb.TrimStart();

            // Store the rest.
            outVerb = verb.Substring(idx + skipCharCount);
            // outVerb now holds what follows the first word, such as a marker like "{être}" or the
            // second half of a compound.
            outVerb = outVerb.TrimStart();

            // Compound verbs require the rest to be appended
            // i.e. 'scuba dive'
            // This applies to both Ang and Ame
            if (lang == ConjuLanguage.Ang || lang == ConjuLanguage.Ame)
            {
                // The prefix was put back above, so it is stripped again to compare the bare first
                // word.
                if (inVerb.StartsWith("to ", System.StringComparison.OrdinalIgnoreCase))
                {
                    firstWord = inVerb.Substring(3);
                }
                else
                {
                    firstWord = inVerb;
                }
                // Exactly the word "oneself" is re-attached. For "to wash oneself", inVerb goes
                // from "to wash" back to "to wash oneself".
                if (outVerb.StartsWith("oneself", System.StringComparison.OrdinalIgnoreCase))
                {
                    inVerb = inVerb + " " + outVerb.Substring(0, 7);
                }

                // Only these fixed first-word/second-word pairs are rejoined. The second word is
                // matched ignoring case, and firstWord must match exactly.
                if(outVerb.StartsWith("dive", System.StringComparison.OrdinalIgnoreCase)
                   && firstWord == "scuba")
                {
                    inVerb = inVerb + " " + outVerb.Substring(0, 4);
                }
                if (outVerb.StartsWith("process", System.StringComparison.OrdinalIgnoreCase)
                   && firstWord == "word")
                {
                    inVerb = inVerb + " " + outVerb.Substring(0, 7);
                }

                if (outVerb.StartsWith("ski", System.StringComparison.OrdinalIgnoreCase)
                    && firstWord == "jet")
                {
                    inVerb = inVerb + " " + outVerb.Substring(0, 3);
                }

                if (outVerb.StartsWith("jump", System.StringComparison.OrdinalIgnoreCase)
    && firstWord == "bungee")
                {
                    inVerb = inVerb + " " + outVerb.Substring(0, 4);
                }

                if (outVerb.StartsWith("blade", System.StringComparison.OrdinalIgnoreCase)
    && firstWord == "roller")
                {
                    inVerb = inVerb + " " + outVerb.Substring(0, 5);
                }

                if (outVerb.StartsWith("tune", System.StringComparison.OrdinalIgnoreCase)
    && firstWord == "fine")
                {
                    inVerb = inVerb + " " + outVerb.Substring(0, 4);
                }

            }

            // This applies to both Ame and Ang
            if (lang == ConjuLanguage.Ame || lang == ConjuLanguage.Ang)
            {

                // Modal auxiliaries keep the text to the right of the verb
                if (outVerb.IndexOf("{modal aux.}", System.StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // For "can {modal aux.}", everything after the verb, marker included, is
                    // passed on as "can {modal aux.}".
                    inVerb = inVerb + " " + outVerb;
                }

            }

            if (lang == ConjuLanguage.Arb)
            {
                // Gender and Plural differences in text to the right of verb
                if (outVerb.IndexOf("{ARA:", System.StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    inVerb = inVerb + " " + outVerb;
                }

            }

            // Anything in outVerb that no rule re-attached, such as auxiliary or regularity
            // markers, is dropped here.
            return inVerb;
        }

        /// <summary>
        /// Determines the imposed auxiliary from the markers in the verb.
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="verb"></param>
        /// <returns></returns>
        private ImposeConjuAuxi GetConjuAuxi(ConjuLanguage lang, string verb)
        {
            // Markers are matched anywhere in the verb with case-sensitive Contains. If both
            // markers appear, the first one tested wins. Each language's two auxiliaries map to
            // the library's Avoir and Etre values.
            if (lang == ConjuLanguage.Fra)
            {
                if (verb.Contains("{avoir}"))
                {
                    return ImposeConjuAuxi.ImposeAuxiAvoir;
                }
                else if (verb.Contains("{être}"))
                {
                    return ImposeConjuAuxi.ImposeAuxiEtre;
                }
            }
            else if (lang == ConjuLanguage.Ita)
            {
                if (verb.Contains("{avere}"))
                {
                    return ImposeConjuAuxi.ImposeAuxiAvoir;
                }
                else if (verb.Contains("{essere}"))
                {
                    return ImposeConjuAuxi.ImposeAuxiEtre;
                }
            }
            else if (lang == ConjuLanguage.All)
            {
                if (verb.Contains("{haben}"))
                {
                    return ImposeConjuAuxi.ImposeAuxiAvoir;
                }
                else if (verb.Contains("{sein}"))
                {
                    return ImposeConjuAuxi.ImposeAuxiEtre;
                }
            }
            else if (lang == ConjuLanguage.Dut)
            {
                if (verb.Contains("{hebben}"))
                {
                    return ImposeConjuAuxi.ImposeAuxiAvoir;
                }
                else if (verb.Contains("{zijn}"))
                {
                    return ImposeConjuAuxi.ImposeAuxiEtre;
                }
            }

            // Languages not handled above, and verbs without a marker, leave the choice to the
            // library.
            return ImposeConjuAuxi.ImposeAuxiDefaut;
        }

        /// <summary>
        /// Conjugate according to the specified subset.
        /// Also is used to specify regularity.
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="verb"></param>
        /// <returns></returns>
        private ImposeConjuRegu GetConjuRegu(ConjuLanguage lang, string verb)
        {
            // The braces stop markers from overlapping: "{irregular}" does not contain
            // "{regular}", so the test order only matters when a verb carries two markers.
            if (lang == ConjuLanguage.Ang || lang == ConjuLanguage.Ame)
            {
                if (verb.Contains("{irregular}"))
                {
                    return ImposeConjuRegu.ImposeIrregulier;
                }
                else if (verb.Contains("{regular}"))
                {
                    return ImposeConjuRegu.ImposeRegulier;
                }
            }

            if (lang == ConjuLanguage.All)
            {
                if (verb.Contains("{stark}"))
                {
                    return ImposeConjuRegu.ImposeIrregulier;
                }
                else if (verb.Contains("{schwach}"))
                {
                    return ImposeConjuRegu.ImposeRegulier;
                }
                else if (verb.Contains("{trennbar}"))
                {
                    return ImposeConjuRegu.ImposeSeparable;
                }
                else if (verb.Contains("{untrennbar}"))
                {
                    return ImposeConjuRegu.ImposeInseparable;
                }
            }

            if (lang == ConjuLanguage.Dut)
            {
                if (verb.Contains("{onregelmatig}"))
                {
                    return ImposeConjuRegu.ImposeIrregulier;
                }
                else if (verb.Contains("{regelmatig}"))
                {
                    return ImposeConjuRegu.ImposeRegulier;
                }
                else if (verb.Contains("{scheidb.}"))
                {
                    return ImposeConjuRegu.ImposeSeparable;
                }
                else if (verb.Contains("{onscheidb.}"))
                {
                    return ImposeConjuRegu.ImposeInseparable;
                }
            }

            // Also returned for languages with no regularity markers, such as French or Italian.
            return ImposeConjuRegu.ImposeReguDefaut;
        }


        /// <summary>
        /// Gets the business ConjugationElement type given the conjugation library's ConjuTypeRenvoi (sic) 
        /// </summary>
        /// <param name="type">ConjuTypeRenvoi</param>
        /// <returns></returns>
        private ConjugationTextType GetBusinessTextType(ConjuTypeRenvoi type)
        {
            // Each named library type maps to exactly one business type.
            switch (type)
            {
                case ConjuTypeRenvoi.FormeFlechie: return ConjugationTextType.FlexedForm;
                case ConjuTypeRenvoi.PronomPersonnel: return ConjugationTextType.PersonalPronoun;
                case ConjuTypeRenvoi.Auxiliaire: return ConjugationTextType.Auxiliary;
                case ConjuTypeRenvoi.Ponctuation: return ConjugationTextType.Punctuation;
                case ConjuTypeRenvoi.ParticuleSeparable: return ConjugationTextType.SeparableParticle;
                case ConjuTypeRenvoi.PronomReflechi: return ConjugationTextType.ReflectivePronoun;
                case ConjuTypeRenvoi.PronomRelatif: return ConjugationTextType.RelativePronoun;
                case ConjuTypeRenvoi.PronomImperatif: return ConjugationTextType.ImperativePronoun;
                case ConjuTypeRenvoi.Annexe: return ConjugationTextType.Appendix;
                case ConjuTypeRenvoi.NonConjugable: return ConjugationTextType.DoesNotConjugate;
                case ConjuTypeRenvoi.ParticuleDesunifiable: return ConjugationTextType.NotUnifiedParticle;
                // Element types not listed, including any added to the library later, are shown as
                // plain flexed forms.
                default: return ConjugationTextType.FlexedForm;
            }
        }

        #endregion
    }



}

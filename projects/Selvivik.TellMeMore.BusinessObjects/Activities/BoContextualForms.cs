/*
 * Static helpers that read a sentence's contextual forms through a reader from FormReaderFactory,
 * built for the sentence and the fallback chain of the requested translation language. One helper
 * returns a single form and refreshes its glossary comments. Two helpers report which learning
 * features the forms offer: audio, conjugation, pronunciation and translation. They report this
 * for one sentence or for a list, where the list version merges the results of the single-sentence
 * version.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Internationalization;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public static class BoContextualForms
    {
        public static Collection<ContextualFormPosition> GetPositionsOfContextualForms(SelvivikId sentenceId, string translationLanguage)
        {
            IContextualFormReader reader = FormReaderFactory.GetFormReader(sentenceId, FallbackLanguages.Instance.GetFallbackTranslationLanguages(translationLanguage));
            return reader.GetPositionsOfContextualForms();
        }

        public static GlossarizedContextualForm GetGlossarizedContextualForm(SelvivikId sentenceId, SelvivikId formId, string translationLanguage)
        {
            IContextualFormReader reader = FormReaderFactory.GetFormReader(sentenceId, FallbackLanguages.Instance.GetFallbackTranslationLanguages(translationLanguage));
            GlossarizedContextualForm form = reader.GetGlossarizedContextualForm(formId);
            if (form != null)
            {
                // Only a non-null form gets its neutral form's comments refreshed through
                // BoActivityGlossary.UpdateGlossaryComments; a missing form is returned as null.
                BoActivityGlossary.UpdateGlossaryComments(form.NeutralForm.Comments);
            }
            return form;
        }

        public static FormFunctionalities GetFormFunctionalities(SelvivikId sentenceId, string translationLanguage)
        {
            FormFunctionalities toReturn = new FormFunctionalities();
            // One reader serves both the position list and every form lookup. Forms are read from
            // it directly, so unlike GetGlossarizedContextualForm no glossary comments are updated
            // here.
            IContextualFormReader reader = FormReaderFactory.GetFormReader(sentenceId, FallbackLanguages.Instance.GetFallbackTranslationLanguages(translationLanguage));
            Collection<ContextualFormPosition> positions = reader.GetPositionsOfContextualForms();
            GlossarizedContextualForm form;

            foreach (ContextualFormPosition position in positions)
            {
                form = reader.GetGlossarizedContextualForm(position.FormId);

                // A position whose form is missing is skipped. Each check below only ever sets a
                // flag and never clears it, so the result is the union over all forms seen.
                if (form != null)
                {
                    //audio
                    if (form.Audio != null)
                    {
                        toReturn.AudioAvailable = true;
                    }
                    //conjugation
                    if (form.NeutralForm.CanBeConjugated)
                    {
                        toReturn.ConjugationAvailable = true;
                    }
                    //pronunciation
                    if (form.Transcriptions.ContainsKey(TranscriptionType.Phonetic))
                    {
                        toReturn.PronunciationAvailable = true;
                    }
                    //translations
                    if (form.NeutralForm.Translations.Count > 0)
                    {
                        toReturn.TranslationAvailable = true;
                    }

                    // Scanning stops once all four features are found, since later forms cannot
                    // change the result.
                    if (toReturn.AudioAvailable && toReturn.ConjugationAvailable && toReturn.PronunciationAvailable && toReturn.TranslationAvailable)
                    {
                        break;
                    }
                }
            }


            return toReturn;
        }

        public static FormFunctionalities GetFormFunctionalitiesForSentenceList(Collection<SelvivikId> sentenceIds, string translationLanguage)
        {
            // With an empty sentence list, the freshly constructed FormFunctionalities is returned
            // unchanged.
            FormFunctionalities toReturn = new FormFunctionalities();
          
            foreach (SelvivikId sentenceId in sentenceIds)
            {
                // Each sentence gets its own reader through GetFormFunctionalities. Example:
                // sentence one yields audio and translation, and sentence two yields conjugation
                // and pronunciation; every flag is then set after the second sentence and the loop
                // stops without reading a third.
                FormFunctionalities fctForSentence = GetFormFunctionalities(sentenceId, translationLanguage);

                toReturn.AudioAvailable |= fctForSentence.AudioAvailable;
                toReturn.ConjugationAvailable |= fctForSentence.ConjugationAvailable;
                toReturn.PronunciationAvailable |= fctForSentence.PronunciationAvailable;
                toReturn.TranslationAvailable |= fctForSentence.TranslationAvailable;

                if (toReturn.AudioAvailable && toReturn.ConjugationAvailable && toReturn.PronunciationAvailable && toReturn.TranslationAvailable)
                {
                    break;
                }
            }
            return toReturn;
        }
    }

}

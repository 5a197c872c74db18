using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Activities;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Business process relatif aux propositions contextuelles.
    /// </summary>
    public class BpContextualForms
    {
        /// <summary>
        /// Instance du singleton.
        /// </summary>
        public static BpContextualForms Instance
        {
            // This is the only way to get an instance, because the constructor is private. The
            // class has no base process and calls static BoContextualForms methods directly.
            get { return Singleton<BpContextualForms>.Instance; }
        }

        /// <summary>
        /// Constructeur privé dû au motif Singleton.
        /// </summary>
        private BpContextualForms()
        {
        }


        /// <summary>
        /// Retourne la liste des formes contextuelles dans une phrase sous forme de position dans la phrase.
        /// </summary>
        /// <param name="sentenceId">L'identifiant de la phrase.</param>
        /// <param name="translationLanguage">La langue de traduction.</param>
        /// <returns>La collection de position des formes contextuelles dans la phrase.</returns>
        [BpAspect(Level = LibraryLevel.Activity, Name = TmmConstants.NameActivityTranslation, SentenceIdParameterName = "sentenceId", BoMethod = "GetPositionsOfContextualForms", BoType = typeof(BoContextualForms), TranslationLanguageParameterName = "translationLanguage")]
        [BpReader]
        [BpDatabaseWriter]
        [BpOfflineSupportContentWriter(DataTypes = new Type[] { typeof(ForeignLanguageItem), typeof(GlossarizedTranslationLanguageItem) })]
        public Collection<ContextualFormPosition> GetPositionsOfContextualForms(SelvivikId sentenceId, string translationLanguage)
        {
            Collection<ContextualFormPosition> contextualFormPositionCollection;

            // Every public method in this class wraps the business object call in the same way.
            // Keep that shape so callers see a single exception contract.
            try
            {
                contextualFormPositionCollection = BoContextualForms.GetPositionsOfContextualForms(sentenceId, translationLanguage);
            }
            catch (BusinessException)
            {
                // A BusinessException is rethrown with a bare throw, so its type and stack trace
                // reach the caller unchanged. If it fell into the catch below, it would be wrapped
                // and callers filtering on business exceptions would miss it.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped with the original kept as the inner exception. This
                // catch must stay after the BusinessException one; the compiler rejects the
                // reverse order.
                throw new BpActivityUnsuccessfulException(ex);
            }

            // This is reached only when the call above returned. The collection is passed on as
            // returned, and this layer neither filters it nor replaces null.
            return contextualFormPositionCollection;
        }

        /// <summary>
        /// Retourne les informations glossarizées d'une forme contextuelle d'une phrase.
        /// </summary>
        /// <param name="sentenceId">L'identifiant de la phrase.</param>
        /// <param name="formId">L'identifiant de la forme contextuelle.</param>
        /// <param name="translationLanguage">La langue de traduction.</param>
        /// <returns>La forme contextuelle glossarizé</returns>
        [BpAspect(Level = LibraryLevel.Activity, Name = TmmConstants.NameActivityTranslation, SentenceIdParameterName = "sentenceId", BoMethod = "GetGlossarizedContextualForm", BoType = typeof(BoContextualForms), TranslationLanguageParameterName = "translationLanguage")]
        [BpReader]
        public GlossarizedContextualForm GetGlossarizedContextualForm(SelvivikId sentenceId, SelvivikId formId, string translationLanguage)
        {
            GlossarizedContextualForm glossarizedContextualFormGlossarized;

            try
            {
                // This uses the same rethrow-or-wrap pattern as GetPositionsOfContextualForms.
                // Unlike that method, it has no database writer or offline content writer aspect,
                // so the only aspect here is the reader.
                glossarizedContextualFormGlossarized = BoContextualForms.GetGlossarizedContextualForm(sentenceId, formId, translationLanguage);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BpActivityUnsuccessfulException(ex);
            }

            return glossarizedContextualFormGlossarized;
        }


        /// <summary>
        /// Retourne les fonctionnalitées pour une liste de phrases donnée.
        /// </summary>
        /// <param name="sentenceIds">Les identifiants des phrases.</param>
        /// <param name="translationLanguage">La langue de traduction.</param>
        /// <returns>Les fonctionnalitées.</returns>
        [BpAspect(Level = LibraryLevel.Activity, Name = TmmConstants.NameActivityTranslation, SentenceIdCollectionParameterName = "sentenceIds", BoMethod = "GetFormFunctionalitiesForSentenceList", BoType = typeof(BoContextualForms), TranslationLanguageParameterName = "translationLanguage")]
        [BpReader]
        [BpOfflineSupportContentWriter(DataTypes = new Type[] { typeof(FormFunctionalitiesTranslationLanguageItem), typeof(ContentTranslationSpecific.Settings) })]
        public FormFunctionalities GetFormFunctionalitiesForSentenceList(Collection<SelvivikId> sentenceIds, string translationLanguage)
        {
            FormFunctionalities formFunctionalities;

            try
            {
                // The aspect reads the sentence ids from the collection parameter sentenceIds, not
                // from a single id. If the parameter is renamed, SentenceIdCollectionParameterName
                // must change with it.
                formFunctionalities = BoContextualForms.GetFormFunctionalitiesForSentenceList(sentenceIds, translationLanguage);
            }
            catch (BusinessException)
            {
                // Business exceptions keep their own type here, as in the other methods of this
                // class.
                throw;
            }
            catch (Exception ex)
            {
                // Other exceptions are wrapped so that callers only ever see business-layer
                // exception types.
                throw new BpActivityUnsuccessfulException(ex);
            }

            return formFunctionalities;
        }
    }
}

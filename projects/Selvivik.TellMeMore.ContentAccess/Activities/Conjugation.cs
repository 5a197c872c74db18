namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Globalization;
	using Selvivik.EditorialContent.Exploitation.Enumerations;
	using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
	using Selvivik.TellMeMore.ContentAccess.Exceptions;
	using Selvivik.TellMeMore.ContentAccess.Interfaces;
	using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.Types;
    using ConjugationLibrary;
    using ConjugationTableEntry = Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs.Conjugation;

    /// <summary>
    /// Read the Conjugation Activity from the Content.
    /// </summary>
    internal sealed class Conjugation : IConjugation,
                                        IActivityReader,
                                        ISubActivityReaderById
    {
        #region Fields

        /// <summary>
        /// The Identifier of the Activity.
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// The languages in which we have to show the translations.
        /// </summary>
        private Collection<string> _translationLanguages;

        #endregion

        #region Constructor

        /// <summary>
        /// This constructor is used by Factory class, this object should be created only by
        /// the Factory class!!
        /// </summary>
        /// <param name="activityId">The activity identifier.</param>
        internal Conjugation(SelvivikId activityId, Collection<string> translationLanguages)
        {
            // Only the first 20 characters of the identifier are kept, so anything after them is
            // dropped. String.Substring throws ArgumentOutOfRangeException here if the identifier
            // is shorter than 20 characters, and that happens before any ContentMappingException
            // can be raised.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
        }

        #endregion



        #region IActivityReader Members

        /// <summary>
        /// Gets the IActivityReader activity.
        /// </summary>
        /// <returns></returns>
        Activity IActivityReader.GetActivity()
        {
            // Every failure, including the ContentMappingException thrown inside, is rewrapped in
            // a new ContentMappingException. Callers therefore see the original error only as an
            // inner exception.
            try
            {
                // creo un'istanza dell'esercizio
                ActivityConjugatedVerbs activity = new ActivityConjugatedVerbs();

                // imposto l'id dell'esercizio
                if ((_activityId != null) && (_activityId.ToString() != null) && (_activityId.ToString().Length >= 20))
                {
                    // The first two characters of the activity id are the discipline id, from
                    // which both the recognition language and the course culture are derived.
                    activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2).ToString());
                    activity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2).ToString());
                }
                else if ((_activityId == null) || (_activityId.ToString() == null))
                {
                    throw new ContentMappingException("Activity Id is null");
                }
                else
                {
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // Verbs are fetched by id through GetSubActivityById rather than by index, so the
                // activity itself announces no sub-activities or items.
                activity.NumberOfSubActivities = 0;
                activity.NumberOfItems = 0;

                // restituisco le informazioni sulla lingua di coniugazione dall'ActivityId
                ConjuLanguage language = ConjugationAccess.GetConjugationLanguage(_activityId);

                // recupero la lista dei modi / tempi / persone
                activity.Moods = ConjugationAccess.Instance.GetConjugationModes(language, _translationLanguages, Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2).ToString()));

                return activity;
            }
            catch (InvalidCastException ice)
            {
                // Cast failures get their own message so they can be told apart from other mapping
                // errors.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ice);
            }
            catch (Exception exc)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exc);
            }
        }

        /// <summary>
        /// Gets the IActivityReader subActivity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity.</param>
        /// <returns></returns>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            // Sub-activities of this activity are read only by identifier, so index-based access
            // always throws.
            throw new NotImplementedException("This method should not be used.");
        }

        #endregion

        #region ISubActivityReaderById Members
        /// <summary>
        /// Gets the subActivity by identifier.
        /// </summary>
        /// <param name="subActivityId">The subActivity id.</param>
        /// <returns></returns>
         SubActivity ISubActivityReaderById.GetSubActivityById(SelvivikId subActivityId)
         {
             try
             {
                 // recupero le informazioni relative al verbo.
                 SubActivityConjugatedVerb subActivity = new SubActivityConjugatedVerb();
				 // The sub-activity id is the 20-character activity id with "30" appended, which
				 // gives 22 characters.
				 subActivity.ActivityId = new SelvivikId(this._activityId.ToString() + "30");
                 // -1 marks a sub-activity that was obtained by id and has no position in a list.
                 subActivity.Index = -1;

                 // ottengo l'id dell'attivita' del glossario che mi serve per poter accedere
                 // agli oggetti di tipo NeutralForm
                 SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2).ToString()));

                 // recupero il verbo con l'id sepcificato
                 int verbId = 0;
                 // Characters 12 to 19 of the sub-activity identifier hold the verb's glossary id.
                 // This is the same layout built when verbs are listed: the first 12 characters of
                 // the activity id followed by the id padded to 8 digits. For example, "…" +
                 // "00000457" parses back to 457. An identifier shorter than 20 characters throws
                 // from Substring, and that exception is wrapped by the general handler below.
                 bool parsed = int.TryParse(subActivityId.ToString().Substring(12, 8), out verbId);
                 if (!parsed)
                 {
                     throw new ContentMappingException("Invalid verb ID: " + subActivityId.ToString());
                 }
                 EditorialContent.Exploitation.GlossaryClasses.NeutralForm nfObject = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, verbId);
                 subActivity.ConjugatedVerb.VerbName = nfObject.Writing;
                 // The glossary level is converted through its Int32 value, so the two level
                 // enumerations must share numbering.
                 subActivity.ConjugatedVerb.Level = (LibraryLevel)nfObject.IdLevel;

                 // recupero le traduzioni
                 EditorialContent.Exploitation.TranslationDictionary translations = GlossaryAccess.GetGlossaryTranslation(glossaryActivityId, verbId);

                 // imposto il campo translations
                 subActivity.ConjugatedVerb.Translations = Core.GetTranslationsForGlossary(this._translationLanguages, translations);

                 // recupero la lingua di coniugazione
                 ConjuLanguage language = ConjugationAccess.GetConjugationLanguage(this._activityId);

                 // recupero la lista dei modi / tempi / persone per la lingua
                 Collection<ConjugationMood> moods = ConjugationAccess.Instance.GetConjugationModes(language, _translationLanguages, Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2).ToString()));

                 // recupero tutte le coniugazioni necessarie
                 foreach (ConjugationMood mood in moods)
                 {
                     // One table entry is added per tense, in mood order and then tense order, as
                     // returned by GetConjugationModes.
                     foreach (ConjugationTense tense in mood.Tenses)
                     {
                         ConjugationTableEntry conjugation = ConjugationAccess.Instance.GetConjugationOfVerb(language, nfObject.Writing, tense);
                         subActivity.ConjugatedVerb.Conjugations.Add(conjugation);
                     }
                 }
                 return subActivity;
             }
             catch (InvalidCastException ice)
             {
                 throw new ContentMappingException("Cast error while mapping the content to the business classes", ice);
             }
             catch (Exception exc)
             {
                 throw new ContentMappingException("Error while mapping the content to the business classes", exc);
             }
         }

         #endregion

        /// <summary>
        /// Vengono restituite le voci del glossario filtrate per livello, per poter scegliere un verbo
        /// da coniugare.
        /// </summary>
        /// <param name="level"> livello delle parole che si vogliono restituire</param>
        /// <returns></returns>
         Collection<Verb> IConjugation.GetVerbsFilteredByLevel(LibraryLevel level)
         {
             // Any error, including a level with no entry in SortedNeutralFormByLevel, surfaces as
             // a ContentMappingException.
             try
             {
                 // inizializzo la collection di verbi
                 Collection<Verb> verbsCollection = new Collection<Verb>();

                 // restituisco l'attività di glossario con l'identificativo relativo alla corrente
                 SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2).ToString()));

                 // recupero la sorted neutral form by level
                 SortedNFByLetter sortedNFByLetterByLevel = (SortedNFByLetter)GlossaryAccess.GetGlossaryNeutralFormSortedByLevel(glossaryActivityId).SortedNeutralFormByLevel[(int)level];

                 // scorro la lista per ottenere l'ordinamento alfabetico per lettere
                 Collection<string> alreadyProposedVerbNeutralForms = new Collection<string>();
                 ArrayList alfabethicalOrder = new ArrayList(sortedNFByLetterByLevel.SortedNeutralFormByLetter.Keys);
                 // Bucket letters are sorted case-insensitively with the course language's
                 // culture, so the listing follows that language's alphabetical order rather than
                 // ordinal char order.
                 alfabethicalOrder.Sort(new CaseInsensitiveComparer(new CultureInfo(Core.GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2).ToString()))));
                 foreach (char character in alfabethicalOrder)
                 {
                     // A bucket that is not a Collection<Int32> throws InvalidCastException, which
                     // is reported through the cast-error handler.
                     foreach (Int32 id in (Collection<Int32>)sortedNFByLetterByLevel.SortedNeutralFormByLetter[character])
                     {
                         // restituisco la nuova forma neutra
                         EditorialContent.Exploitation.GlossaryClasses.NeutralForm neutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, id);

                         // se è un verbo
                         foreach (Int32 gramCategory in neutralForm.IdGrammarCategories)
                         {
                             // Only grammar categories in the range 50000 to 59999 are treated as
                             // verbs here. A form with several such categories is checked once per
                             // category, and the duplicate check below keeps it from being added
                             // twice.
                             if ((gramCategory >= 50000) && (gramCategory < 60000))
                             {
                                 // leggo la descrizione della neutral form che può contenere un commento tra parentesi graffe
                                 string completeNeutralFormName = neutralForm.Writing;
                                 if (neutralForm.Comments.ContainsKey(CommentType.CaseSensitive))
                                 {
                                     // The case-sensitive comment is appended in braces, e.g.
                                     // "writing {comment}". The result is passed to
                                     // CanBeConjugated and PreConjugation, while the Verb shown
                                     // keeps the plain writing.
                                     completeNeutralFormName = completeNeutralFormName + " {" + neutralForm.Comments[CommentType.CaseSensitive] + "}";
                                 }

                                 // verifico se il verbo può essere coniugato
                                 ConjuLanguage conjugationLanguage = ConjugationAccess.GetConjugationLanguage(this._activityId);
                                 if (ConjugationAccess.Instance.CanBeConjugated(conjugationLanguage, completeNeutralFormName))
                                 {
                                     // leggo la prima coniugazione del verbo per poterlo aggiungere all'elenco
                                     // dei verbi che possono essere coniugati.
                                     Verb verb = new Verb();
                                     // The verb identifier is the first 12 characters of the
                                     // activity id followed by the glossary id zero-padded to 8
                                     // digits with the invariant culture, so 457 becomes
                                     // "00000457". GetSubActivityById relies on this exact layout
                                     // to recover the id.
                                     verb.Id = new SelvivikId(this._activityId.ToString().Substring(0, 12) + string.Format(CultureInfo.InvariantCulture, "{0:00000000}", id));
                                     verb.Text = neutralForm.Writing;

                                     // verifico che questo verbo non sia già stato proposto
                                     string proposedVerb = ConjugationAccess.Instance.PreConjugation(conjugationLanguage, completeNeutralFormName);
                                     // Duplicates are detected on the PreConjugation result, not
                                     // on the writing or the id. When two glossary entries reduce
                                     // to the same form, only the first one met in alphabetical
                                     // bucket order is listed. Collection.Contains is a linear
                                     // scan, so the cost grows with the number of verbs proposed.
                                     if (!alreadyProposedVerbNeutralForms.Contains(proposedVerb))
                                     {
                                         alreadyProposedVerbNeutralForms.Add(proposedVerb);
                                         verbsCollection.Add(verb);
                                     }
                                 }
                             }
                         }
                     }
                 }

                 return verbsCollection;
             }
             catch (InvalidCastException ice)
             {
                 throw new ContentMappingException("Cast error while mapping the content to the business classes", ice);
             }
             catch (Exception exc)
             {
                 throw new ContentMappingException("Error while mapping the content to the business classes", exc);
             }
         }

         /// <summary>
         /// Vengono restituite le voci del glossario in base hai criteri specificati. I criteri sono
         /// l'inizio della parola e l'inizio della parola più un prefisso (per questa lingua).
         /// </summary>
         /// <param name="searchPattern">inizio della parola da cercare</param>
         /// <param name="prefixes">verbi con il prefisso corrispondente quello scritto</param>
         /// <returns>elenco dei verbi trovati in base ai parametri di ricerca</returns>
         Collection<Verb> IConjugation.FindVerbs(string searchPattern, Collection<string> prefixes)
         {
             // Null prefixes throw inside the loop and are reported as a ContentMappingException.
             try
             {
                 // inizializzo la collection di verbi
                 Collection<Verb> verbsCollection = new Collection<Verb>();

                 // restituisco l'attività di glossario con l'identificativo relativo alla corrente
                 SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2).ToString()));

                 // ottengo la sorted neutral form per autocomplete (se non è già stata
                 // inizializzata la inizializzo).
                 // NOTA: la sorted neutral form by letter deve essere usata dalla precedente e dalla succesiva
                 // funzione in quanto il suo riempimento è dispendioso in risorse
                 SortedNFByLetter sortedNFByLetter = GlossaryAccess.GetGlossaryNeutralFormSortedByLetter(glossaryActivityId);
                 // Duplicates are tracked across all scanned buckets, so with an empty pattern a
                 // reduced form listed under an earlier letter suppresses a later one.
                 Collection<string> alreadyProposedVerbNeutralForms = new Collection<string>();

                 // verifico se il searchpattern il prefix sono nulli, se sono nulli recupero la lista completa dei verbi
                 // in caso contrario recupero il primo carattere della parola con il suo corrispondente accento.
                 Collection<char> searchPatterns = new Collection<char>();
                 // An empty or null pattern scans every letter bucket in culture-aware
                 // alphabetical order. A non-empty pattern scans just one bucket.
                 if (string.IsNullOrEmpty(searchPattern))
                 {
                     // scorro la lista per ottenere l'ordinamento alfabetico per lettere
                     SortedNFByLetter sortedNFByLetterByLevel = GlossaryAccess.GetGlossaryNeutralFormSortedByLetter(glossaryActivityId);
                     ArrayList alfabethicalOrder = new ArrayList(sortedNFByLetterByLevel.SortedNeutralFormByLetter.Keys);
                     alfabethicalOrder.Sort(new CaseInsensitiveComparer(new CultureInfo(Core.GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2).ToString()))));
                     foreach (char character in alfabethicalOrder)
                     {
                         searchPatterns.Add(character);
                     }
                 }
                 else
                 {
                     // Only the first character of the pattern is used to pick the letter bucket.
                     // It has its accents removed and is upper-cased with the invariant culture.
                     // The full pattern is still matched against each word further down.
                     searchPatterns.Add(Core.RemoveAccents(searchPattern.Substring(0, 1)).ToUpperInvariant().ToCharArray(0, 1)[0]);
                 }

                 // scorro i caratteri usati per la ricerca
                 foreach (char character in searchPatterns)
                 {
                     // se il pattern di ricerca esiste come chiave della sorted neutral form by letter
                     if (sortedNFByLetter.SortedNeutralFormByLetter.ContainsKey(character))
                     {
                         // ottengo la collection di Id
                         foreach (Int32 id in (Collection<Int32>)sortedNFByLetter.SortedNeutralFormByLetter[character])
                         {
                             // ottengo la corrispondente neutral form
                             EditorialContent.Exploitation.GlossaryClasses.NeutralForm neutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, id);

                             // scorro i prefissi passati come argomento
                             foreach (string activePrefix in prefixes)
                             {
                                 // verifico se la neutral form contiene il prefisso passato come argomento e il patterd di ricerca
                                 // togliendo gli accenti
                                 string propositedVerb = Core.RemoveAccents(activePrefix + searchPattern);
                                 // Both sides are compared without accents and ignoring case, so
                                 // "e" typed by the learner matches a word starting with "é". With
                                 // an empty pattern this reduces to "starts with the prefix". A
                                 // null pattern concatenates as empty.
                                 if (Core.RemoveAccents(neutralForm.Writing).StartsWith(propositedVerb, StringComparison.OrdinalIgnoreCase))
                                 {
                                     // verifico se la neutral form è un verbo
                                     foreach (Int32 gramCategory in neutralForm.IdGrammarCategories)
                                     {
                                         // The same verb-category range as in the level listing.
                                         // Keep the two in step.
                                         if ((gramCategory >= 50000) && (gramCategory < 60000))
                                         {
                                             // leggo la descrizione della neutral form che può contenere un commento tra parentesi graffe
                                             string completeVerbName = neutralForm.Writing;
                                             if (neutralForm.Comments.ContainsKey(CommentType.CaseSensitive))
                                             {
                                                 completeVerbName = completeVerbName + " {" + neutralForm.Comments[CommentType.CaseSensitive] + "}";
                                             }

                                             // verifico se il verbo può essere coniugato
                                             ConjuLanguage conjugationLanguage = ConjugationAccess.GetConjugationLanguage(this._activityId);
                                             if (ConjugationAccess.Instance.CanBeConjugated(conjugationLanguage, completeVerbName))
                                             {
                                                 // leggo la prima coniugazione del verbo per poterlo aggiungere all'elenco
                                                 // dei verbi che possono essere coniugati.
                                                 Verb verb = new Verb();
                                                 // This must keep the same 12 + 8 character layout as
                                                 // the level listing, because GetSubActivityById
                                                 // parses characters 12 to 19 back into the glossary
                                                 // id.
                                                 verb.Id = new SelvivikId(this._activityId.ToString().Substring(0, 12) + string.Format(CultureInfo.InvariantCulture, "{0:00000000}", id));
                                                 verb.Text = neutralForm.Writing;

                                                 // verifico che questo verbo non sia già stato proposto
                                                 string proposedVerb = ConjugationAccess.Instance.PreConjugation(conjugationLanguage, completeVerbName);
                                                 if (!alreadyProposedVerbNeutralForms.Contains(proposedVerb))
                                                 {
                                                     alreadyProposedVerbNeutralForms.Add(proposedVerb);
                                                     verbsCollection.Add(verb);
                                                     // This leaves only the grammar-category loop. The
                                                     // remaining prefixes are still tried, but the
                                                     // duplicate check keeps the verb from being added
                                                     // again.
                                                     break;
                                                 }
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 }

                 return verbsCollection;
             }
             catch (InvalidCastException ice)
             {
                 throw new ContentMappingException("Cast error while mapping the content to the business classes", ice);
             }
             catch (Exception exc)
             {
                 throw new ContentMappingException("Error while mapping the content to the business classes", exc);
             }
         }
    }
}

/*
 * Reader for the free-mode glossary. It borrows a course-language glossary through an inner
 * Glossary reader and narrows it to the words and lexical families of a chosen topic and level.
 * Unlike its base, it loads neither its id list nor its course language, so callers supply these,
 * plus level and topic, through the public setters. The course language must be set before the
 * first glossary access, because the inner reader is chosen from it and then cached. GetActivity
 * builds a copy of the glossary activity with pruned families, and the filter methods intersect
 * glossary word lists with the topic's words.
 */
using System;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess;

namespace Selvivik.TellMeMore.BusinessObjects.Activities.ContentAccess
{
    class FreeModeGlossaryReader : ActivityOfSequenceReader
    {
        SelvivikId _level;
        SelvivikId _topic;
        Collection<SelvivikId> _wordsOfTopic;

        IDaGeneral _freeModeData;
        public IDaGeneral FreeModeData 
        {
            get 
            {
                if (_freeModeData == null)
                {
                    // Created on first use and kept for the reader's lifetime.
                    _freeModeData = Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode.DaGeneralFactory.CreateFactory();
                }

                return _freeModeData;
            } 
        }

        ActivityGlossary _glossary;
        ActivityGlossary Glossary
        {
            get
            {
                if (_glossary == null)
                {
                    // Fetched once from the inner reader; GetActivity and the filter methods
                    // further cast it to ActivityGlossaryWithFamilies.
                    _glossary = (ActivityGlossary)((IActivityReader)GlossaryReader).GetActivity();
                }
                return _glossary;
            }
        }

        Selvivik.TellMeMore.ContentAccess.Interfaces.IGlossary _glossaryReader;
        Selvivik.TellMeMore.ContentAccess.Interfaces.IGlossary GlossaryReader
        {
            get
            {
                if (_glossaryReader == null)
                {
                    // The inner reader is chosen by the free-mode glossary id of the current
                    // course language, so SetCourseLanguage must come first. The cast throws
                    // InvalidCastException if the returned reader does not implement IGlossary.
                    _glossaryReader = (Selvivik.TellMeMore.ContentAccess.Interfaces.IGlossary) ActivityReaderFactory.GetActivityReader(this.GetActivityIdForInternalActivityReader(), this.GetInternalActivityType(), _translationLanguages);
                }
                return _glossaryReader;
            }
        }


        protected override Collection<SelvivikId> ListOfIds
        {
            get
            {
                // Returns only what SetListOfIds stored, with no data-layer load, so it stays null
                // until set and the base membership check is then skipped.
                return _listOfIds;
            }
        }

        Collection<SelvivikId> WordsOfTopic
        {
            get
            {
                // Computed once, so a later SetLevelAndTopic call does not refresh the cached word
                // list.
                if (_wordsOfTopic == null)
                {
                    // Without a topic, no word is available.
                    if (SelvivikId.IsNullOrEmpty(_topic))
                    {
                        _wordsOfTopic = new Collection<SelvivikId>();
                    }
                    else
                    {
                        _wordsOfTopic = FreeModeData.GetWords(_topic, SelvivikId.Empty, new LevelRange(_level));
                    }
                }
                
                return _wordsOfTopic;
            }
        }


        #region Public methods


        public void SetListOfIds(Collection<SelvivikId> listOfIds)
        {
            // These ids size the activity when no topic is set and feed the base class's
            // membership check.
            _listOfIds = listOfIds;
        }

        public void SetLevelAndTopic(SelvivikId level, SelvivikId topic)
        {
            // GetActivity applies topic filtering only when both values are non-empty, while
            // WordsOfTopic needs only the topic.
            _level = level;
            _topic = topic;
        }

        protected override string CourseLanguage
        {
            get
            {
                // There is no lazy load here: the value is whatever SetCourseLanguage stored,
                // possibly null.
                return _courseLanguage;
            }
        }

        public void SetCourseLanguage(string courseLanguage)
        {
            _courseLanguage = courseLanguage;
        }
        #endregion

        internal FreeModeGlossaryReader(SelvivikId activityId, Collection<string> translationLanguages)
            : base(activityId, ActivityType.FreeModeGlossary, translationLanguages)
        {
        }

        protected override SelvivikId GetActivityIdForInternalActivityReader()
        {
            return ContentReaderFactory.GetFreeModeGlossaryActivityId(CourseLanguage);
        }

        protected override ActivityType GetInternalActivityType()
        {
            return ActivityType.Glossary;
        }

        protected override Selvivik.TellMeMore.BusinessData.Content.Global.Activity GetActivity()
        {
            ActivityGlossaryWithFamilies activity = new ActivityGlossaryWithFamilies();
            // Shared glossary data is copied over. Families starts as an empty LexicalFamily, and
            // the item counts start from the full glossary.
            activity.Alphabet = ((ActivityGlossaryWithFamilies)Glossary).Alphabet;
            activity.CourseLanguage = this._courseLanguage;
            activity.Instruction = new Instruction();   // no instruction for glossary
            activity.KeyboardCharacters = Glossary.KeyboardCharacters;
            activity.Links = Glossary.Links;
            activity.NumberOfItems = Glossary.NumberOfItems;
            activity.NumberOfSubActivities = Glossary.NumberOfSubActivities;
            activity.RecoLanguageId = Glossary.RecoLanguageId;

            activity.Families = new LexicalFamily();
            // Id and Name are not needed for free mode topics.

            // If a topic was specified (free mode) redefine Families as the list of words of this specified topic
            if (!SelvivikId.IsNullOrEmpty(_topic) && !SelvivikId.IsNullOrEmpty(_level))
            {
                // With both topic and level set, the counts become the topic's word count and the
                // family tree is pruned to the families listed for that topic and level.
                if (WordsOfTopic != null)
                {
                    activity.NumberOfItems = WordsOfTopic.Count;
                    activity.NumberOfSubActivities = WordsOfTopic.Count;
                }

                Collection<SelvivikId> familiesOfTopic = FreeModeData.GetFamilies(_topic, new LevelRange(_level));
                CopyFamilies(((ActivityGlossaryWithFamilies)Glossary).Families, activity.Families, familiesOfTopic);
            }
            else
            {
                // Otherwise a list set through SetListOfIds sizes the activity; with no list, the
                // glossary's own counts remain.
                if (ListOfIds != null)
                {
                    activity.NumberOfItems = ListOfIds.Count;
                    activity.NumberOfSubActivities = ListOfIds.Count;
                }
               
            }

            return activity;
        }


        public Collection<SelvivikId> FilterWordsByFamily(SelvivikId familyId)
        {
            Collection<SelvivikId> availableWords = new Collection<SelvivikId>();
            // The glossary is queried letter by letter over the whole alphabet with
            // LibraryLevel.All, so the result is grouped by letter in alphabet order.
            for (int i = 0; i < ((ActivityGlossaryWithFamilies)Glossary).Alphabet.Count; i++)
            {
                Collection<SelvivikId> words = GlossaryReader.GetWordsFilteredByLexicalFamilyAndLevel(familyId, LibraryLevel.All, ((ActivityGlossaryWithFamilies)Glossary).Alphabet[i]);

                for (int j = 0; j < words.Count; j++)
                {
                    // Only words of the current topic survive; with no topic WordsOfTopic is
                    // empty, so the result is empty too.
                    if (WordsOfTopic.Contains(words[j]))
                    {
                        availableWords.Add(words[j]);
                    }
                }
            }
            return availableWords;
        }

        public Collection<SelvivikId> FilterWordsByFamilyAndLetter(SelvivikId familyId, string letter)
        {
            Collection<SelvivikId> availableWords = new Collection<SelvivikId>();

            // Applies the same topic filtering as FilterWordsByFamily, but for one letter and with
            // a single glossary query.
            Collection<SelvivikId> words = GlossaryReader.GetWordsFilteredByLexicalFamilyAndLevel(familyId, LibraryLevel.All, letter);

            for (int j = 0; j < words.Count; j++)
            {
                if (WordsOfTopic.Contains(words[j]))
                {
                    availableWords.Add(words[j]);
                }
            }
            return availableWords;
        }




        public int GetWordsCount(SelvivikId familyId)
        {
            // Runs the full per-letter scan, costing one glossary query per alphabet letter.
            return FilterWordsByFamily(familyId).Count;
        }

        // Returns, for each letter of the alphabet, whether words are available
        public Collection<LetterAvailability> GetAlphabetAvailabilities(SelvivikId familyId)
        {
            Collection<LetterAvailability> availabilities = new Collection<LetterAvailability>();

            for (int i = 0; i < ((ActivityGlossaryWithFamilies)Glossary).Alphabet.Count; i++)
            {
                LetterAvailability availability = new LetterAvailability();
                availability.Letter = ((ActivityGlossaryWithFamilies)Glossary).Alphabet[i];
                // A letter is available when the family-and-letter filter keeps at least one topic
                // word.
                availability.Available = FilterWordsByFamilyAndLetter(familyId, availability.Letter).Count > 0;
                availabilities.Add(availability);
            }
            return availabilities;
        }

        // Copy families and words in destination, according to the words of the current topic
        private void CopyFamilies(LexicalFamily source, LexicalFamily destination, Collection<SelvivikId> familiesToKeep)
        {
            // Builds a new tree rather than editing the source, so the cached glossary's families
            // stay intact. Example: a source root with children A (leaves a1, a2) and B (leaf b1),
            // filtered with familiesToKeep {a2}, gives root, A, a2. B is dropped because none of
            // its leaves is listed.
            destination.Id = source.Id;
            destination.Name = source.Name;

            destination.Families = new Collection<LexicalFamily>();
            for (int i = 0; source.Families != null && i < source.Families.Count; i++)
            {
                LexicalFamily currentFamilyToCopy = source.Families[i];
                if (NeedToKeepFamily(currentFamilyToCopy, familiesToKeep))
                {
                    LexicalFamily newFamily = new LexicalFamily();
                    this.CopyFamilies(source.Families[i], newFamily, familiesToKeep);
                    destination.Families.Add(newFamily);
                }
            }
        }

        private bool NeedToKeepFamily(LexicalFamily family, Collection<SelvivikId> familiesToKeep)
        {
            // A leaf is kept only when its own id is listed. A family with children is kept when
            // any descendant leaf is kept, and its own id is not checked.
            if (family.Families == null || family.Families.Count == 0)
            {
                return familiesToKeep.Contains(family.Id);
            }

            foreach (LexicalFamily subFamily in family.Families)
            {
                if (NeedToKeepFamily(subFamily, familiesToKeep))
                {
                    return true;
                }
            }

            return false;
        }

    }
}

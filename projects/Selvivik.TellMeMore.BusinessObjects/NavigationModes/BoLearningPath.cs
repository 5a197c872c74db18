/*
 * Represents one learning path by its id and loads its data lazily from DaLearningContentFactory.
 * The localised overloads are used when localisation languages were given, and the plain overloads
 * otherwise. The sequence list backs both indexers, Count and enumeration, so the first use of any
 * of them loads it, and it then stays cached for the life of the instance. Static helpers list the
 * system learning paths and attach to a pupil every learning path listed for the given levels of
 * the given disciplines.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    [SuppressMessage ("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "We need to name the learning path \"LearningPath\".")]
    public class BoLearningPath : IEnumerable<SequenceInformationView>
    {
        private SelvivikId _learningPathId;
        private Collection<string> _localisationLanguages;
        private Collection<SequenceInformationView> _sequences;
        /// <summary>
        /// This maps sequence id to its index in Sequences. The id indexer builds it on first use,
        /// and it is not rebuilt afterwards.
        /// </summary>
        private Dictionary<SelvivikId, int> _dictionaryOfSequencePositions;
        private LearningPathView _learningPath;

        public LearningPathView LearningPath
        {
            get
            {
                if (_learningPath == null)
                {
                    // An empty collection selects the unlocalised overload. Both constructors
                    // ensure the collection is never null, so Count is safe to read.
                    if (_localisationLanguages.Count == 0)
                    {
                        _learningPath = DaLearningContentFactory.CreateFactory ().GetLearningPathInformation (_learningPathId);
                    }
                    else
                    {
                        _learningPath = DaLearningContentFactory.CreateFactory ().GetLearningPathInformation (_learningPathId, _localisationLanguages);
                    }
                }

                return _learningPath;
            }
        }

        public Collection<SequenceInformationView> Sequences
        {
            get
            {
                if (_sequences == null)
                {
                    LoadSequences ();
                }

                return _sequences;
            }
        }

        public SequenceInformationView this[Int32 sequenceIndex]
        {
            get { return Sequences[sequenceIndex]; }
        }

        [SuppressMessage ("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers", Justification = "SelvivikId is like a string.")]
        public SequenceInformationView this[SelvivikId sequenceId]
        {
            get
            {
                // The first lookup fills the whole map and returns the match found during the
                // loop. Example: sequences S1, S2, S3 and a request for S2 give the map {S1:0,
                // S2:1, S3:2} and return Sequences[1]. If a sequence id appears twice,
                // Dictionary.Add throws.
                if (_dictionaryOfSequencePositions == null)
                {
                    _dictionaryOfSequencePositions = new Dictionary<SelvivikId, int> ();
                    SequenceInformationView sequenceView = null;
                    for (int index = 0; index < Sequences.Count; index++)
                    {
                        _dictionaryOfSequencePositions.Add (Sequences[index].SequenceId, index);
                        if (Sequences[index].SequenceId == sequenceId)
                        {
                            sequenceView = Sequences[index];
                        }
                    }
                    // With no match, control falls through to the dictionary lookup, which throws
                    // KeyNotFoundException for an id that is not in the path. Later calls behave
                    // the same way for unknown ids.
                    if (sequenceView != null) return sequenceView;
                }

                return Sequences[_dictionaryOfSequencePositions[sequenceId]];
            }
        }

        public Int32 Count
        {
            get { return Sequences.Count; }
        }

        public SelvivikId DisciplineId
        {
            get { return LearningPath.DisciplineId; }
        }

        public BoLearningPath(SelvivikId learningPathId)
        {
            _learningPathId = learningPathId;
            _localisationLanguages = new Collection<string>();
        }

        public BoLearningPath(SelvivikId learningPathId, Collection<string> localizationLanguages)
        {
            _learningPathId = learningPathId;
            // A null argument becomes an empty collection, which gives the same unlocalised
            // loading as the one-argument constructor.
            _localisationLanguages = localizationLanguages == null ? new Collection<string>() : localizationLanguages;
        }

        public void AttachToPupil(SelvivikId userId)
        {
            DaLearningContentFactory.CreateFactory()
                .AddLearningPathToUser (userId, _learningPathId);
        }

        public Collection<SelvivikId> GetSequenceIds()
        {
            return DaLearningContentFactory.CreateFactory()
                .GetCollectionOfSequences (_learningPathId);
        }

        public static Collection<SelvivikId> GetSystemLearningPaths ()
        {
            return DaLearningContentFactory.CreateFactory()
                .GetAllLearningPath ();
        }

        private void LoadSequences ()
        {
            if (_localisationLanguages.Count == 0)
            {
                _sequences = DaLearningContentFactory.CreateFactory ()
                                .GetCollectionOfSequenceInformation (_learningPathId);
            }
            else
            {
                _sequences = DaLearningContentFactory.CreateFactory ()
                                 .GetCollectionOfSequenceInformation (_learningPathId, _localisationLanguages);
            }
        }


        #region STATIC

        /// <summary>
        /// Each discipline makes one query that maps level id to learning path ids. Levels with no
        /// entry are skipped, and each listed path id leads to one AttachToPupil call for the user.
        /// </summary>
        public static void AssignLearningPathOfLevelToPupil (Collection<Level> levels, Collection<Discipline> disciplines, SelvivikId userId)
        {
            foreach (Selvivik.Types.Discipline discipline in disciplines)
            {
                Dictionary<SelvivikId, Collection<SelvivikId>> learningPathsByLevel =
                    DaSequenceGroupFactory.CreateFactory().GetLearningPathsByLevel (discipline.Id);

                foreach (Level level in levels)
                {
                    if (learningPathsByLevel.ContainsKey (level.Id))
                    {
                        Collection<SelvivikId> learningPathIds = learningPathsByLevel[level.Id];

                        foreach (SelvivikId learningPathId in learningPathIds)
                        {
                            BoLearningPath learningPath = new BoLearningPath (learningPathId);
                            learningPath.AttachToPupil (userId);
                        }
                    }
                }
            }
        }

        #endregion

        #region IEnumerable<SequenceInformationView> Members

        /// <summary>
        /// Enumerating a learning path loads its sequences if they are not loaded yet.
        /// </summary>
        public IEnumerator<SequenceInformationView> GetEnumerator()
        {
            return Sequences.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Sequences.GetEnumerator();
        }

        #endregion
    }
}

/*
 * Builds the guided-mode screens for one user: learning paths, the sequences of a level with
 * progress, the cells of a sequence, and summaries of work by sequence, level or whole discipline.
 * Most public methods create their data-access factories on each call, fetch raw views and
 * tracking counts, and turn them into presentation objects. Percentages come from
 * BoTrackingPercent and time texts from BoTimeSpanRules. Localized text is picked from the
 * language list built by the constructor, often as one best common language for a whole list so it
 * isn't shown in mixed languages. Methods that read DisciplineId need the three-argument
 * constructor with a non-empty discipline, or they throw.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.Types;
using System.Collections.Generic;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Types;
using Selvivik.TellMeMore.DataAccess.Synthesis;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Tracking.Views;
using Selvivik.TellMeMore.DataAccess.Tracking.Sequence;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessObjects.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using System.Runtime;
using Selvivik.TellMeMore.Internationalization;
using Cell = Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode.Cell;
using DaSequenceFactory = Selvivik.TellMeMore.DataAccess.Tracking.Sequence.DaSequenceFactory;
using DaGuidedSequenceFactory = Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode.DaSequenceFactory;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
	public class BoGuidedModePresenter
	{
		/// <summary>
		/// Page size for the synthesis lists, used both to count pages and to request one page.
		/// With 45 sequences: 45 / 20 = 2, the remainder 5 adds one, so there are 3 pages.
		/// </summary>
		private const int SequencesPerPageInSynthesis = 20;
        private SelvivikId _userId;
        /// <summary>
        /// Stays Empty with the two-argument constructor, so methods that check DisciplineId then
        /// throw InvalidDisciplineIdException.
        /// </summary>
        private SelvivikId _disciplineId;
		/// <summary>
		/// Ordered language list used to pick localized text. Element 0 is the single language
		/// handed to percentage formatting. It is set once by a constructor and shared by every
		/// method.
		/// </summary>
		private Collection<string> _interfaceLanguages;
		/// <summary>
		/// Backing cache for the lazy property below; null until it is first read.
		/// </summary>
		private BoPupilLearningProject _boPupilLearningProject;

		#region Properties

		/// <summary>
		/// On first read, looks up the pupil actor id of _userId and builds the learning project
		/// from it; later reads return the cached object.
		/// </summary>
		private BoPupilLearningProject BoPupilLearningProject
		{
			get
			{
				if(_boPupilLearningProject == null)
				{
					BoUserAccountActor boUserAccountActor = new BoUserAccountActor(_userId);
					_boPupilLearningProject = new BoPupilLearningProject(boUserAccountActor.ActorIds[ActorType.Pupil]);
				}

				return _boPupilLearningProject;
			}
		}
        
        public SelvivikId UserId
        {
            get { return _userId; }
        }
       
        public SelvivikId DisciplineId
        {
            get { return _disciplineId; }
        }
        
        public Collection<string> InterfaceLanguages
        {
            get { return _interfaceLanguages; }
        }

		#endregion

		/// <summary>
		/// Leaves the discipline Empty. A null or empty interface language gives a list holding one
		/// empty string, so InterfaceLanguages[0] can still be indexed; otherwise the list comes
		/// from FallbackLanguages for that language.
		/// </summary>
		public BoGuidedModePresenter(SelvivikId userId, string interfaceLanguage)
		{
            _userId = userId;
            _disciplineId = SelvivikId.Empty;
            if (String.IsNullOrEmpty(interfaceLanguage))
            {
                _interfaceLanguages = new Collection<string>();
                _interfaceLanguages.Add(string.Empty);
            }
            else
            {
                _interfaceLanguages = FallbackLanguages.Instance.GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(interfaceLanguage);
            }
		}

        /// <summary>
        /// The fallback list here also takes the discipline's language into account. If the
        /// language or the discipline is missing, the list is the single empty string. disciplineId
        /// is stored either way, so an empty one still makes the discipline-checked methods throw.
        /// </summary>
        public BoGuidedModePresenter(SelvivikId userId, string interfaceLanguage, SelvivikId disciplineId)
        {
            _userId = userId;
            _disciplineId = disciplineId;
            if (String.IsNullOrEmpty(interfaceLanguage) || SelvivikId.IsNullOrEmpty(disciplineId))
            {
                _interfaceLanguages = new Collection<string>();
                _interfaceLanguages.Add(string.Empty);
            }
            else
            {
                _interfaceLanguages = FallbackLanguages.Instance.GetFallbackTranslationLanguages(interfaceLanguage, BoDiscipline.GetLanguageForDiscipline(disciplineId));
            }
        }

        /// <summary>
        /// Uses the disciplineId argument, not the stored field, to find the learning project
        /// through the lazily built pupil project. Each path's title and description go into one
        /// flat list, one best common language is found for all of them, and then each text is read
        /// in that language.
        /// </summary>
        public Collection<LearningPath> GetLearningPaths(SelvivikId disciplineId)
        {
            IDaLearningContent daFactory = DaLearningContentFactory.CreateFactory();
            Collection<Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views.LearningPathView> learningPathViews = daFactory.GetCollectionOfLearningPathInformationForLearningProject(BoPupilLearningProject.GetLearningProjectForDiscipline(disciplineId).Id, _interfaceLanguages);

            // Pairs are added in order, title then description, so path i has its title at 2*i and
            // its description at 2*i+1. For path 2 these are 4 and 5. Reordering the adds would
            // swap the texts.
            Collection<LocalizedTextDictionary> titlesAndDescriptions = new Collection<LocalizedTextDictionary>();
            for (int i = 0; i < learningPathViews.Count; i++)
            {
                titlesAndDescriptions.Add(learningPathViews[i].Title);
                titlesAndDescriptions.Add(learningPathViews[i].Description);
            }
            // One language for every title and description, so the whole list shows in a single
            // language.
            string bestInterfaceLanguage = LocalizedTextDictionary.FindBestCommonLanguage(titlesAndDescriptions, _interfaceLanguages);

            Collection<LearningPath> learningPaths = new Collection<LearningPath>();
            for (int i = 0; i < learningPathViews.Count; i++)
            {
                LearningPath learningPath = new LearningPath();
                learningPath.Id = learningPathViews[i].Id;

                learningPath.Title = titlesAndDescriptions[2 * i][bestInterfaceLanguage];
                learningPath.Description = titlesAndDescriptions[1 + 2 * i][bestInterfaceLanguage];

                learningPaths.Add(learningPath);
            }
            return learningPaths;
        }

        /// <summary>
        /// Static, and based only on the stored guided-mode position of the given user and
        /// discipline; no instance state is involved.
        /// </summary>
        public static SelvivikId GetStartingSequence(SelvivikId userId, SelvivikId disciplineId)
        {
            IDaLearningContent daFactory = DaLearningContentFactory.CreateFactory();
            CurrentGuidedModePosition currentPosition = daFactory.GetCurrentGuidedModePosition(userId, disciplineId);

            // A recorded sequence in the stored position wins. Otherwise the first retail sequence
            // of the recorded level is used, and if that level has none, the result is
            // SelvivikId.Empty.
            if (currentPosition.SequenceId != SelvivikId.Empty)
            {
                return currentPosition.SequenceId;
            }

            Collection<Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views.RetailSequenceInformationView> sequencesInformation = daFactory.GetRetailSequencesForLevel(disciplineId, currentPosition.LevelId);
            // Only the first retail sequence of the level is taken. An empty level gives
            // SelvivikId.Empty rather than an exception.
            return ((sequencesInformation.Count > 0) ? sequencesInformation[0].Id : SelvivikId.Empty);
        }

        /// <summary>
        /// If the requested sequence is the one in the stored position, returns the saved cell so
        /// the user resumes where they left off. Otherwise returns the first cell of the sequence.
        /// </summary>
        public static SelvivikId GetSuggestedStartingCell(SelvivikId userId, SelvivikId disciplineId, SelvivikId sequenceId)
        {
            IDaLearningContent daFactory = DaLearningContentFactory.CreateFactory();

            CurrentGuidedModePosition currentPosition = daFactory.GetCurrentGuidedModePosition(userId, disciplineId);

			if (currentPosition.SequenceId == sequenceId)
            {
                return currentPosition.CellId;
            }

            Collection<Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Cell> cells = null;

            // Both a failure from data access and an empty or null cell list are wrapped into one
            // InvalidSelvivikIdException, and the inner exception is kept.
            try
            {
                cells = daFactory.GetCollectionOfCells(sequenceId);
                if (cells == null || cells.Count <= 0)
                {
                    // This throw is caught by the catch below and wrapped again, so callers see
                    // the outer message with this one as the inner exception.
                    throw new InvalidSelvivikIdException(sequenceId, "No cells in this sequence.");
                }
            }
            catch (Exception e)
            {
                throw new InvalidSelvivikIdException(sequenceId, "Bad sequence Id to get the suggested starting cell. The given sequence might not be in the current level (if it exists).", e);
            }

            // Reached only when the list has at least one cell, so index 0 exists.
            return cells[0].Id;
        }
        
        /// <summary>
        /// Joins the level's retail sequence information with the user's tracking, keyed by
        /// sequence id. Percent done is items done over the sequence's item count. Percent correct
        /// is items correct over items done. With 10 items, 4 done and 3 correct, done comes from 4
        /// of 10 and correct from 3 of 4. Sequences the user hasn't started get zero percents and
        /// their full rounded duration.
        /// </summary>
        public Collection<Sequence> GetSequencesForLevel(SelvivikId levelId)
        {
			if(SelvivikId.IsNullOrEmpty(DisciplineId))
            {
                throw new InvalidDisciplineIdException(DisciplineId, "Please, pass the disciplineId to the BoGuidedModePresenter before calling this method.");
            }

            // Gathers one line per sequence with no items. If it is non-empty after the loop, the
            // method throws.
            string errorMessage = String.Empty;

            IDaLearningContent daFactory = DaLearningContentFactory.CreateFactory();
            Collection<Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views.RetailSequenceInformationView> sequencesInformation = daFactory.GetRetailSequencesForLevel(DisciplineId, levelId);

            Selvivik.TellMeMore.DataAccess.Tracking.Sequence.IDaSequence daSequencefactory = DaSequenceFactory.CreateFactory();
			Dictionary<SelvivikId, SequenceTrackingView> trackingForWorkingSequences = daSequencefactory.GetSequenceTrackingViews(UserId, DisciplineId, levelId);


            Collection<Sequence> sequences = new Collection<Sequence>();
			
		    for (int i = 0; i < sequencesInformation.Count; i++)
            {
                Sequence sequence = new Sequence();

				int numberOfItems = sequencesInformation[i].NumberOfItems;

				// Skipping here also keeps a zero item count from being passed as the total for
				// percent done and remaining time.
				if (numberOfItems == 0)
				{
					errorMessage += "Sequence " + sequencesInformation[i].Id + " has no items.\n";
					continue;
				}

				sequence.Id = sequencesInformation[i].Id;
				sequence.LearningPathId = sequencesInformation[i].LearningPathId;
				sequence.Title = sequencesInformation[i].Title;
				sequence.Image = sequencesInformation[i].Image;
				sequence.Tags = sequencesInformation[i].Tags;
				sequence.AudioExport = sequencesInformation[i].AudioExport;
				sequence.PdaExport = sequencesInformation[i].PdaExport;

				// Sequences with no tracking entry haven't been worked yet and take the zero
				// branch below.
				if (trackingForWorkingSequences.ContainsKey(sequencesInformation[i].Id))
                {
					SequenceTrackingView sequenceTracking = trackingForWorkingSequences[sequencesInformation[i].Id];
					sequence.PercentDone = BoTrackingPercent.GetTrackingPercent(sequenceTracking.ItemsDone, numberOfItems, InterfaceLanguages[0]);
					sequence.PercentCorrect = BoTrackingPercent.GetTrackingPercent(sequenceTracking.ItemsCorrect, sequenceTracking.ItemsDone, InterfaceLanguages[0]);
					// Remaining time is derived from the item count, the items done and the
					// sequence's duration.
					sequence.EstimatedRemainingDuration = BoTimeSpanRules.GetRemainingTime(numberOfItems, sequenceTracking.ItemsDone, sequencesInformation[i].Duration, InterfaceLanguages);
				}
                else
                {
                    sequence.PercentDone = BoTrackingPercent.GetTrackingZeroPercent(InterfaceLanguages[0]);
                    sequence.PercentCorrect = BoTrackingPercent.GetTrackingZeroPercent(InterfaceLanguages[0]);
                    sequence.EstimatedRemainingDuration = BoTimeSpanRules.GetRoundedTime(sequencesInformation[i].Duration, InterfaceLanguages);
                }

				sequences.Add(sequence);
            }

			// Checked only after the loop, so the message lists every empty sequence. The list
			// already built is then dropped.
			if (!string.IsNullOrEmpty(errorMessage))
            {
				throw new BusinessException(errorMessage + "Check in database.");
            }

            return sequences;
        }

        /// <summary>
        /// Rejects an empty learning path id before any data access. The title and every overview
        /// line are shown in one language common to all of them. EuropeanLevel is turned into text
        /// with the enum's ToString.
        /// </summary>
        public SequenceInformation GetSequenceInformation(SelvivikId learningPathId, SelvivikId sequenceId)
        {
            if (learningPathId == SelvivikId.Empty)
            {
                throw new SelvivikException("LearningPathId should not be empty !");
            }

            IDaLearningContent daFactory = DaLearningContentFactory.CreateFactory();
            Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views.SequenceInformationView sequenceInformation = daFactory.GetSequenceInformation(sequenceId, _interfaceLanguages);

            SequenceInformation newSequenceInformation = new SequenceInformation();
            Collection<LocalizedTextDictionary> titleAndTitleContext = new Collection<LocalizedTextDictionary>();
            titleAndTitleContext.Add(sequenceInformation.Title);
            foreach (LocalizedTextDictionary title in sequenceInformation.OverviewContext)
            {
                titleAndTitleContext.Add(title);
            }
            string interfaceLanguage = LocalizedTextDictionary.FindBestCommonLanguage(titleAndTitleContext, _interfaceLanguages);

            newSequenceInformation.EuropeanLevel = sequenceInformation.EuropeanLevel.ToString();
            newSequenceInformation.Title = sequenceInformation.Title[interfaceLanguage];
			newSequenceInformation.OverviewContext = new Collection<string>();
            for (int i = 0; i < sequenceInformation.OverviewContext.Count; i++)
            {
                newSequenceInformation.OverviewContext.Add(sequenceInformation.OverviewContext[i][interfaceLanguage]);
            }

            return newSequenceInformation;
        }

        /// <summary>
        /// Item counts are summed over each cell's activities. Done and correct are summed from the
        /// sub-activity tracking of that cell and activity. With activities of 5 and 3 items, the
        /// total is 8; with 4 done and 2 correct, percent done is 4 of 8 and percent correct is 2
        /// of 4.
        /// </summary>
        public Collection<Cell> GetSequenceCells(SelvivikId learningPathId, SelvivikId sequenceId)
        {
            IDaLearningContent daFactory = DaLearningContentFactory.CreateFactory();
            Collection<Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Cell> cellViews = daFactory.GetCollectionOfCells(sequenceId, _interfaceLanguages);

            IDaActivity daActivityFactory = DaActivityFactory.CreateFactory();
            TrackingSubActivities tracking = daActivityFactory.GetTrackingSubActivitiesOfSequence(UserId, learningPathId, sequenceId);

            Collection<Cell> returnCollection = new Collection<Cell>();
            for (int i = 0; i < cellViews.Count; i++)
            {
                Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Cell cell = cellViews[i];

				// Create
				Cell business = new Cell();

				// Id
				business.Id = cell.Id;
                
				// Type
                business.ActivityType = GetCellTitle(cell);
 
				// IsSupport
                business.IsSupport = cell.IsSupport;
                
                // Number of activities
                business.NumberOfActivities = cell.Activities.Count;

                // Get %Done, %Correct
                int cellTotal = 0;
				int cellDone = 0;
				int cellCorrect = 0;

                // cellTotal, cellDone and cellCorrect are declared inside the cell loop, so they
                // restart at zero for each cell.
                for (int j = 0; j < cell.Activities.Count; j++)
                {
                    cellTotal += cell.Activities[j].NumberOfItems;

					SelvivikId cellId = cell.Id;
					SelvivikId activityId = cell.Activities[j].ActivityId;

					// Activities without tracking still add their items to cellTotal but nothing
					// to done or correct.
					if (tracking.HasTrackingForActivityOfCell(cellId, activityId))
                    {
                        Collection<TrackingSubActivity> subActivities = tracking.GetTrackingForCellAndActivity(cellId, activityId);

                        foreach (TrackingSubActivity subActivity in subActivities)
                        {
							cellCorrect += subActivity.ItemsCorrect;
							cellDone += subActivity.ItemsDone;
                        }
                    }
                }
				
				// Percent correct uses items done, not the total, as its base.
				business.PercentDone = BoTrackingPercent.GetTrackingPercent(cellDone, cellTotal, InterfaceLanguages[0]);
				business.PercentCorrect = BoTrackingPercent.GetTrackingPercent(cellCorrect, cellDone, InterfaceLanguages[0]);

				returnCollection.Add(business);
			}

            return returnCollection;
        }

		/// <summary>
		/// Takes user and discipline as arguments rather than the stored fields. The level data is
		/// converted by BoLevel with the same language list.
		/// </summary>
		public Collection<Level> GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId)
		{
			IDaGuidedSynthesis daSynthesisFactory = Selvivik.TellMeMore.DataAccess.Synthesis.DaGuidedSynthesisFactory.CreateFactory();
            Collection<LevelData> levelsData = daSynthesisFactory.GetWorkedLevels(userId, disciplineId, _interfaceLanguages);

			return BoLevel.GetLevelsFromLevelData(levelsData, _interfaceLanguages);
		}

        /// <summary>
        /// Needs the stored discipline. The raw rows are filtered and localized by
        /// UpdateSynthesisOfSequence.
        /// </summary>
        public Collection<SynthesisOfSequence> GetSyntheticViewOfWorkOnSequencesForLevel(SelvivikId levelId)
        {
			if(SelvivikId.IsNullOrEmpty(DisciplineId))
            {
                throw new InvalidDisciplineIdException(DisciplineId, "Please, pass the disciplineId to the BoGuidedModePresenter before calling this method.");
            }

            IDaGuidedSynthesis daSynthesisFactory = Selvivik.TellMeMore.DataAccess.Synthesis.DaGuidedSynthesisFactory.CreateFactory();
            Collection<DetailedSynthesisOfSequence> sequences = daSynthesisFactory.GetSynthesisOfSequencesForLevel(UserId, DisciplineId, levelId, InterfaceLanguages);

			return UpdateSynthesisOfSequence(sequences);
        }
             
        /// <summary>
        /// Page numbers start at 1. The total row count sets the page count, and a page beyond it
        /// is rejected. The page is fetched with 20 rows and then filtered by
        /// UpdateSynthesisOfSequence, so a page can hold fewer than 20 entries.
        /// </summary>
        public Collection<SynthesisOfSequence> GetPaginatedSyntheticViewOfWorkOnSequences(int pageNumber)
        {
            if(SelvivikId.IsNullOrEmpty(DisciplineId))
            {
                throw new InvalidDisciplineIdException(DisciplineId, "Please, pass the disciplineId to the BoGuidedModePresenter before calling this method.");
            }

            if (pageNumber == 0)
            {
                throw new InvalidArgumentsException("Page numbers start from 1. 0 is not allowed.");
            }

            IDaGuidedSynthesis daSynthesisFactory = Selvivik.TellMeMore.DataAccess.Synthesis.DaGuidedSynthesisFactory.CreateFactory();

            int synthesisSize = daSynthesisFactory.GetSynthesisOfSequenceSize(UserId, DisciplineId);
            // Ceiling division: 40 rows give 2 pages and 41 give 3. With 0 rows the count is 0, so
            // any page number above 0 throws.
            int pageMaxNumber = synthesisSize / SequencesPerPageInSynthesis + (synthesisSize % SequencesPerPageInSynthesis == 0 ? 0 : 1);

            if (pageNumber > pageMaxNumber)
            {
                throw new InvalidArgumentsException("Only " + pageMaxNumber + " page" + (pageMaxNumber > 1 ? "s" : "") + " are available.");
            }

            Collection<DetailedSynthesisOfSequence> sequences = daSynthesisFactory.GetPaginatedSynthesisOfSequences(UserId, DisciplineId, SequencesPerPageInSynthesis, pageNumber, InterfaceLanguages);

			return UpdateSynthesisOfSequence(sequences);            
        }

        /// <summary>
        /// Uses the disciplineId argument, so it also works with the two-argument constructor. A
        /// level summary always reports one page.
        /// </summary>
        public SynthesisOfAllSequences GetSynthesisOfAllSequencesForLevel(SelvivikId disciplineId, SelvivikId levelId)
        {
            IDaGuidedSynthesis daSynthesisFactory = DaGuidedSynthesisFactory.CreateFactory();
            DetailedSynthesisOfAllSequences detailedSynthesis = daSynthesisFactory.GetSynthesisOfAllSequencesForLevel(UserId, disciplineId, levelId);

            SynthesisOfAllSequences synthesis = new SynthesisOfAllSequences();
            synthesis.PageCount = 1;
            synthesis.ElapsedTime = BoTimeSpanRules.GetTimeSpanViewForSynthesis(detailedSynthesis.ElapsedTime, InterfaceLanguages);
			synthesis.PercentDone = BoTrackingPercent.GetTrackingPercent(detailedSynthesis.Items.Done, detailedSynthesis.Items.Total, InterfaceLanguages[0]);
			synthesis.PercentCorrect = BoTrackingPercent.GetTrackingPercent(detailedSynthesis.Items.Correct, detailedSynthesis.Items.Done, InterfaceLanguages[0]);

            return synthesis;
        }

        public SynthesisOfAllSequences GetSynthesisOfAllSequences(SelvivikId disciplineId)
        {
			IDaGuidedSynthesis daSynthesisFactory = DaGuidedSynthesisFactory.CreateFactory();
			DetailedSynthesisOfAllSequences detailedSynthesis = daSynthesisFactory.GetSynthesisOfAllSequencesAndLevels(UserId, disciplineId);

			SynthesisOfAllSequences synthesis = new SynthesisOfAllSequences();
			// Same ceiling rule as the pagination method: 20 sequences give 1 page, 21 give 2.
			synthesis.PageCount = detailedSynthesis.SequencesCount / SequencesPerPageInSynthesis + (detailedSynthesis.SequencesCount % SequencesPerPageInSynthesis == 0 ? 0 : 1);
			synthesis.ElapsedTime = BoTimeSpanRules.GetTimeSpanViewForSynthesis(detailedSynthesis.ElapsedTime, InterfaceLanguages);
			synthesis.PercentDone = BoTrackingPercent.GetTrackingPercent(detailedSynthesis.Items.Done, detailedSynthesis.Items.Total, InterfaceLanguages[0]);
			synthesis.PercentCorrect = BoTrackingPercent.GetTrackingPercent(detailedSynthesis.Items.Correct, detailedSynthesis.Items.Done, InterfaceLanguages[0]);

			return synthesis;
        }

		/// <summary>
		/// Tracking counts come from the tracking sequence factory. Title, item count and duration
		/// come from the guided-mode sequence factory, in the discipline's language. The two are
		/// combined by MergeTrackingAndView.
		/// </summary>
		public LearningItemSynthesis GetWorkSynthesisOnSequence(SelvivikId disciplineId, SelvivikId sequenceId)
		{
			Selvivik.TellMeMore.DataAccess.Tracking.Sequence.IDaSequence daTrackingFactory = DaSequenceFactory.CreateFactory();
			LearningItemTracking tracking = daTrackingFactory.GetTrackingOnSequence(UserId, disciplineId, sequenceId);

			Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode.IDaSequence daViewFactory = DaGuidedSequenceFactory.CreateFactory();
			Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views.LearningItemView view = daViewFactory.GetSequenceLearningItem(sequenceId, BoDiscipline.GetLanguageForDiscipline(disciplineId));

			return MergeTrackingAndView(tracking, view);
		}

		/// <summary>
		/// Same merge as for a sequence, but for a level. The view is fetched in the language
		/// passed by the caller rather than the stored language list.
		/// </summary>
		public LearningItemSynthesis GetWorkSynthesisOnLevel(SelvivikId disciplineId, SelvivikId levelId, string interfaceLanguage)
		{
			Selvivik.TellMeMore.DataAccess.Tracking.Sequence.IDaSequence daTrackingFactory = DaSequenceFactory.CreateFactory();
			LearningItemTracking tracking = daTrackingFactory.GetTrackingOnLevel(UserId, disciplineId, levelId);

			Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode.IDaSequence daViewFactory = DaGuidedSequenceFactory.CreateFactory();
			Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views.LearningItemView view = daViewFactory.GetLevelLearningItem(UserId, disciplineId, levelId, interfaceLanguage);

			return MergeTrackingAndView(tracking, view);
		}

		/// <summary>
		/// Resolves the level from the user's stored guided-mode position, then delegates to the
		/// level synthesis.
		/// </summary>
		public LearningItemSynthesis GetWorkSynthesisOnCurrentLevel(SelvivikId disciplineId, string interfaceLanguage)
		{
			IDaLearningContent daLearningContentFactory = DaLearningContentFactory.CreateFactory();
			CurrentGuidedModePosition currentPosition = daLearningContentFactory.GetCurrentGuidedModePosition(UserId, disciplineId);

			return GetWorkSynthesisOnLevel(disciplineId, currentPosition.LevelId, interfaceLanguage);
		}

		/// <summary>
		/// Percent done is items done over the view's item count; percent correct is items correct
		/// over items done. Elapsed time comes from tracked time, and remaining time from the item
		/// counts and the view's duration.
		/// </summary>
		private LearningItemSynthesis MergeTrackingAndView(LearningItemTracking tracking, Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views.LearningItemView view)
		{
			LearningItemSynthesis synthesis = new LearningItemSynthesis();
			synthesis.Title = view.Title;
			synthesis.Done = BoTrackingPercent.GetTrackingPercent(tracking.ItemsDone, view.NumberOfItems, InterfaceLanguages[0]);
			synthesis.Correct = BoTrackingPercent.GetTrackingPercent(tracking.ItemsCorrect, tracking.ItemsDone, InterfaceLanguages[0]);
			synthesis.ElapsedTime = BoTimeSpanRules.GetTimeSpanViewForSynthesis(tracking.TimeSpent, InterfaceLanguages);
			synthesis.RemainingTime = BoTimeSpanRules.GetRemainingTime(view.NumberOfItems, tracking.ItemsDone, view.Duration, InterfaceLanguages);
			return synthesis;
		}

		/// <summary>
		/// Keeps only sequences with elapsed time or items done. titles, webSequences and
		/// originalsIndexes grow in step, so entry i of each refers to the same kept sequence.
		/// Titles are set in a second pass, once one best language is known for all kept titles.
		/// For input [untouched, worked, worked], originalsIndexes is [1, 2], and webSequences[0]
		/// gets the title of sequences[1].
		/// </summary>
		private Collection<SynthesisOfSequence> UpdateSynthesisOfSequence(Collection<DetailedSynthesisOfSequence> sequences)
		{
			Collection<SynthesisOfSequence> webSequences = new Collection<SynthesisOfSequence>();
			Collection<LocalizedTextDictionary> titles = new Collection<LocalizedTextDictionary>();
			Collection<int> originalsIndexes = new Collection<int>();
			for (int i = 0; i < sequences.Count; i++)
			{
				DetailedSynthesisOfSequence sequence = sequences[i];
				if (sequence.ElapsedTime != 0 || sequence.Items.Done != 0)
				{
					SynthesisOfSequence webSequence = new SynthesisOfSequence();
					titles.Add(sequence.Title);
					webSequence.Thumbnail = sequence.Thumbnail;
					// The stored number is wrapped with the TimeSpan tick-count constructor before
					// formatting.
					webSequence.ElapsedTime = BoTimeSpanRules.GetTimeSpanViewForSynthesis(new TimeSpan(sequence.ElapsedTime), InterfaceLanguages);
					webSequence.PercentDone = BoTrackingPercent.GetTrackingPercent(sequence.Items.Done, sequence.Items.Total, InterfaceLanguages[0]);
					webSequence.PercentCorrect = BoTrackingPercent.GetTrackingPercent(sequence.Items.Correct, sequence.Items.Done, InterfaceLanguages[0]);
					webSequences.Add(webSequence);

					originalsIndexes.Add(i);
				}
			}

			// Only the kept titles take part, so untouched sequences don't affect the chosen
			// language.
			string bestInterfaceLanguage = LocalizedTextDictionary.FindBestCommonLanguage(titles, InterfaceLanguages);

			for (int i = 0; i < originalsIndexes.Count; i++)
			{
				DetailedSynthesisOfSequence sequence = sequences[originalsIndexes[i]];
				webSequences[i].Title = sequence.Title.GetStringForLanguage(bestInterfaceLanguage);
			}
			return webSequences;
		}

		/// <summary>
		/// Both None and any value outside the listed cases give "None".
		/// </summary>
		public static string GetEuropeanLevelString(EuropeanLevel europeanLevel)
        {
            switch (europeanLevel)
            {
                case EuropeanLevel.None: return "None";
                case EuropeanLevel.A1: return "A1";
                case EuropeanLevel.A2: return "A2";
                case EuropeanLevel.B1: return "B1";
                case EuropeanLevel.B2: return "B2";
                case EuropeanLevel.C1: return "C1";
                case EuropeanLevel.C2: return "C2";
                default: return "None";
            }
        }

		/// <summary>
		/// Prefers the cell's own title in the first available language of the list. If that is
		/// empty, uses the resource string named by ResourceStringId, and failing that, the generic
		/// name of the cell's activity type, both localized with the same list.
		/// </summary>
		private string GetCellTitle(Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Cell cell)
		{
			if (!String.IsNullOrEmpty(cell.Title.GetStringForLanguages(_interfaceLanguages)))
            {
				return cell.Title.GetStringForLanguages(_interfaceLanguages);

			}
            else if (!String.IsNullOrEmpty(cell.ResourceStringId))
            {
				return Strings.Instance.GetString(cell.ResourceStringId, _interfaceLanguages);
            }
            else
            {
				return Strings.Instance.GetString(ActivityTypeNames.GetActivityTypeName(cell.ActivityType), _interfaceLanguages);
            }
        }
    }
}

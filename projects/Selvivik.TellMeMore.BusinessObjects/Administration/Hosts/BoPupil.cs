/*
 * Manages one pupil record: one constructor creates a pupil in the database, another reads one by
 * id, and a third wraps pupil data already loaded. Creation stores the pupil under a client and a
 * user account, then attaches it to that client's default administrative group. Deletion runs in a
 * set order: it detaches the pupil's administrative group, deletes its learning projects, deletes
 * the pupil row, then asks the user account to remove itself if empty. Test results are stored and
 * read through the user account looked up for the pupil, and data-layer exceptions are translated
 * into business exceptions.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// Business Object for a Pupil
    /// </summary>
    public sealed class BoPupil : BoCrud<Pupil>
    {
        #region Members

        /// <summary>
        /// User account for the pupil; the creating constructor sets it so Create can pass it to
        /// the data layer, and each test-result method overwrites it with the account looked up
        /// from the pupil id.
        /// </summary>
        private SelvivikId _userAccountId = SelvivikId.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// BoPupil constructor to create a new Pupil
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="clientId">Client Id</param>
        /// <param name="educationLevel">Education level. May be null or empty</param>
        /// <param name="pupilCreationMode">Pupil Creation mode</param>
        /// <param name="pupilLocation">Pupil location in reco (if reco is activated)</param>
        /// <param name="recoMode">Activation state of reco</param>
        public BoPupil(SelvivikId userId, SelvivikId clientId, string educationLevel, PupilCreationMode pupilCreationMode, PupilLocation pupilLocation, RecoMode recoMode)
        {
            // New pupils start with an empty id and active set to true; the real id is read back
            // from Data after the insert in Create.
            Data = new Pupil(SelvivikId.Empty, true, educationLevel, pupilCreationMode, pupilLocation, recoMode);
            // The client id is kept as the parent so Create can insert the pupil under it and find
            // that client's default administrative group.
            ParentEntityDataId = clientId;
            _userAccountId = userId;
            // Creation happens during construction, so a failure in Create surfaces as an
            // exception from this constructor and no object is returned.
            Create();
        }

        /// <summary>
        /// BoPupil constructor to read an existing pupil
        /// </summary>
        /// <param name="pupilId">Pupil Id</param>
        public BoPupil(SelvivikId pupilId)
            : base(pupilId)
        { }

        /// <summary>
        /// BoPupil constructor to attach a pupilData to the business object. 
        /// </summary>
        /// <param name="pupilDataToAttach"></param>
        public BoPupil(Pupil pupilDataToAttach)
            : base(pupilDataToAttach)
        { }

        #endregion

        #region Public methods

        /// <summary>
        /// Updates an existing pupil
        /// </summary>
        public void Update(bool? active, string educationLevel, PupilLocation? pupilLocation,RecoMode? recoMode)
        {
            // Only null means "unchanged", so an empty educationLevel string does overwrite the
            // stored value; for example Update(null, "", null, null) clears the education level
            // and keeps everything else.
            if (active != null)
            {
                Data.Active = (bool)active;
            }
            if (educationLevel != null)
            {
                Data.EducationLevel = educationLevel;
            }
            if (pupilLocation != null)
            {
                Data.PupilLocation = (PupilLocation)pupilLocation;
            }
            if (recoMode != null)
            {
                Data.RecoMode = (RecoMode)recoMode;
            }
            // All changed fields are persisted together through the overridden Update, in one
            // Change call.
            Update();
        }

        public void AddTestResult(SelvivikId disciplineId, float score, float maxScore, TestType testType)
        {
            try
            {
                // The account id is looked up from the pupil on every call rather than read from
                // the field, which only the creating constructor fills.
                _userAccountId = DaUserAccountFactory.CreateFactory().GetUserIdFromActor(Id, ActorType.Pupil);
                var newTest = new TestResult
                {
                    Score = score,
                    MaxScore = maxScore,
                    TestType = testType
                };

                DataAccess.SystemCore.DaTestFactory.CreateFactory().Add(newTest, _userAccountId, disciplineId);
            }
            catch (BusinessException)
            {
                // Business exceptions pass through unchanged; anything else, data-access errors
                // included, is wrapped in a generic BusinessException.
                throw;
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        public TestResult GetLastTestResult(SelvivikId disciplineId, TestType testType)
        {
            try
            {
                _userAccountId = DaUserAccountFactory.CreateFactory().GetUserIdFromActor(Id, ActorType.Pupil);
                var tests = DataAccess.SystemCore.DaTestFactory.CreateFactory().GetTestsForUser(_userAccountId, disciplineId, testType);

                // A pupil with no test of this type in the discipline gives null, not an
                // exception.
                if (tests == null || tests.Count == 0)
                {
                    return null;
                }

                // Takes the first entry in the order the data layer returns; it is the most recent
                // only if GetTestsForUser lists newest first.
                return tests[0];
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        public TestsSynthesis GetLevelTestsResults(SelvivikId disciplineId, string translationLanguage)
        {
            // There is no try block here, unlike the other test methods, so data-layer exceptions
            // reach the caller unwrapped.
            _userAccountId = DaUserAccountFactory.CreateFactory().GetUserIdFromActor(Id, ActorType.Pupil);
            var synthesis = new TestsSynthesis();
            Collection<TestResult> tests = DataAccess.SystemCore.DaTestFactory.CreateFactory().GetTestsForUser(_userAccountId, disciplineId);
            for (int i = 0; i < tests.Count; i++)
            {
                switch (tests[i].TestType)
                {
                    case TestType.ProficiencyTest:
                        // Only the first proficiency test met in list order becomes
                        // LatestProficiencyTest; every proficiency test is still added to
                        // ProficiencyTests.
                        if (synthesis.LatestProficiencyTest == null)
                        {
                            synthesis.LatestProficiencyTest = tests[i];
                        }
                        synthesis.ProficiencyTests.Add(tests[i]);
                        break;

                    // Level and progression tests are pooled into one list; tests of any other
                    // type are ignored.
                    case TestType.LevelTest:
                    case TestType.ProgressionTest:
                        synthesis.LevelTests.Add(tests[i]);
                        break;
                }
            }
            // A comparison needs at least two pooled tests. The first entry is passed as the
            // latest score and the last entry as the first score, so entries scoring 3.6 then 3.0
            // give a difference of 0.6.
            if (synthesis.LevelTests.Count >= 2)
            {
                synthesis.WordsOfEncouragement = GetWordsOfEncouragement(synthesis.LevelTests[0].Score, synthesis.LevelTests[synthesis.LevelTests.Count - 1].Score, translationLanguage);
            }

            return synthesis;
        }

        /// <summary>
        /// Picks one of three translated messages from latest minus first score: zero or a drop
        /// gives DO_BETTER, a rise up to and including 0.5 gives GOOD, and more than 0.5 gives
        /// WONDERFUL. For example 3.0 to 3.4 is 0.4, so GOOD, while 3.0 to 2.8 gives DO_BETTER.
        /// </summary>
        private static string GetWordsOfEncouragement(float scoreOfLatestTest, float scoreOfFirstTest, string translationLanguage)
        {
            double scoreDifferenceForComparison = scoreOfLatestTest - scoreOfFirstTest;
            if (scoreDifferenceForComparison <= 0)
            {
                return Strings.Instance.GetString("STR_TESTS_RESULTS_COMPARISON_DO_BETTER", translationLanguage);
            }
            if (scoreDifferenceForComparison > 0 && scoreDifferenceForComparison <= 0.5)
            {
                return Strings.Instance.GetString("STR_TESTS_RESULTS_COMPARISON_GOOD", translationLanguage);
            }
            return Strings.Instance.GetString("STR_TESTS_RESULTS_COMPARISON_WONDERFUL", translationLanguage);
        }

        #endregion

        #region Overridden methods from BoCrud

        /// <summary>
        /// Create the pupil in database
        /// </summary>
        protected override void Create()
        {
            try
            {
                // create pupil
                (DaPupilFactory.CreateFactory()).Add(Data, _userAccountId, ParentEntityDataId);
                // Id is taken from Data after Add, so the group attachment and later calls address
                // the new pupil row.
                Id = Data.Id;

                // bond pupil to administrative group
                BoClient boClient = new BoClient(ParentEntityDataId);
                // The pupil is bonded to the default administrative group of its client, loaded
                // through BoClient; BoPupilBackwardLinks.RemoveAll later detaches the pupil's
                // group link on deletion.
                BoAdministrativeGroupPupils boAdministrativeGroupPupils = new BoAdministrativeGroupPupils(boClient.Data.DefaultAdministrativeGroupId);
                boAdministrativeGroupPupils.AttachItem(Data);

            }
            catch (DataAccessRecordNotFoundException exc)
            {
                // A missing record at any step of the try block is reported as an invalid client
                // id.
                throw new InvalidClientIdException(ParentEntityDataId, null, exc);
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch (Exception exc)
            {
                // No BusinessException pass-through exists here, so one raised by BoClient or the
                // group object is wrapped in a new BusinessException.
                throw new BusinessException(null, exc);
            }
        }


        /// <summary>
        /// Read existing pupil
        /// </summary>
        protected override void Read()
        {
            // A missing pupil becomes InvalidPupilIdException carrying the requested id; other
            // data errors become DataSourceAccessException.
            try
            {
                Data = DaPupilFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                throw new InvalidPupilIdException(Id, null, exc);
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        /// <summary>
        /// Updates an existing pupil
        /// </summary>
        protected override void Update()
        {
            // Uses the same exception mapping as Read, so updating a pupil that no longer exists
            // gives InvalidPupilIdException.
            try
            {
                DaPupilFactory.CreateFactory().Change(Data);
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                throw new InvalidPupilIdException(Id, null, exc);
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        /// <summary>
        /// Delete an existing pupil 
        /// </summary>
        public override void Delete()
        {
            // Dependents are removed first, then the pupil, then the account; Delete does not call
            // CanBeDeleted itself.
            try
            {
                // Remove backward links
                var boBackward = new BoPupilBackwardLinks(Data);
                // Detaching the group needs the pupil data, so this object must still hold Data
                // when Delete is called.
                boBackward.RemoveAll();

                // The pupil's learning projects are deleted before the pupil row.
                new BoPupilLearningProject(Id).DeleteListItems();

                // delete user account
                SelvivikId userAccountId = DaUserAccountFactory.CreateFactory().GetUserIdFromActor(Id, ActorType.Pupil);

                // delete pupil
                DaPupilFactory.CreateFactory().Delete(Id);

                // The account id was looked up before the pupil row was deleted, because the
                // lookup goes through the pupil; only afterwards is the account asked to remove
                // itself if empty.
                var userAccount = new BoUserAccountActor(userAccountId);
                userAccount.RemoveIfEmpty();

                // Clearing Id and Data marks the object as deleted; a failure earlier leaves both
                // set, so the exceptions below report the pupil's id.
                Id = SelvivikId.Empty;
                Data = null;
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                throw new InvalidPupilIdException(Id, null, exc);
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch (BusinessException)
            {
                // Business exceptions from the link and learning-project objects pass through
                // unchanged.
                throw;
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        /// <summary>
        /// Checks if pupil can be deleted due to other users rights
        /// </summary>
        /// <returns>If pupil can be deleted</returns>
        public override bool CanBeDeleted()
        {
            // Important ! / Depends on :
            // BoPupilLearningProject::CanListItemBeRemovedFromList()
            if (!new BoPupilLearningProject(Id).AllListItemsCanBeDeleted())
            {
                return false;
            }
            // Both conditions must hold, so an inactive pupil cannot be deleted even when its
            // learning projects allow it.
            if (!Data.Active)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region TellMeMore options verification

        /// <summary>
        /// Collects every violation before throwing, so one BusinessException lists all bad
        /// options; valid options return with no effect.
        /// </summary>
        public static void CheckTellMeMoreOptions(PupilTellMeMoreOptions options)
        {
            string errorMessages = string.Empty;

            // With the chronometer off the duration must be zero or less; with it on it must lie
            // in 1 to 5 inclusive. A duration of 6 with the chronometer on, or 2 with it off, each
            // adds a message.
            if (!options.UseChronometer)
            {
                if (options.ChronometerDuration > 0)
                {
                    errorMessages += "Bad duration while chronometer is disabled.\r\n";
                }
            }
            else if (options.ChronometerDuration > 5 || options.ChronometerDuration < 1)
            {
                errorMessages += "Bad duration for chronometer. Must be between " + 1 + " and " + 5 + ", received " + options.ChronometerDuration + ".\r\n";
            }

            // Compares by the enum's underlying values, so any threshold ordered from Easy to
            // VeryHard inclusive is accepted.
            if (options.SpeechRecognitionThreshold < RecoThreshold.Easy || options.SpeechRecognitionThreshold > RecoThreshold.VeryHard)
            {
                errorMessages += "Bad speech recognition threshold.\r\n";
            }

            // Only 0 and 1 are accepted.
            if (options.WrittenExpressionTolerance != 0 && options.WrittenExpressionTolerance != 1)
            {
                errorMessages += "Bad writtenExpressionTolerance.";
            }

            if (!string.IsNullOrEmpty(errorMessages))
            {
                // Return it to the interface
                throw new BusinessException("Errors in options:\r\n" + errorMessages);
            }
        }

        #endregion
    }
}

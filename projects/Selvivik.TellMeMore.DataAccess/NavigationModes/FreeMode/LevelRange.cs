/*
 * Holds a range of learning levels, turning two level ids into their numeric order within a level
 * list. Each public constructor sets the level list id first, either from the default list lookup
 * or from the caller's string. DefineLevels then reads both orders and rejects a minimum that
 * sorts above the maximum. Any failure comes out as a DataAccessException, so a LevelRange is only
 * created with checked level numbers.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
    using Selvivik.Types;
    using System;

    public class LevelRange
    {
        #region Private members for property implementation

        /// <summary>
        /// These level ids are kept only as lookup keys. The public properties expose the numeric
        /// orders below instead.
        /// </summary>
        private SelvivikId _minimumLevel;
        private SelvivikId _maximumLevel;
        private int _minimumLevelNumber;
        private int _maximumLevelNumber;
        private SelvivikId _levelListId;

        #endregion

        #region Public properties

        /// <summary>
        /// Returns the level's position within LevelListId, not its id.
        /// </summary>
        public int MinimumLevel
        {
            get { return _minimumLevelNumber; }
        }

        public int MaximumLevel
        {
            get { return _maximumLevelNumber; }
        }

        public SelvivikId LevelListId
        {
            get { return _levelListId; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor will use the default Level List
        /// </summary>
        public LevelRange(SelvivikId singleLevel)
        {
            _minimumLevel = singleLevel;
            _maximumLevel = singleLevel;
            // The default list must be set before DefineLevels, because DefineLevels looks up the
            // levels inside _levelListId.
            DefineDefaultSystemList();
            DefineLevels();
        }

        /// <summary>
        /// This constructor will use the default Level List
        /// </summary>
        public LevelRange(SelvivikId minimumLevel, SelvivikId maximumLevel)
        {
            _minimumLevel = minimumLevel;
            _maximumLevel = maximumLevel;
            DefineDefaultSystemList();
            DefineLevels();
        }

        /// <summary>
        /// This constructor allow the use of the user selected list
        /// </summary>
        public LevelRange(string levelListId, SelvivikId singleLevel)
        {
            _minimumLevel = singleLevel;
            _maximumLevel = singleLevel;
            // A caller-supplied list skips the default-list lookup, and the string is wrapped
            // directly as the list id.
            _levelListId = new SelvivikId(levelListId);
            DefineLevels();
        }

        /// <summary>
        /// This constructor allow the use of the user selected list
        /// </summary>
        public LevelRange(string levelListId, SelvivikId minimumLevel, SelvivikId maximumLevel)
        {
            _minimumLevel = minimumLevel;
            _maximumLevel = maximumLevel;
            _levelListId = new SelvivikId(levelListId);
            DefineLevels();
        }

        /// <summary>
        /// This constructor is private and runs neither lookup, so code outside the class cannot
        /// create a LevelRange with unset levels.
        /// </summary>
        private LevelRange()
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Define the numeric values of the minimum and maximum levels.
        /// </summary>
        private void DefineLevels()
        {
            IDaLearningContent daLearningContent = null;

            try
            {
                daLearningContent = DaLearningContentFactory.CreateFactory();

                // The minimum level's order is always read, and it also serves as the maximum when
                // both ends are the same level.
                int minimumLevelNumber = daLearningContent.GetLevelOrder(_levelListId, _minimumLevel);

                int maximumLevelNumber = minimumLevelNumber;
                // The second lookup happens only when the two ids compare unequal with !=. For
                // example, orders 3 and 5 give MinimumLevel 3 and MaximumLevel 5, while orders 5
                // and 3 throw.
                if (_minimumLevel != _maximumLevel)
                {
                    maximumLevelNumber = daLearningContent.GetLevelOrder(_levelListId, _maximumLevel);

                    if (minimumLevelNumber > maximumLevelNumber)
                    {
                        throw new DataAccessException("Base Level " + _minimumLevel.ToString() + " in list " + _levelListId.ToString() + " is above Level " + _maximumLevel.ToString());
                    }
                }

                // The fields are assigned only after validation, so a rejected range never stores
                // a reversed pair.
                _minimumLevelNumber = minimumLevelNumber;
                _maximumLevelNumber = maximumLevelNumber;
            }
            catch (DataAccessRecordNotFoundException)
            {
                // Known data-access exceptions, including the reversed-range error above, pass
                // through unchanged.
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure from the factory or the lookup is wrapped, so constructors
                // only throw DataAccessException types.
                throw new DataAccessException("Error while defining the levels", ex);
            }

        }

        /// <summary>
        /// Assign the Default List to the _levelListId member where the List is NOT provided.
        /// </summary>
        private void DefineDefaultSystemList()
        {
            IDaLearningContent daLearningContent = null;

            try
            {
                // Each call creates its own learning-content accessor, and DefineLevels likewise
                // creates a separate one.
                daLearningContent = DaLearningContentFactory.CreateFactory();

                // The returned default id is wrapped in a new SelvivikId and replaces whatever
                // list id was set before.
                _levelListId = new SelvivikId(daLearningContent.GetDefaultLevelListId());
            }
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataAccessException("Error while defining the Default List in LevelRange", ex);
            }
        }
        #endregion
    }
}

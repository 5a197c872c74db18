using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using static Selvivik.TellMeMore.Paths;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    /// <summary>
    /// BO model for sequences of a TellMeMore guided course.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix",
        Justification = "We need to name the sequence \"Sequence\".")]
    public class BoSequence : IEnumerable<Cell>
    {
        /// <summary>
        /// Cells, the position map, sequence information and the activity count are all loaded
        /// lazily on first use and then cached for the life of the instance.
        /// </summary>
        private SelvivikId _sequenceId;
        private Collection<string> _localizationLanguages;
        private Collection<Cell> _cells;
        private Dictionary<SelvivikId, int> _dictionaryOfCellPositions;
        private SequenceInformationView _sequenceInformation;
        /// <summary>
        /// -1 marks the count as not yet computed, because 0 is a valid total.
        /// </summary>
        private int _activityCount = -1;

        /// <summary>
        /// Gets the identifier of this sequence (a cell can only know its Id)
        /// </summary>
        public SelvivikId SequenceId
        {
            get
            {
                return _sequenceId;
            }
        }

        private Collection<Cell> Cells
        {
            get
            {
                // Cells are fetched once. Every accessor goes through this property, so the first
                // read triggers the data-access call.
                if (_cells == null)
                {
                    LoadCells();
                }
                return _cells;
            }
        }

        /// <summary>
        /// Gets the number of cells in that sequence.
        /// </summary>
        public int CellCount
        {
            get
            {
                return Cells.Count;
            }
        }

        /// <summary>
        /// Gets the total number of activities in all cells of that sequence
        /// </summary>
        public int ActivityCount
        {
            get
            {
                // Cached after the first computation. Example: cells with 2, 0 and 3 activities
                // give 5.
                if (_activityCount < 0)
                {
                    _activityCount = 0;
                    foreach (Cell cell in Cells)
                    {
                        _activityCount += cell.Activities.Count;
                    }
                }
                return _activityCount;
            }
        }

        /// <summary>
        /// Allow to access a cell by its index.
        /// </summary>
        /// <param name="cellIndex">The index of the cell.</param>
        /// <returns>The cell situated at the index given in parameter.</returns>
        public Cell this[int cellIndex]
        {
            get
            {
                // An index outside 0..CellCount-1 throws ArgumentOutOfRangeException.
                return Cells[cellIndex];
            }
        }

        /// <summary>
        /// Allow to access a cell by its SelvivikId (a cell does not know it's index position).
        /// </summary>
        /// <param name="cellId">The SelvivikId of the cell.</param>
        /// <returns>The cell with the given SelvivikId.</returns>
        [SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers",
            Justification = "SelvivikId is like a string.")]
        public Cell this[SelvivikId cellId]
        {
            get
            {
                // The id-to-position map is built on first lookup. An unknown id throws
                // KeyNotFoundException.
                if (_dictionaryOfCellPositions == null)
                {
                    BuildDictionaryOfCellPositions();
                }
                return Cells[_dictionaryOfCellPositions[cellId]];
            }
        }

        /// <summary>
        /// Allow to find out the index of a cell, by its SelvivikId.
        /// </summary>
        /// <param name="cellId">The SelvivikId of the cell.</param>
        /// <returns>The index of the cell with the given SelvivikId.</returns>
        public int CellIndex(SelvivikId cellId)
        {
            if (_dictionaryOfCellPositions == null)
            {
                BuildDictionaryOfCellPositions();
            }
            return _dictionaryOfCellPositions[cellId];
        }

        /// <summary>
        /// Returns the Index of an activity, by the Idof the cell it's in, and its own Id
        /// </summary>
        /// <param name="cellId">The cell's Id</param>
        /// <param name="activityId">The activitie's Id</param>
        /// <returns>Index of the activity, against the flattened Activity list of the sequence</returns>
        public int ActivityIndex(SelvivikId cellId, SelvivikId activityId)
        {
            // The running index counts activities across all earlier cells. With cells of 2 and 3
            // activities, the second activity of the second cell gets index 3.
            int activityIndex = 0;

            // Loop over the cells
            for (int cellIndex = 0; cellIndex < CellCount; cellIndex++)
            {
                Cell cell = this[cellIndex];
                int numberOfActivity = cell.Activities.Count;

                // Doest this cell have the right id ?
                if (cell.Id.Equals(cellId))
                {
                    // Loop over the activities of this cell
                    for (int i = 0; i < numberOfActivity; i++)
                    {
                        // Does this activity have the right id ?
                        if (cell.Activities[i].ActivityId.Equals(activityId))
                        {
                            return activityIndex;
                        }
                        activityIndex++;
                    }
                    // Egh ! The activity was not here !
                    throw new SelvivikException("Activity not found...");
                }
                // Skips all activities of a non-matching cell so the index stays flattened over
                // the whole sequence.
                activityIndex += numberOfActivity;
            }
            // Reached when no cell has the id, including when the sequence has no cells.
            throw new SelvivikException("Cell not found...");
        }

        /// <summary>
        /// Gets the sequence's associated informations.
        /// </summary>
        public SequenceInformationView SequenceInformation
        {
            get
            {
                if (_sequenceInformation == null)
                {
                    // Fetched once and cached. A null result is fetched again on every read.
                    _sequenceInformation = DaLearningContentFactory.CreateFactory().GetSequenceInformation(
                        _sequenceId, _localizationLanguages);
                }
                return _sequenceInformation;
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="BoSequence"/> class.
        /// </summary>
        /// <param name="sequenceId"></param>
        public BoSequence(SelvivikId sequenceId)
        {
            this._sequenceId = sequenceId;
            _localizationLanguages = new Collection<string>();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="BoSequence"/> class,
        /// with localizable data loaded for each language of the given Collection of localization languages.
        /// </summary>
        /// <param name="sequenceId"></param>
        /// <param name="localizationLanguages"></param>
        public BoSequence(SelvivikId sequenceId, Collection<string> localizationLanguages)
        {
            _sequenceId = sequenceId;
            // A null language list is treated as empty, which makes LoadCells use the overload
            // without languages.
            _localizationLanguages = (localizationLanguages == null) ?
                                         new Collection<string>() :
                                         localizationLanguages;
        }

        /// <summary>
        /// Get the Cells from a BoSequence from the Data Access.
        /// </summary>
        private void LoadCells()
        {
            // With no languages the call without localization is used. Otherwise localizable data
            // is loaded for each given language.
            if (_localizationLanguages.Count == 0)
            {
                _cells = DaLearningContentFactory.CreateFactory().GetCollectionOfCells(_sequenceId);
            }
            else
            {
                _cells = DaLearningContentFactory.CreateFactory().GetCollectionOfCells(_sequenceId,
                    _localizationLanguages);
            }
        }

        /// <summary>
        /// Sets the _dictionaryOfCellPositions with the good value.
        /// </summary>
        private void BuildDictionaryOfCellPositions()
        {
            // Cell ids must be unique, because Add throws ArgumentException on a duplicate id.
            _dictionaryOfCellPositions = new Dictionary<SelvivikId, int>();
            for (int i = 0; i < Cells.Count; i++)
            {
                _dictionaryOfCellPositions.Add(Cells[i].Id, i);
            }
        }

        ///<summary>
        ///Returns an enumerator that iterates through the Cells collection
        ///</summary>
        ///<returns>
        ///A System.Collections.Generic.IEnumerator of Cells as an enumerator to iterate through the Cells collection.
        ///</returns>
        public IEnumerator<Cell> GetEnumerator()
        {
            // Enumerating loads the cells if they have not been loaded yet.
            return Cells.GetEnumerator();
        }

        ///<summary>
        ///Returns an enumerator that iterates through the Cells collection
        ///</summary>
        ///<returns>
        ///An IEnumerator as an enumerator to iterate through the Cells collection.
        ///</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Cells.GetEnumerator();
        }
    }
}

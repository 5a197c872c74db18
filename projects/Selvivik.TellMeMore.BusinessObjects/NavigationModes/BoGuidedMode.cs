/*
 * Supplies guided-mode behaviours and item counts from the cell named by the navigation context.
 * The private Cell property loads that cell once in the interface languages with their fallbacks
 * and caches it. It reloads only when the context's CellId no longer matches the cached cell's Id,
 * so one instance keeps up if the context moves to another cell. A static helper resolves the
 * learning path of a sequence within a level.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    public class BoGuidedMode : BoMode
    {
        private readonly NavigationContextGuided _navigationContext;
        private Cell _contextCell;

        private Cell Cell
        {
            get
            {
                // Example: the cached cell has Id A and the context now says B, so the cell is
                // reloaded; while the context still says A, the cached object is reused without a
                // query.
                if (_contextCell == null || _contextCell.Id != _navigationContext.CellId)
                {
                    // The cell is read with the languages of the interface (with their fallbacks).
                    _contextCell = DaCellFactory.CreateFactory().LoadById(_navigationContext.CellId,
                        Selvivik.TellMeMore.Internationalization.FallbackLanguages.Instance.GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(
                            System.Globalization.CultureInfo.CurrentUICulture.Name));
                }

                return _contextCell;
            }
        }

        public BoGuidedMode (NavigationContextGuided navigationContext)
        {
            _navigationContext = navigationContext;
        }

        /// <summary>
        /// The options argument is not read; the behaviours are the ones stored on the cell.
        /// </summary>
        public override BusinessActivityBehaviorDictionary BusinessActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return Cell.BusinessActivityBehavior;
        }

        public override PresentationActivityBehaviorDictionary PresentationActivityBehaviors(PupilTellMeMoreOptions tellMeMoreOptions)
        {
            return Cell.PresentationActivityBehavior;
        }

        public override int ComputeNumberOfItems ()
        {
            // A new BoCell wraps the cell on each call, and its indexer picks the entry for the
            // context's activity to read the count.
            BoCell boCell = new BoCell (Cell);
            return boCell[NavigationContext.ActivityId].NumberOfItems;
        }

        public override NavigationContext NavigationContext
        {
            get { return _navigationContext; }
        }


        #region STATIC

        public static SelvivikId GetLearningPathIdForSequenceInLevel (SelvivikId sequenceId, SelvivikId levelId)
        {
            return DaLearningContentFactory.CreateFactory().GetLearningPathIdForSequenceInLevel (sequenceId, levelId);
        }

        #endregion
    }
}

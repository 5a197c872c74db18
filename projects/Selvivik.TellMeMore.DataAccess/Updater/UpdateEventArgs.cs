/*
 * Carries one progress notification from the updater: an event kind, an action kind and an integer
 * whose meaning depends on the kind, all fixed at construction and read-only afterwards.
 */
using System;

namespace Selvivik.TellMeMore.DataAccess.Updater
{
    public delegate void UpdateEventHandler(object sender, UpdateEventArgs e);

    public class UpdateEventArgs:EventArgs
    {
        #region Properties

        private int _value;

        public UpdateEventType TypeOfUpdateEvent 
        {
            get { return _typeOfEvent; }
        }

        public ActionType TypeOfAction 
        {
            get { return _tyoeOfAction; }
        }

        /// <summary>
        /// Holds the item total for TotalItems, which is the script count plus one when a password
        /// change follows, or the zero-based item index for execution events; the compaction step
        /// uses the script count as its index.
        /// </summary>
        public int Value 
        {
            get { return _value; }
        }

        #endregion

        #region Private members

        private UpdateEventType _typeOfEvent = UpdateEventType.Undefined;
        private ActionType _tyoeOfAction = ActionType.Undefined;

        #endregion

        public UpdateEventArgs(UpdateEventType type, int value, ActionType actionType) 
        {
            _typeOfEvent = type;
            _value = value;
            _tyoeOfAction = actionType;
        }

        public UpdateEventArgs(UpdateEventType type, ActionType actionType)
        {
            _typeOfEvent = type;
            _value = 0;
            _tyoeOfAction = actionType;
        }
    }
}

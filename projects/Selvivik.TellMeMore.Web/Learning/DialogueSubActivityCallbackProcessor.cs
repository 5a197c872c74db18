namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.ObjectModel;
    
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// Base class for the ISubActivityCallbackProcessor of the dialogues
    /// </summary>
    [Serializable]
    public abstract class DialogueSubActivityCallbackProcessor : SubActivityCallbackProcessor
    {
        #region Constants

        /// <summary>
        /// Name of the answer list box Db state 
        /// </summary>
        public const string AnswerListStateName = "AnswerListState";

        #endregion

        #region Fields

        /// <summary>
        /// Each of these fields is filled from the callback arguments by ProcessEventArguments.
        /// They hold only the most recent callback's values.
        /// </summary>
        private int _subActivityDataIndex;
        private int _answerIndex;
        private int _answerScore;
        private bool _scriptShowed;

        /// <summary>
        /// Items of the answer list box
        /// </summary>
        private Collection<AnswerListItem> _answerListBoxItems;

        #endregion

        #region Methods

        /// <summary>
        /// Get the data from the Db
        /// </summary>
        private void InitializeProcessor()
        {
            // With no saved state the list comes back null, and any later SetGoodAnswerInfo call
            // would then dereference null.
            this._answerListBoxItems = this.GetStateData<Collection<AnswerListItem>>(AnswerListStateName, null);
        }

        /// <summary>
        /// Process the eventArguments's user answer values.
        /// </summary>
        /// <param name="eventArguments">event arguments</param>
        /// <returns>The user answer's values</returns>
        protected virtual string[] ProcessEventArguments(string[] eventArguments)
        {
            // The result stays null when no values follow the header fields. Callers must accept a
            // null array.
            string[] userAnswerValues = null;

            int currentIndex = 0;
            // The first two arguments are required positionally. A shorter array throws, and
            // unparsable text becomes -1, which GetUserAnswer reads as "no answer".
            if (!int.TryParse(eventArguments[0], out this._subActivityDataIndex))
            {
                this._subActivityDataIndex = -1;
            }

            currentIndex++;
            if (!int.TryParse(eventArguments[1], out this._answerIndex))
            {
                this._answerIndex = -1;
            }

            currentIndex++;
            // Score and script flag are optional trailing fields, and each is counted only when
            // present. For example, a length of 3 gives a header of 3 and no user values, while a
            // length of 6 gives a header of 4 and 2 user values.
            if (eventArguments.Length > 2)
            {
                if (!int.TryParse(eventArguments[2], out this._answerScore))
                {
                    this._answerScore = -1;
                }

                currentIndex++;
            }

            if (eventArguments.Length > 3)
            {
                // Only "true" or "false" (case-insensitive) parse. Anything else leaves the script
                // treated as hidden.
                if (!bool.TryParse(eventArguments[3], out this._scriptShowed))
                {
                    this._scriptShowed = false;
                }

                currentIndex++;
            }

            // The fields after the header are copied out as the user answer values, so a derived
            // class can parse its own extra positional fields from them.
            if (eventArguments.Length > currentIndex)
            {
                userAnswerValues = new string[eventArguments.Length - currentIndex];
                for (int i = currentIndex, j = 0; i < eventArguments.Length; i++, j++)
                {
                    userAnswerValues[j] = eventArguments[i];
                }
            }

            return userAnswerValues;
        }

        /// <summary>
        /// Gets the mistake corresponding to the answer.
        /// </summary>
        /// <param name="userAnswer">User answer.</param>
        /// <param name="subActivityDataIndex">Index of the current sub-activity.</param>
        /// <returns>The mistake object.</returns>
        protected virtual Mistake GetMistake(UserAnswer userAnswer, int subActivityDataIndex)
        {
            return null;
        }

        /// <summary>
        /// Gets the solution for the task.
        /// </summary>
        /// <param name="userAnswer">User answer.</param>
        /// <param name="subActivityDataIndex">Index of the current sub-activity.</param>
        /// <returns>The solution object.</returns>
        protected virtual CorrectAnswer GetSolution(UserAnswer userAnswer, int subActivityDataIndex)
        {
            return null;
        }

        /// <summary>
        /// Converts the mistake to a string suitable to the client-side.
        /// </summary>
        /// <param name="mistake">The mistake.</param>
        /// <returns>String suitable to the client-side.</returns>
        protected virtual string DisplayMistake(Mistake mistake)
        {
            return null;
        }

        /// <summary>
        /// Sets the good answer.
        /// </summary>
        /// <param name="json">JSON.</param>
        /// <param name="answerIndex">Index of the answer.</param>
        protected virtual void SetGoodAnswerInfo(JsonInstanceDictionary json, int answerIndex)
        {
            // answerIndex must be a valid position in the answer list restored from state; -1 or
            // an out-of-range value throws.
            Collection<AnswerListItem> answerItems = this._answerListBoxItems;
            AnswerListItem item = answerItems[answerIndex];
            json.AddProperty("nextIndex", item.NextQuestionIndex);
            json.AddProperty("index", answerIndex);
            // The replacer text is sent only while the script is shown. Otherwise the plain
            // computer answer is sent.
            json.AddProperty("text", this._scriptShowed ? item.ComputerAnswerTextReplacer : item.ComputerAnswerText);
            json.AddProperty("audio", item.ComputerAnswerAudio);
            json.AddProperty("itemCss", "computerAnswerItemInitail");
            json.AddProperty("textCss", "computerAnswerText");
        }

        #endregion

        #region ISubActivityCallbackProcessor Members

        /// <summary>
        /// Processes a user's answer when he/she validates a task manually.
        /// </summary>
        /// <param name="environment">The sub-activity's environment object.</param>
        /// <param name="eventArguments">Arguments.</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // State must be loaded before the arguments are processed, so that AnswerListBoxItems
            // is available to overrides.
            this.InitializeProcessor();

            this.ProcessEventArguments(eventArguments);

            // The base writes a null result, and derived classes append their JSON after it.
            Response.Result = null;
        }

        /// <summary>
        /// Get the right answer for a class of ISubActivityCallbackProcessor.Process() method of SubActivityProcessorFactory.
        /// </summary>
        /// <param name="environment">SubActivityEnvironmentArgument.</param>
        /// <param name="eventArguments">Array of event arguments.</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            this.InitializeProcessor();

            this.ProcessEventArguments(eventArguments);

            Response.Result = null;
        }

        /// <see cref="SubActivityCallbackProcessor.Heartbeat"/>
        public override void Heartbeat()
        {
        }
        
        #endregion
        
        #region Properties

        /// <summary>
        /// Gets selected sub-activity index.
        /// </summary>
        protected int SubActivityDataIndex
        {
            get { return this._subActivityDataIndex; }
        }

        /// <summary>
        /// Gets answer's index in answer list
        /// </summary>
        protected int AnswerIndex
        {
            get { return this._answerIndex; }
        }

        /// <summary>
        /// Gets answer score
        /// </summary>
        protected int AnswerScore
        {
            get { return this._answerScore; }
        }

        /// <summary>
        /// Gets whether the script is currently shown
        /// </summary>
        protected bool ScriptShowed
        {
            get { return this._scriptShowed; }
        }

        /// <summary>
        /// Gets the answer(s) as list box item
        /// </summary>
        protected Collection<AnswerListItem> AnswerListBoxItems
        {
            get { return this._answerListBoxItems; }
        }

        #endregion
    }
}

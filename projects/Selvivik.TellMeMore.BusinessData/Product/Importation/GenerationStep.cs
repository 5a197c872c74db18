namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;

    /// <summary>
    /// Generation Step
    /// </summary>
    public class GenerationStep
    {
        #region private Fields
        DateTime _dateTime;
        bool _begin;
        bool _end;
        string _text;        
        #endregion

        #region public Proroperties
        /// <summary>
        /// Date and time of the step
        /// </summary>
        public DateTime StepDateTime
        {
            get { return this._dateTime; }            
        }
    
        /// <summary>
        /// begin of the step
        /// </summary>
        public bool BeginStep
        {
            get { return this._begin; }
        }

        /// <summary>
        /// End of the step
        /// </summary>
        public bool EndStep
        {
            get { return this._end; }
        }
       
        /// <summary>
        /// text of the step
        /// </summary>
        public string Text
        {
            get { return this._text; }
        }
        #endregion
       
        #region constructors
        /// <summary>
        /// Constructor, by default the step is not a start nor a end step.
        /// </summary>
        /// <param name="text"></param>
        public GenerationStep(string text)
        {
            // The time is taken in UTC when the step is built, not when it is logged or printed.
            _dateTime = DateTime.UtcNow;
            _begin = false;
            _end = false;
            _text = text;
        }

        /// <summary>
        /// constructor, with an ending step indicator.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="endingStep"></param>
        public GenerationStep(string text, bool endingStep)
        {
            _dateTime = DateTime.UtcNow;

            // A step built with this constructor is always either a begin or an end step, never a
            // plain step.
            if (endingStep)
            {
                _begin = false;
                _end = true;
            }
            else
            {
                // Passing false marks a begin step, so endingStep=false does not mean a plain
                // step.
                _begin = true;
                _end = false;
            }
            _text = text;
        }
        #endregion
    }
}

/*
 * Keeps generation steps in the order they are added and renders them through ToString as a text
 * log, one line per step. StepNumber is a plain counter stored beside the list; nothing in this
 * collection reads or updates it.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Collections.ObjectModel;
    using System.Text;

    /// <summary>
    /// Collection of generation steps
    /// </summary>
    public class GenerationStepCollection : Collection<GenerationStep>
    {
        #region Private Fields
        int _stepNumber;        
        #endregion

        #region Public properties

        /// <summary>
        /// step Number
        /// </summary>
        public int StepNumber
        {
            get { return this._stepNumber; }
            set { this._stepNumber = value; }
        }
        #endregion
        
        #region Constructors

        /// <summary>
        /// Converts the steps to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (this.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                string textType = "Step";
                for (int i = 0; i < this.Count; i++)
                {
                    // A step counts as Begin only when BeginStep is set and EndStep is not, and as
                    // End only in the reverse case. Any other mix is labelled Step, including both
                    // flags false as the one-argument GenerationStep constructor leaves them.
                    if (this[i].BeginStep && !this[i].EndStep)
                    {
                        //if begin step then textType = "Begin"
                        textType = "Begin";
    
                    }
                    else if (!this[i].BeginStep && this[i].EndStep)
                    {
                        //if end step then textType = "End"
                        textType = "End";
                    }
                    else
                    {
                        textType = "Step";
                    }
                    sb.Append("[");
                    // Date and time use the current culture's short formats on the stored UTC
                    // value, with no conversion to local time. A line reads as [date time] [Begin]
                    // text followed by a newline.
                    sb.Append(this[i].StepDateTime.ToShortDateString());
                    sb.Append(" ");
                    sb.Append(this[i].StepDateTime.ToShortTimeString());
                    sb.Append("] [");                    
                    sb.Append(textType);
                    sb.Append("] ");
                    sb.Append(this[i].Text);
                    sb.Append(Environment.NewLine);
                }
                return sb.ToString(); 
            }
            else
            {
                // An empty collection returns this fixed text instead of an empty string.
                return "No Step";
            }
        }
        #endregion
    }
}

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Collection of the answers given by a student.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AnswerCategoryGroup))]
    [XmlInclude(typeof(AnswerFreeDialogue))]
    [XmlInclude(typeof(AnswerIndexes))]
    [XmlInclude(typeof(AnswerIndex))]
    [XmlInclude(typeof(AnswerOralProduction))]
    [XmlInclude(typeof(AnswerRecoScore))]
    [XmlInclude(typeof(AnswerReordering))]
    [XmlInclude(typeof(AnswerWrittenProduction))]
    public class AnswerCollection : Collection<Answer>
    {
        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerCollection class.
        /// </summary>
        public AnswerCollection()
            : base()
        {
        }
    }
}

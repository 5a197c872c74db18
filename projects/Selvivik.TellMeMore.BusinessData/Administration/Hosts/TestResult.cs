using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Defines the TestResult class object.
    /// </summary>
    [DataContract]
    public class TestResult
    {
        /// <summary>
        /// A plain value holder. Nothing checks that Score stays within 0..MaxScore, or that the
        /// two are on the same scale.
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// Score and MaxScore are floats, so a ratio such as Score / MaxScore is only meaningful
        /// when MaxScore is not zero.
        /// </summary>
        private float _maxScore;
        private float _score;
        /// <summary>
        /// TestType tells apart the results that TestsSynthesis files under level tests and those
        /// it files under proficiency tests.
        /// </summary>
        private TestType _testType;

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        [DataMember]
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }

        /// <summary>
        /// Gets or sets the max score.
        /// </summary>
        /// <value>The max score.</value>
        [DataMember]
        public float MaxScore
        {
            get
            {
                return _maxScore;
            }
            set
            {
                _maxScore = value;
            }
        }

        /// <summary>
        /// Gets or sets the score.
        /// </summary>
        /// <value>The score.</value>
        [DataMember]
        public float Score
        {
            get
            {
                return _score;
            }
            set
            {
                _score = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the test.
        /// </summary>
        /// <value>The type of the test.</value>
        [DataMember]
        public TestType TestType
        {
            get
            {
                return _testType;
            }
            set
            {
                _testType = value;
            }
        }
    }
}

using System.ServiceModel;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    /// <summary>
    /// Groups a learner's test results by kind. The class carries no DataContract attribute, so it
    /// is serialized under the serializer's default rules for plain types.
    /// </summary>
    public class TestsSynthesis
    {
        #region Members
        private Collection<TestResult> _levelTests;
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned. Callers must handle a
        /// synthesis that has no proficiency test yet.
        /// </summary>
        private TestResult _latestProficiencyTest;
        private Collection<TestResult> _proficiencyTests;
        /// <summary>
        /// Null by default. Nothing initialises it.
        /// </summary>
        private string _wordsOfEncouragement;
        #endregion

        #region Properties
        /// <summary>
        /// Access the test results relative to the level.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<TestResult> LevelTests
        {
            get { return _levelTests; }
            set { _levelTests = value; }
        }

        /// <summary>
        /// Gets or sets the latest proficiency test.
        /// </summary>
        public TestResult LatestProficiencyTest
        {
            get { return _latestProficiencyTest; }
            set { _latestProficiencyTest = value; }
        }

        /// <summary>
        /// Access the test results relative to the proficiency.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<TestResult> ProficiencyTests
        {
            get { return _proficiencyTests; }
            set { _proficiencyTests = value; }
        }

        /// <summary>
        /// Gets or sets the words of encouragement.
        /// </summary>
        /// <value>The words of encouragement.</value>
        public string WordsOfEncouragement
        {
            get { return _wordsOfEncouragement; }
            set { _wordsOfEncouragement = value; }
        }
        #endregion


        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TestsSynthesis"/> class.
        /// </summary>
        public TestsSynthesis()
        {
            // Both collections start empty rather than null, so callers can add to them straight
            // away. A setter can still replace either one with null.
            _levelTests = new Collection<TestResult>();
            _proficiencyTests = new Collection<TestResult>();

        }
        #endregion
  
   }
}

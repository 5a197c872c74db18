/*
 * Defines the records that describe what a learner got wrong in an activity; all of them derive
 * from Mistake and are tagged with a MistakeType. Each constructor runs after its base constructor
 * and overwrites TypeOfMistake, so the value set by the most derived type is the one kept. Each
 * constructor also starts its collections empty rather than null. The KnownType list on Mistake
 * lets the serializer carry the listed subtypes where a Mistake is declared.
 * MistakeSentencePositions is not a Mistake; it is the per-category entry that
 * MistakeSentencePlacement holds.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;

namespace Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes
{
    /// <summary>
    /// Listing a subtype here lets a member declared as Mistake carry that subtype. For example, a
    /// WordOrderCorrection is read back as itself, with its Sentences, rather than being rejected
    /// as an unexpected type.
    /// </summary>
    [DataContract]
    [KnownType(typeof(MistakeOrder))]
    [KnownType(typeof(MistakeChoice))]
    [KnownType(typeof(MistakeChoices))]
    [KnownType(typeof(WordOrderCorrection))]
    [KnownType(typeof(MistakeHighlightedText))]
    [KnownType(typeof(MistakeWrittenProduction))]
    [KnownType(typeof(MistakeText))]
    public class Mistake
    {
        private MistakeType _typeOfMistake;

        [DataMember]
        public MistakeType TypeOfMistake
        {
            get { return _typeOfMistake; }
            set { _typeOfMistake = value; }
        }

        /// <summary>
        /// None is the starting value, and every subclass constructor replaces it. The data
        /// contract serializer does not run constructors when reading, so a deserialized object's
        /// TypeOfMistake is whatever the data held, or None (0) if that member was absent.
        /// </summary>
        public Mistake()
        {
            _typeOfMistake = MistakeType.None;
        }
    }

    /// <summary>
    /// Members without an explicit value are numbered by position, from None = 0 up to WrongAnswer
    /// = 33; for example, WrongOrder = 6 and BadOrder = 14. Inserting or moving one of them shifts
    /// every later number. The aliases below share their target's value, so Correct ==
    /// MistakeType.None is true and the two cannot be told apart.
    /// </summary>
    public enum MistakeType
    {
        None,
        NoAnswer,
        WrongChoice,
        WrongChoices,
        LowScore,
        WrittenProduction,
        WrongOrder,
        WrongSentencePlacement,
        HighlightedText,
        Text,
        WrittenProductionSentence,
        MysteryPhrase,
        IncompleteAnswer,
        AllOrder,
        BadOrder,
        CorrectAnswer,
        DifferentButCorrect,
        DifferentButNoError,
        Error,
        Good,
        Incorrect,
        ItemLeftUnplaced,
        Mistake,
        NoError,
        NoGradableAnswerYet,
        Nothing,
        Null,
        Order,
        RecognitionError,
        SolutionCorrect,
        TooLate,
        TooShortAnswer,
        WordAndFunctionsWithWrongCategory,
        WrongAnswer,
        // Names the activities and their pages give to the first members: no mistake (a new Mistake; OK, GoodAnswer;
        // Perfect in the association and crossword objects; a video question all answered right is read as TotalSolution),
        // a wrong choice (a MistakeChoice) and a wrong order with the positions (a MistakeOrder, as the patchwork reads it).
        NoMistake = None, Correct = None, Valid = None, Perfect = None, TotalSolution = None, NoMistakeMade = None, OK = None,
        GoodAnswer = None, OrderWithPositions = WrongOrder,
        /// <summary>
        /// Choice, Index and MistakeChoice all equal WrongChoice (2), so a switch over MistakeType
        /// can use only one of these four names as a case label; a second one is a duplicate case
        /// and does not compile.
        /// </summary>
        Choice = WrongChoice, Index = WrongChoice, MistakeChoice = WrongChoice,
        // The word order with recognition's wrong order (BoActivityWordOrderWithReco), which its processor reads as BadOrder.
        Incomprehensible = BadOrder
    }

    /// <summary>
    /// Records a multiple-choice result by splitting choice indexes into good and wrong ones. Both
    /// lists start empty, and TypeOfMistake becomes WrongChoices (3).
    /// </summary>
    [DataContract]
    public class MistakeChoices : Mistake
    {
        private Collection<int> _goodIndexes;
        private Collection<int> _wrongIndexes;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> GoodIndexes
        {
            get { return _goodIndexes; }
            set { _goodIndexes = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> WrongIndexes
        {
            get { return _wrongIndexes; }
            set { _wrongIndexes = value; }
        }

        public MistakeChoices()
        {
            TypeOfMistake = MistakeType.WrongChoices;
            _goodIndexes = new Collection<int>();
            _wrongIndexes = new Collection<int>();
        }
    }

    /// <summary>
    /// Text starts as String.Empty rather than null, and TypeOfMistake is set to Text (9).
    /// Subclasses keep that empty start and then set their own type after this constructor has run.
    /// </summary>
    [DataContract]
    public class MistakeText : Mistake
    {
        private string _Text;

        [DataMember]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public MistakeText()
        {
            Text = String.Empty;
            TypeOfMistake = MistakeType.Text;
        }
    }

    /// <summary>
    /// Adds a list of highlightings alongside the inherited Text. Construction runs Mistake (None),
    /// then MistakeText (Text, with an empty string), then this constructor, which ends with
    /// HighlightedText (8).
    /// </summary>
    [DataContract]
    public class MistakeHighlightedText : MistakeText
    {
        private Collection<Highlighting> _highlighting;

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Highlighting> Highlighting
        {
            get { return _highlighting; }
            set { _highlighting = value; }
        }

        public MistakeHighlightedText()
        {
            Highlighting = new Collection<Highlighting>();
            TypeOfMistake = MistakeType.HighlightedText;
        }
    }

    /// <summary>
    /// Step is an int that starts at 0. The type ends as MysteryPhrase (11), overwriting the Text
    /// value that MistakeText set.
    /// </summary>
    [DataContract]
    public class MistakeMysteryPhrase : MistakeText
    {
        private int _step;

        [DataMember]
        public int Step 
        { 
            get { return _step; }
            set { _step = value; }
        }

        public MistakeMysteryPhrase()
        {
            TypeOfMistake = MistakeType.MysteryPhrase;
        }
    }

    /// <summary>
    /// Collects one MistakeSentencePositions entry per category, each keyed by its CategoryIndex.
    /// The list starts empty, and the type is WrongSentencePlacement (7).
    /// </summary>
    [DataContract]
    public class MistakeSentencePlacement : Mistake
    {
        private Collection<MistakeSentencePositions> _categoryBoxMistakes;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<MistakeSentencePositions> CategoryBoxMistakes
        {
            get { return _categoryBoxMistakes; }
            set { _categoryBoxMistakes = value; }
        }

        public MistakeSentencePlacement()
        {
            TypeOfMistake = MistakeType.WrongSentencePlacement;
            _categoryBoxMistakes = new Collection<MistakeSentencePositions>();
        }
    }

    /// <summary>
    /// For the category at CategoryIndex, splits sentence ids into wrong and correct ones. Both
    /// lists start empty, and CategoryIndex starts at 0.
    /// </summary>
    public class MistakeSentencePositions
    {
        private int _categoryIndex;
        private Collection<SelvivikId>  _areWrongSentences ;
        private Collection<SelvivikId>  _areCorrectSentences;

        [DataMember]
        public int CategoryIndex
        {
            get { return _categoryIndex; }
            set { _categoryIndex = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<SelvivikId>  AreWrongSentences
        {
            get { return _areWrongSentences; }
            set { _areWrongSentences = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<SelvivikId>  AreCorrectSentences
        {
            get { return _areCorrectSentences; }
            set { _areCorrectSentences = value; }
        }

        public MistakeSentencePositions()
        {
            _areWrongSentences = new Collection<SelvivikId>();
            _areCorrectSentences = new Collection<SelvivikId>();
        }
    }

    /// <summary>
    /// Adds two int lists, MistakesPositions and MistakesLengths, to the inherited Text. Both start
    /// empty, and the type becomes WrittenProduction (5).
    /// </summary>
    [DataContract]
    public class MistakeWrittenProduction : MistakeText
    {
        private Collection<int>  _mistakesPositions;
        private Collection<int>  _mistakesLengths;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int>  MistakesPositions
        {
            get { return _mistakesPositions; }
            set { _mistakesPositions = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int>  MistakesLengths
        {
            get { return _mistakesLengths; }
            set { _mistakesLengths = value; }
        }

        public MistakeWrittenProduction()
        {
            TypeOfMistake = MistakeType.WrittenProduction;
            _mistakesPositions = new Collection<int>();
            _mistakesLengths = new Collection<int>();
        }
    }

    /// <summary>
    /// Holds a single WrongIndex that is 0 until set, so a new object looks the same as one whose
    /// wrong choice is index 0. The type is WrongChoice (2).
    /// </summary>
    [DataContract]
    public class MistakeChoice : Mistake
    {
        private int  _wrongIndex;

        [DataMember]
        public int WrongIndex
        {
            get { return _wrongIndex; }
            set { _wrongIndex = value; }
        }

        public MistakeChoice()
        {
            TypeOfMistake = MistakeType.WrongChoice;
        }

    }

    /// <summary>
    /// Splits item numbers into those at the correct position and those at a bad one. Both lists
    /// start empty, and the type is WrongOrder (6).
    /// </summary>
    [DataContract]
    public class MistakeOrder : Mistake
    {
        private Collection<int> _areAtCorrectPosition;
        private Collection<int> _areAtBadPosition;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> AreAtCorrectPosition
        {
            get { return _areAtCorrectPosition; }
            set { _areAtCorrectPosition = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> AreAtBadPosition
        {
            get { return _areAtBadPosition; }
            set { _areAtBadPosition = value; }
        }

        public MistakeOrder()
        {
            TypeOfMistake = MistakeType.WrongOrder;
            _areAtCorrectPosition = new Collection<int>();
            _areAtBadPosition = new Collection<int>();
        }
    }

    /// <summary>
    /// Four constructors run in turn. Mistake sets None; MistakeText sets the Text type and an
    /// empty Text; MistakeWrittenProduction sets WrittenProduction and its two lists. This one then
    /// adds an empty ClosestAnswerSentences and ends with WrittenProductionSentence (10).
    /// SentenceIndex starts at 0.
    /// </summary>
    [DataContract]
    public class MistakeWrittenProductionSentence : MistakeWrittenProduction
    {
        private int _sentenceIndex;
        private Collection<SentenceWithEndOfLine> _closestAnswerSentences ;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<SentenceWithEndOfLine> ClosestAnswerSentences
        {
            get { return _closestAnswerSentences; }
            set { _closestAnswerSentences = value; }
        }

        [DataMember]
        public int SentenceIndex
        {
            get { return _sentenceIndex; }
            set { _sentenceIndex = value; }
        }

        public MistakeWrittenProductionSentence()
        {
            _closestAnswerSentences = new Collection<SentenceWithEndOfLine>();
            TypeOfMistake = MistakeType.WrittenProductionSentence;
        }

    }

    /// <summary>
    /// Adds a list of sentences to MistakeOrder and sets no type of its own, so TypeOfMistake stays
    /// WrongOrder (6), as set by the MistakeOrder constructor.
    /// </summary>
    [DataContract]
    public class WordOrderCorrection : MistakeOrder
    {
        private Collection<Sentence> _sentences;

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Sentence> Sentences
        {
            get { return _sentences; }
            set { _sentences = value; }
        }

        public WordOrderCorrection()
        {
            _sentences = new Collection<Sentence>();
        }
    }

        
}

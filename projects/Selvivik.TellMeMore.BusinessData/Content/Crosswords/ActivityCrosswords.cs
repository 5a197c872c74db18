using System;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.Crosswords
{
    /// <summary>
    /// <para>Stores a Crosswords activity</para>
    /// </summary>
    [DataContract]
    public class ActivityCrosswords : Activity
    {
        /// <summary>
        /// Private attribute.
        /// </summary>
        private Int32 _dimension;

        /// <summary>
        /// Activity instruction
        /// </summary>
        private Instruction _instruction;

        /// <summary>
        /// Uppercase letters that can also be used as completion for crosswords
        /// </summary>
        private string _uppercaseLetters;

        /// <summary>
        /// Lowercase letters that can also be used as completion for crosswords
        /// </summary>
        private string _lowercaseLetters;

        /// <summary>
        /// Attribute aimed at sizing the graphical representation of the crosswords.
        /// </summary>
        /// <value>Dimension attribute = number of rows/columns.</value>
        [DataMember]
        public Int32 Dimension
        {
            // Dimension is the number of rows and columns, one value for both, so the grid is
            // always square. For example, 10 gives a 10 by 10 grid. It is 0 until it is set.
            get { return _dimension; }
            set { _dimension = value; }
        }

        /// <summary>
        /// Attribute aimed at storing the instruction for the exercise.
        /// </summary>
        /// <value>Instruction attribute = an instruction.</value>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        /// <summary>
        /// Attribute aimed at storing letters that can also be used as completion for crosswords.
        /// </summary>
        /// <value>UppercaseLetters attribute</value>
        public String UppercaseLetters
        {
            // The letter strings have no DataMember attribute and are not serialized. They stay
            // null until assigned, because the constructor leaves them alone.
            get { return _uppercaseLetters; }
            set { _uppercaseLetters = value; }
        }

        /// <summary>
        /// Attribute aimed at storing letters that can also be used as completion for crosswords.
        /// </summary>
        /// <value>LowercaseLetters attribute</value>
        public String LowercaseLetters
        {
            get { return _lowercaseLetters; }
            set { _lowercaseLetters = value; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ActivityCrosswords()
        {
            // Only the instruction is initialised; Dimension stays 0 and both letter sets stay
            // null on a new instance.
            _instruction = new Instruction();
        }
    }
}

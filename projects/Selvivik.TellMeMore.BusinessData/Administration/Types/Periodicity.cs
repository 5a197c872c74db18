namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Period unit
    /// </summary>
    [DataContract]
    public enum PeriodicityType
    {
        /// <summary>
        /// Undefined is value 0 and is the default of an unset field. The Periodicity constructor
        /// uses EveryDays instead.
        /// </summary>
        [EnumMember]
        Undefined,
        [EnumMember]
        EveryDays,
        [EnumMember]
        EveryWeek,
        [EnumMember]
        EveryMonth
    }

    /// <summary>
    /// Periodicity of a period
    /// </summary>
    [DataContract]
    public class Periodicity
    {
        PeriodicityType _typeOfPeriodicity;
        int _value;

        /// <summary>
        /// Constructor for Periodicity
        /// </summary>
        public Periodicity()
        {
            // A new periodicity means every day, once: unit EveryDays with Value 1.
            _typeOfPeriodicity = PeriodicityType.EveryDays;
            _value = 1;
        }

        #region Properties

        /// <summary>
        /// The type of periodicity
        /// </summary>
        [DataMember]
        public PeriodicityType TypeOfPeriodicity
        {
            get { return _typeOfPeriodicity; }
            set { _typeOfPeriodicity = value; }
        }

        /// <summary>
        /// The value of the periodicity
        /// </summary>
        [DataMember]
        public int Value
        {
            // The int type allows zero or negative values. Nothing here limits the range.
            get { return _value; }
            set { _value = value; }
        }

        #endregion
    }
}

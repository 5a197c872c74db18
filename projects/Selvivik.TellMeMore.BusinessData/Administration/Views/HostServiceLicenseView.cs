/*
 * Flat data contract carrying one solution service together with one discipline license and its
 * consumption tracking figures in a single object. Every property is a DataMember with a plain
 * get/set over its own field, so nothing is derived or checked here. The only constructor is
 * private, so code outside the class cannot create one with new and must obtain instances through
 * means such as deserialization or reflection.
 */
#region Using

using System;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Views
{
    [DataContract]
    public class HostServiceLicenseView
    {
        /// <summary>
        /// Sets nothing, so every field starts at its type's default: uint counts are 0, spans are
        /// TimeSpan.Zero, and the service type is PupilPlanning, the first ServiceType member.
        /// </summary>
        private HostServiceLicenseView()
        { }

        private ServiceType 
            _solutionServiceServiceType;
        private SelvivikId
            _solutionServiceId;
        private String 
            _solutionServiceName;
        private SelvivikId
            _disciplineLicenseDisciplineId;
        private string
            _disciplineLicenseDisciplineName;
        /// <summary>
        /// License figures come as three total/unit pairs for duration, number of use and period;
        /// only the duration unit is a TimeSpan, the other two units are uint.
        /// </summary>
        private uint 
            _disciplineLicenseDurationTotalCount;
        private TimeSpan 
            _disciplineLicenseDurationUnit;
        private SelvivikId
            _disciplineLicenseId;
        private uint 
            _disciplineLicenseNumberUseTotalCount;
        private uint 
            _disciplineLicenseNumberUseUnit;
        private uint 
            _disciplineLicensePeriodTotalCount;
        private uint 
            _disciplineLicensePeriodUnit;
        /// <summary>
        /// The tracking block has its own id and mirrors the three license figures with a TimeSpan
        /// duration and uint period and use values.
        /// </summary>
        private SelvivikId
            _disciplineLicenseConsumingTrackingId;
        private TimeSpan 
            _disciplineLicenseConsumingTrackingDuration;
        private uint 
            _disciplineLicenseConsumingTrackingPeriod;
        private uint 
            _disciplineLicenseConsumingTrackingNBUse;

        [DataMember]
        public ServiceType SolutionServiceServiceType
        {
            get { return _solutionServiceServiceType; }
            set { _solutionServiceServiceType = value; }
        }

        [DataMember]
        public SelvivikId SolutionServiceId
        {
            get { return _solutionServiceId; }
            set { _solutionServiceId = value; }
        }

        [DataMember]
        public string SolutionServiceName
        {
            get { return _solutionServiceName; }
            set { _solutionServiceName = value; }
        }

        [DataMember]
        public SelvivikId DisciplineLicenseDisciplineId
        {
            get { return _disciplineLicenseDisciplineId; }
            set { _disciplineLicenseDisciplineId = value; }
        }

        [DataMember]
        public string DisciplineLicenseDisciplineName
        {
            get { return _disciplineLicenseDisciplineName; }
            set { _disciplineLicenseDisciplineName = value; }
        }

        /// <summary>
        /// uint, so values cannot be negative; converting an int needs an explicit cast, and in an
        /// unchecked context -1 becomes 4294967295.
        /// </summary>
        [DataMember]
        public uint DisciplineLicenseDurationTotalCount
        {
            get { return _disciplineLicenseDurationTotalCount; }
            set { _disciplineLicenseDurationTotalCount = value; }
        }

        [DataMember]
        public TimeSpan DisciplineLicenseDurationUnit
        {
            get { return _disciplineLicenseDurationUnit; }
            set { _disciplineLicenseDurationUnit = value; }
        }

        [DataMember]
        public SelvivikId DisciplineLicenseId
        {
            get { return _disciplineLicenseId; }
            set { _disciplineLicenseId = value; }
        }

        [DataMember]
        public uint DisciplineLicenseNumberUseTotalCount
        {
            get { return _disciplineLicenseNumberUseTotalCount; }
            set { _disciplineLicenseNumberUseTotalCount = value; }
        }

        [DataMember]
        public uint DisciplineLicenseNumberUseUnit
        {
            get { return _disciplineLicenseNumberUseUnit; }
            set { _disciplineLicenseNumberUseUnit = value; }
        }

        [DataMember]
        public uint DisciplineLicensePeriodTotalCount
        {
            get { return _disciplineLicensePeriodTotalCount; }
            set { _disciplineLicensePeriodTotalCount = value; }
        }

        [DataMember]
        public uint DisciplineLicensePeriodUnit
        {
            get { return _disciplineLicensePeriodUnit; }
            set { _disciplineLicensePeriodUnit = value; }
        }

        [DataMember]
        public SelvivikId DisciplineLicenseConsumingTrackingId
        {
            get { return _disciplineLicenseConsumingTrackingId; }
            set { _disciplineLicenseConsumingTrackingId = value; }
        }

        [DataMember]
        public TimeSpan DisciplineLicenseConsumingTrackingDuration
        {
            get { return _disciplineLicenseConsumingTrackingDuration; }
            set { _disciplineLicenseConsumingTrackingDuration = value; }
        }

        [DataMember]
        public uint DisciplineLicenseConsumingTrackingPeriod
        {
            get { return _disciplineLicenseConsumingTrackingPeriod; }
            set { _disciplineLicenseConsumingTrackingPeriod = value; }
        }

        /// <summary>
        /// DataMember sets no Name, so the contract uses this property name rather than the field
        /// name ending in NBUse.
        /// </summary>
        [DataMember]
        public uint DisciplineLicenseConsumingTrackingNumberUse
        {
            get { return _disciplineLicenseConsumingTrackingNBUse; }
            set { _disciplineLicenseConsumingTrackingNBUse = value; }
        }
    }
}

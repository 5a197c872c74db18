/*
 * Holds the data of a training certificate for DataContract serialization: a security code, a date
 * kept as a string, worked hours, a collection of Discipline values and a collection of
 * license-number strings. There is no constructor, so both collections start null and WorkedHours
 * starts at 0; callers must assign the collections before adding to them.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Tracking
{
	[DataContract]
	public class TrainingCertificate
	{
		private string _securityCode;
		private string _date;

		private int _workedHours;
		private Collection<Discipline> _disciplines;
		private Collection<string> _licenseNumbers;

		[DataMember]
		public string SecurityCode
		{
			get { return _securityCode; }
			set { _securityCode = value; }
		}

		[DataMember]
		public string Date
		{
			get { return _date; }
			set { _date = value; }
		}

		[DataMember]
		public int WorkedHours
		{
			get { return _workedHours; }
			set { _workedHours = value; }
		}

		[DataMember]
		public Collection<Discipline> Disciplines
		{
			get { return _disciplines; }
			set { _disciplines = value; }
		}

		[DataMember]
		public Collection<string> LicenseNumbers
		{
			get { return _licenseNumbers; }
			set { _licenseNumbers = value; }
		}
	}
}

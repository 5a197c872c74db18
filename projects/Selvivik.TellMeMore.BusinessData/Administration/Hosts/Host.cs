/*
 * Data contract for a host record: an id from BusinessDataWithId plus a market type, active flag,
 * name, description, personalization, logo id, establishment auto-record code, interface language
 * id, RecoType and three default ids for offer, client and pedagogic group. The public constructor
 * copies each argument into its matching field, and every property is a data member. Nothing here
 * validates or relates these values to one another; the default ids are stored as given, without
 * lookup.
 */
using System.ServiceModel;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.Types;


namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    [DataContract]
    public class Host : BusinessDataWithId
    {
        #region Member variables
        private MarketType _typeOfMarket;
        /// <summary>
        /// This initializer makes Active true for an instance built by the private constructor. The
        /// public constructor overwrites it with its argument, and a DataContractSerializer load
        /// runs neither initializers nor constructors, so a payload lacking Active yields false.
        /// </summary>
        private bool _active = true;
        private string _name;
        private string _description;
        private string _personalization;
        private SelvivikId _personalizedLogoId;
        private string _establishmentAutoRecordCode;
        private SelvivikId _defaultInterfaceLanguageId;
        private RecoType _recoType;
        /// <summary>
        /// These three ids name default records of other kinds; they are only stored, never
        /// resolved here.
        /// </summary>
        private SelvivikId _defaultOfferId;
        private SelvivikId _defaultClientId;
        private SelvivikId _defaultPedagogicGroupId;
        #endregion

        #region Properties

        [DataMember]
        public MarketType TypeOfMarket
        {
            get { return _typeOfMarket; }
            set { _typeOfMarket = value; }
        }

        [DataMember]
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [DataMember]
        public string Personalization
        {
            get { return _personalization; }
            set { _personalization = value; }
        }
        [DataMember]
        public SelvivikId PersonalizedLogoId
        {
            get { return _personalizedLogoId; }
            set { _personalizedLogoId = value; }
        }

        [DataMember]
        public string EstablishmentAutoRecordCode
        {
            get { return _establishmentAutoRecordCode; }
            set { _establishmentAutoRecordCode = value; }
        }

        [DataMember]
        public SelvivikId DefaultInterfaceLanguageId
        {
            get { return _defaultInterfaceLanguageId; }
            set { _defaultInterfaceLanguageId = value; }
        }

        [DataMember]
        public RecoType RecoType
        {
            get { return _recoType; }
            set { _recoType = value; }
        }

        [DataMember]
        public SelvivikId DefaultOfferId
        {
            get { return _defaultOfferId; }
            set { _defaultOfferId = value; }
        }

        [DataMember]
        public SelvivikId DefaultClientId
        {
            get { return _defaultClientId; }
            set { _defaultClientId = value; }
        }

        [DataMember]
        public SelvivikId DefaultPedagogicGroupId
        {
            get { return _defaultPedagogicGroupId; }
            set { _defaultPedagogicGroupId = value; }
        }

        #endregion

        #region Contructor
        /// <summary>
        /// Only code inside this class can call this; it leaves every field at its default except
        /// Active, which the field initializer sets true.
        /// </summary>
        private Host()
        {

        }

        /// <summary>
        /// There are thirteen positional arguments, several of the same type. Swapping two
        /// SelvivikId or string arguments compiles and silently stores them in the wrong fields.
        /// </summary>
        public Host(SelvivikId id,
            MarketType marketType,
            bool active,
            string name,
            string description,
            string personalization,
            SelvivikId personalizedLogoId,
            string establishmentAutoRecordCode,
            SelvivikId defaultInterfaceLanguageId,
            RecoType recoType,
            SelvivikId defaultOfferId,
            SelvivikId defaultClientId,
            SelvivikId defaultPedagogicGroupId) :
            base(id)
        {
            // The parameter marketType lands in _typeOfMarket, which backs the TypeOfMarket
            // property; the names differ but the order matches.
            _typeOfMarket = marketType;
            _active = active;
            _name = name;
            _description = description;
            _personalization = personalization;
            _personalizedLogoId = personalizedLogoId;
            _establishmentAutoRecordCode = establishmentAutoRecordCode;
            _defaultInterfaceLanguageId = defaultInterfaceLanguageId;
            _recoType = recoType;
            _defaultOfferId = defaultOfferId;
            _defaultClientId = defaultClientId;
            _defaultPedagogicGroupId = defaultPedagogicGroupId;
        }
        #endregion
    }
}

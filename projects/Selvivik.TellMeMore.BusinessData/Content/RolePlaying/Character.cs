using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlaying
{
    /// <summary>
    /// Character class
    /// </summary>
    /// <remarks>Defines avatar infos</remarks>
    [DataContract]
    public class Character
    {
        /// <summary>
        /// Medium (raster image) containing the character avatar
        /// </summary>
        private Medium _avatar = new Medium();
        /// <summary>
        /// The avatar and the name start non-null through their field initializers.
        /// </summary>
        [DataMember]
        public Medium Avatar
        {
            get { return _avatar; }
            set { this._avatar = value; }
        }

        /// <summary>
        /// Character name
        /// </summary>
        private string _name = string.Empty;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { this._name = value; }
        }
        /// <summary>
        /// Playable is false if is not the main character, character number one
        /// </summary>
        private bool _playable = false;
        [DataMember]
        public bool Playable
        {
            get { return _playable; }
            set { _playable = value; }
        }
    }
}

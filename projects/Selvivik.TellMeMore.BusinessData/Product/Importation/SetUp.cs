/*
 * Holds the installation options for a product setup: which install modes are allowed, the default
 * mode, a forced interface language, and the folder, group and shortcut names. Flags, mode and
 * language are XML attributes, while the three names are child elements. Only the seven-argument
 * constructor checks consistency, throwing when the default is Undefined or names a mode whose
 * allow flag is false. Objects built by the empty constructor, by XmlSerializer or through the
 * setters skip that check, so an Undefined or disallowed default can still occur.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    using Selvivik.Types;
    
    /// <summary>
    /// Setup Information
    /// </summary>
    [Serializable]
    public class SetUp
    {
        #region fields
        string _folderNameInstallation;
        string _groupNameInstallation;
        string _shortcutName;
        /// <summary>
        /// All three allow flags start false under the empty constructor. A deserialized setup
        /// therefore allows no mode unless its XML attributes say otherwise.
        /// </summary>
        bool _allowNoInstallation;
        bool _allowFullInstallation;
        bool _allowLightInstallation;
        InstallationMode _defaultInstallationMode;
        /// <summary>
        /// No constructor sets it, so it stays null and its attribute is left out unless a caller
        /// assigns it.
        /// </summary>
        string _forcedInterfaceLanguage;
        #endregion

        #region public Properties
        /// <summary>
        /// Allow No Installation
        /// </summary>
        [XmlAttribute(AttributeName = "allowNoInstall")]
        public bool AllowNoInstallation
        {
            get { return this._allowNoInstallation; }
            set { this._allowNoInstallation = value; }
        }

        /// <summary>
        /// Allow Light Installation
        /// </summary>
        [XmlAttribute(AttributeName = "allowLightInstall")]
        public bool AllowLightInstallation
        {
            get { return this._allowLightInstallation; }
            set { this._allowLightInstallation = value; }
        }

        /// <summary>
        /// Allow Full Installation
        /// </summary>
        [XmlAttribute(AttributeName = "allowFullInstall")]
        public bool AllowFullInstallation
        {
            get { return this._allowFullInstallation; }
            set { this._allowFullInstallation = value; }
        }

        /// <summary>
        /// Default Installation 
        /// </summary>
        [XmlAttribute(AttributeName = "defaultInstallationMode")]
        public InstallationMode DefaultInstallationMode
        {
            // The setter does not repeat the constructor's check against the allow flags.
            get { return this._defaultInstallationMode; }
            set { this._defaultInstallationMode = value; }
        }

        /// <summary>
        /// forced interface language
        /// </summary>
        [XmlAttribute(AttributeName = "forcedInterfaceLanguage")]
        public String ForcedInterfaceLanguage
        {
            get { return this._forcedInterfaceLanguage; }
            set { this._forcedInterfaceLanguage = value; }
        }
        /// <summary>
        /// Folder Name
        /// </summary>
        [XmlElement(ElementName = "folderName", IsNullable = false)]
        public string FolderNameInstallation
        {
            // IsNullable false on these name elements means a null name is simply left out of the
            // XML.
            get { return this._folderNameInstallation; }
            set { this._folderNameInstallation = value; }
        }

        /// <summary>
        /// Group Name
        /// </summary>
        [XmlElement(ElementName="groupName", IsNullable=false)]
        public string GroupNameInstallation
        {
            get { return this._groupNameInstallation; }
            set { this._groupNameInstallation = value; }
        }

        /// <summary>
        /// Shortcut Name
        /// </summary>
        [XmlElement(ElementName="shortcutName", IsNullable=false)]
        public string ShortcutName
        {
            get { return this._shortcutName; }
            set { this._shortcutName = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SetUp()
        {
            // Undefined marks that no default was chosen. A defaultInstallationMode attribute read
            // from XML overwrites it.
            this._defaultInstallationMode = InstallationMode.Undefined;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fullInstall">Allow full installation mode</param>
        /// <param name="lightInstall">Allow light installation mode</param>
        /// <param name="noInstall">Allow no installation mode</param>
        /// <param name="defaultInstallationMode">Default installation mode</param>
        /// <param name="folderName">Name of the install folder</param>
        /// <param name="groupName">Name of the group in the start menu</param>
        /// <param name="shortcutName">Name of the shortcut in the start menu</param>
        public SetUp(bool fullInstall,
            bool lightInstall,
            bool noInstall,
            InstallationMode defaultInstallationMode,
            string folderName,
            string groupName,
            string shortcutName)
        {
            // All fields are assigned before the switch, so the check sees exactly the caller's
            // values.
            this._defaultInstallationMode = defaultInstallationMode;
            this._folderNameInstallation = folderName;
            this._groupNameInstallation = groupName;
            this._shortcutName = shortcutName;
            this._allowFullInstallation = fullInstall;
            this._allowLightInstallation = lightInstall;
            this._allowNoInstallation = noInstall;
            // Example: fullInstall true, lightInstall false and noInstall false with default
            // LightInstallation reach the LightInstallation case and throw. The same flags with
            // FullInstallation pass. Any InstallationMode value outside these four cases passes
            // with no check.
            switch (DefaultInstallationMode)
            {
                case InstallationMode.NoInstallation:
                    if (!this._allowNoInstallation)
                    {
                        // The fields are already set when this throws, but the caller never
                        // receives the object.
                        throw new ArgumentException("You cannot define this default installation because it's not allowed.");
                    }
                    break;
                case InstallationMode.LightInstallation:
                    if(!this._allowLightInstallation)
                    {
                        throw new ArgumentException("You cannot define this default installation because it's not allowed.");
                    }
                    break;
                case InstallationMode.FullInstallation:
                    if(!this._allowFullInstallation)
                    {
                        throw new ArgumentException("You cannot define this default installation because it's not allowed.");
                    }
                    break;
                case InstallationMode.Undefined:
                    // Undefined is refused whatever the allow flags are.
                    throw new ArgumentException("Default installation mode cannot be Undefined.");
            }
        }
        #endregion
    }
}

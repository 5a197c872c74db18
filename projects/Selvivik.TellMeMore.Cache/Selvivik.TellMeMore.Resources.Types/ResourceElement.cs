using System;

namespace Selvivik.TellMeMore.Resources.Types
{
    /// <summary>
    /// One resource of a resource file: its name and its value.
    /// </summary>
    [Serializable]
    public class ResourceElement
    {
        private string _name;
        private string _value;

        /// <summary>
        /// Gets or sets the resource name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the resource value.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}

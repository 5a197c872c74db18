/*
 * Serializable description of a control's template: a resource name, a container flag, one
 * template unit, named child collection templates, and header and footer parameter maps.
 * BeginTemplate and EndTemplate cut the unit's template text into leading and trailing slices by
 * two stored lengths, checked only when read.
 */
using System;
using System.Collections.Generic;

namespace Selvivik.Web
{
    [System.Serializable]
    public class ControlTemplate
    {
        #region Property

        public String ResourceName
        {
            get { return _resourceName; }
            set { _resourceName = value; }
        }
        /// <summary>
        /// Getter only, like the header and footer maps: entries go into the dictionary created
        /// with the object.
        /// </summary>
        public Dictionary<String, CollectionTemplate> ChildNodeCollectionTemplates
        {
            get { return _childNodeCollectionTemplates; }
        }
        /// <summary>
        /// Getter only: the unit created with the object is edited in place, never replaced.
        /// </summary>
        public TemplateUnit TemplateUnit
        {
            get { return _templateUnit; }
        }
        public bool IsContainer
        {
            get { return _isContainer; }
            set { _isContainer = value; }
        }
        public int BeginTemplateLength
        {
            get { return _beginTemplateLength; }
            set { _beginTemplateLength = value; }
        }
        public int EndTemplateLength
        {
            get { return _endTemplateLength; }
            set { _endTemplateLength = value; }
        }
        /// <summary>
        /// Prefix of the template text. Example: text "&lt;div&gt;x&lt;/div&gt;" (12 chars) and
        /// length 5 give "&lt;div&gt;"; a length of 0, a negative one, or one above 12 gives an
        /// empty string, as does null or empty text.
        /// </summary>
        public String BeginTemplate
        {
            get
            {
                if (_templateUnit == null ||
                    String.IsNullOrEmpty(_templateUnit.Template) ||
                    _beginTemplateLength < 1 ||
                    _beginTemplateLength > _templateUnit.Template.Length)
                {
                    return String.Empty;
                }
                else
                {
                    return _templateUnit.Template.Substring(0, _beginTemplateLength);
                }
            }
        }

        /// <summary>
        /// Suffix of the template text, starting at text length minus EndTemplateLength. Example:
        /// for "&lt;div&gt;x&lt;/div&gt;" and length 6, Substring(6) gives "&lt;/div&gt;";
        /// out-of-range lengths give an empty string.
        /// </summary>
        public String EndTemplate
        {
            get
            {
                if (_templateUnit == null ||
                    String.IsNullOrEmpty(_templateUnit.Template) ||
                    _endTemplateLength < 1 ||
                    _endTemplateLength > _templateUnit.Template.Length)
                {
                    return String.Empty;
                }
                else
                {
                    return _templateUnit.Template.Substring(_templateUnit.Template.Length - _endTemplateLength);
                }
            }
        }

        public Dictionary<String, String> ContainerHeaderParameters
        {
            get { return _containerHeaders; }
        }

        public Dictionary<String, String> ContainerFooterParameters
        {
            get { return _containerFooters; }
        }
        #endregion Property

        #region Private Variable
        private String _resourceName = String.Empty;
        private Dictionary<String, CollectionTemplate> _childNodeCollectionTemplates = new Dictionary<String, CollectionTemplate>();
        private TemplateUnit _templateUnit = new TemplateUnit();
        private bool _isContainer;
        private Dictionary<String, String> _containerHeaders = new Dictionary<String, String>();
        private Dictionary<String, String> _containerFooters = new Dictionary<String, String>();
        private int _beginTemplateLength;
        private int _endTemplateLength;

        #endregion Private Variable

    }
}

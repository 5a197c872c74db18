/*
 * Serializable holder that pairs a data source name and a parameter name with an ordered list of
 * template units; both names start as empty strings.
 */
using System;
using System.Collections.ObjectModel;

namespace Selvivik.Web
{
    [System.Serializable]
    public class CollectionTemplate
    {

        public String DataSourceName
        {
            get { return _dataSourceName; }
            set { _dataSourceName = value; }
        }

        public String ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }

        /// <summary>
        /// No setter: the list created with the object is the one callers fill.
        /// </summary>
        public Collection<TemplateUnit> TemplateUnitCollection
        {
            get { return _templates; }
        }

        private String _dataSourceName = String.Empty;
        private String _parameterName = String.Empty;
        private Collection<TemplateUnit> _templates = new Collection<TemplateUnit>();
    }
}

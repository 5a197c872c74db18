/*
 * Turns objects into HTML, using templates that HtmlTemplateResourceAttribute parses and stores in
 * Application state under their resource name. Render(object) chooses the path. A type carrying
 * that attribute gets its template placeholders filled from its own properties by reflection. A
 * Control renders itself, lists and control collections are rendered item by item and joined, and
 * any other value uses ToString. GetHtmlParameterValues builds the name-to-HTML map in a fixed
 * order: plain parameters, then collection templates, then container header and footer pairs. The
 * container pairs call RenderContainer on a nested object. Two helpers build __doPostBack and
 * setTimeout script strings.
 */
namespace Selvivik.Web
{
    #region System
    using System;
    using System.Web.UI.WebControls;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Globalization;
    using System.Web.UI;
    using TypeAttribute = System.Attribute;
    using System.Reflection;
    using System.Collections;
    using System.Text.RegularExpressions;
    using System.IO;
    #endregion

    /// <summary>
    /// HtmlTemplateUtility to create or reneder html templates.
    /// </summary>
    public static class HtmlTemplateUtility
    {
        #region Const

        /// <summary>
        /// Matches a stored placeholder such as "&lt;%Title%&gt;" or "&lt;% Title %&gt;". The name
        /// is inserted without escaping, which works because stored names are word characters, GUID
        /// hex digits or underscores.
        /// </summary>
        private const string HtmlParameterRegexReplaceFormat = @"<%\s*{0}\s*%>";
        private const string PropertyNameRegexReplaceFormat = "[<>%\\s]";
        /// <summary>
        /// With uniqueId "ctl00$Save" and argument "x" this yields
        /// "__doPostBack('ctl00$Save','x');".
        /// </summary>
        private const string PostBackJsFunctionFormat = "__doPostBack('{0}','{1}');";
        private const string SetTimeOutJsFunctionFormat = "setTimeout('{0}',{1})";
        private const string JavaScriptHeaderFormat = "javascript:{0}";

        private const string ControlTypeExceptionMessageFormat = "The property that have ChildHtmlTemplateCollectionAttribute should implement interface of IList. Property Name : {0}";

        private const string NoContainerTemplateExceptionMessageFormat = "The type '{0}' don't connect with a container template.";
        private const string NoResourceExceptionMessageFormat = "Can not find resource : {0}";
        private const string UnmatchContainerExceptionMessageFormat = "The header and footer of container property '{0}' are unmatch.";
        private const string NoPropertyExceptionMessageFormat = "Can not find property {0}.";
        private const string ControlsPropertyName = "Controls";
        #endregion

        #region Methods
        /// <summary>
        /// Gets the HTML template resource string.
        /// </summary>
        /// <param name="resourceName">Name of the Html template resource.</param>
        /// <returns>HTML template.</returns>
        public static ControlTemplate GetTemplate(string resourceName)
        {
            // Needs a current HTTP context. Because Application state is shared by every request
            // of the application, all renders of one resource use the same ControlTemplate
            // instance.
            object templateObject = System.Web.HttpContext.Current.Application[resourceName];
            if (templateObject == null)
            {
                // Thrown when no attribute constructor has yet stored a template under this name,
                // for example a name that differs from the attribute's resource name.
                throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, NoResourceExceptionMessageFormat, resourceName));
            }
            else
            {
                return ((ControlTemplate)templateObject);
            }
        }
        /// <summary>
        /// Render the control by its HtmlTemplateResourceAttribute.
        /// </summary>
        /// <param name="control">Control that will be rendered.</param>
        /// <returns>Rendered html string.</returns>
        public static string Render(object control, string resourceName)
        {

            ControlTemplate controlTemplate = GetTemplate(resourceName);

            string html = controlTemplate.TemplateUnit.Template;

            // An empty template returns at once, so no property of the control is read.
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            // This must run before the replacement loop, because it resolves every property,
            // nested collection and container value up front.
            Dictionary<string, string> htmlParameters = GetHtmlParameterValues(control, controlTemplate);

            foreach (string name in htmlParameters.Keys)
            {
                Regex regex = new Regex(string.Format(CultureInfo.CurrentUICulture, HtmlParameterRegexReplaceFormat, name));
                // "$" is doubled because Regex.Replace treats "$" in the replacement as a
                // substitution. Without it, a value containing "$0" would insert the matched
                // placeholder text instead of itself.
                html = regex.Replace(html, htmlParameters[name].Replace("$", "$$"));
            }
            return html;
        }

        /// <summary>
        /// Renders a user control.
        /// </summary>
        /// <param name="userControl">User control.</param>
        /// <returns>Control Html.</returns>
        public static string Render(Control control)
        {
            string html = string.Empty;
            // The writer uses the current UI culture as its format provider. The finally block
            // closes both writers even when RenderControl throws.
            StringWriter writer = new StringWriter(CultureInfo.CurrentUICulture);
            HtmlTextWriter htmlRender = new HtmlTextWriter(writer);
            try
            {
                control.RenderControl(htmlRender);
                html = writer.ToString();
            }
            finally
            {
                htmlRender.Close();
                writer.Close();
            }
            return html;
        }

        public static string Render(object value)
        {
            // The attribute is checked first, so a Control that carries it is rendered from its
            // template and not through RenderControl. GetCustomAttribute constructs the attribute,
            // and its constructor stores the template when it is not yet in Application state. The
            // value must not be null, because GetType is called on it.
            HtmlTemplateResourceAttribute controlAttribute = TypeAttribute.GetCustomAttribute(value.GetType(), typeof(HtmlTemplateResourceAttribute)) as HtmlTemplateResourceAttribute;
            if (controlAttribute != null)
            {
                //Gets the html template from the user control attribute.
                return HtmlTemplateUtility.Render(value, controlAttribute.ResourceName);
            }
            else
            {
                Control controlInstance = value as Control;
                IList controlList = value as IList;
                ControlCollection controlCollection = value as ControlCollection;
                // A Control is tested before IList and ControlCollection, so a Control that is
                // also a list renders as a single control.
                if (controlInstance != null)
                {
                    return Render(controlInstance);
                }
                else if (controlList != null)
                {
                    return Render(controlList);
                }
                else if (controlCollection != null)
                {
                    return Render(controlCollection);
                }
                else
                {
                    return value.ToString();
                }
            }
        }

        /// <summary>
        /// Each item goes back through Render(object), so items can mix templated objects, controls
        /// and nested lists. Items must be non-null.
        /// </summary>
        public static string Render(IList controlList)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < controlList.Count; i++)
            {
                builder.Append(Render(controlList[i]));
            }
            return builder.ToString();
        }

        public static string Render(ControlCollection controls)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < controls.Count; i++)
            {
                builder.Append(Render(controls[i]));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets the values of the parameters in template.
        /// </summary>
        /// <param name="Control">Control.</param>
        /// <param name="controlTemplate">Control template.</param>
        /// <returns>Html parameter collection.</returns>
        public static Dictionary<string, string> GetHtmlParameterValues(object control, ControlTemplate controlTemplate)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            string parameterValue;
            object value;
            foreach (string parameter in controlTemplate.TemplateUnit.Parameters)
            {
                // Each name is filled once, even when it appears twice in Parameters.
                // Collection-template placeholders are skipped here and filled by the next loop. A
                // null property value becomes an empty string, while a missing property makes
                // GetPropertyValue throw.
                if (!parameters.ContainsKey(parameter) && !controlTemplate.ChildNodeCollectionTemplates.ContainsKey(parameter))
                {
                    parameterValue = string.Empty;
                    value = GetPropertyValue(control, parameter);
                    if (value != null)
                    {
                        parameterValue = Render(value);
                    }
                    parameters.Add(parameter, parameterValue);
                }
            }

            // Item-template parameter names were also collected from the whole template before the
            // collection blocks were cut out. Their values are therefore already in this map, and
            // that is why the map is passed to GetCollectionTemplateHtml.
            foreach (string parameterName in controlTemplate.ChildNodeCollectionTemplates.Keys)
            {
                CollectionTemplate childTemplate = controlTemplate.ChildNodeCollectionTemplates[parameterName];
                IList childControlList = GetControlList(control, childTemplate.DataSourceName);
                parameters.Add(parameterName, GetCollectionTemplateHtml(childTemplate, childControlList, parameters));
            }

            // The template parser adds one header and one footer entry for each container pair, so
            // the two counts match whenever containers exist.
            if (controlTemplate.ContainerFooterParameters.Count == controlTemplate.ContainerHeaderParameters.Count
                && controlTemplate.ContainerHeaderParameters.Count > 0)
            {
                Dictionary<string, string[]> containerHtmlDictionary = new Dictionary<string, string[]>();
                foreach (string parameterName in controlTemplate.ContainerHeaderParameters.Keys)
                {
                    string property = controlTemplate.ContainerHeaderParameters[parameterName];
                    // RenderContainer runs once for each distinct instance property. Several
                    // container pairs naming the same property share one rendered begin and end.
                    if (!containerHtmlDictionary.ContainsKey(property))
                    {
                        containerHtmlDictionary.Add(property, RenderContainer(GetPropertyValue(control, property)));
                    }
                    // Index 0 is the part before the nested object's content holder, and index 1
                    // is the part after it.
                    parameters.Add(parameterName, containerHtmlDictionary[property][0]);
                }

                foreach (string parameterName in controlTemplate.ContainerFooterParameters.Keys)
                {
                    string property = controlTemplate.ContainerFooterParameters[parameterName];
                    if (containerHtmlDictionary.ContainsKey(property))
                    {
                        parameters.Add(parameterName, containerHtmlDictionary[property][1]);
                    }
                    else
                    {
                        // A footer whose property has no header entry cannot be filled, so
                        // rendering stops here.
                        throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, UnmatchContainerExceptionMessageFormat, property));
                    }
                }
            }
            return parameters;

        }

        public static object GetPropertyValue(object instance, string property)
        {
            // Public, non-public, instance and static properties are all searched, so a template
            // can read a protected or private property of the control.
            PropertyInfo pinfo = instance.GetType().GetProperty(property,
                   BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (pinfo == null)
            {
                throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, NoPropertyExceptionMessageFormat, property));
            }
            // No index arguments are passed, so only non-indexed properties can be read.
            return pinfo.GetValue(instance, BindingFlags.GetProperty, null, null, CultureInfo.CurrentUICulture);
        }
        /// <summary>
        /// Renders the control except the content.
        /// </summary>
        /// <param name="userControl">Custom control inherits from UserControl</param>
        /// <returns>Control Html string.</returns>
        public static string[] RenderContainer(object value)
        {
            string beginHtml = string.Empty;
            string endHtml = string.Empty;

            //Get the html template from the user control attribute.
            HtmlTemplateResourceAttribute controlAttribute = TypeAttribute.GetCustomAttribute(value.GetType(), typeof(HtmlTemplateResourceAttribute)) as HtmlTemplateResourceAttribute;
            // The value must have a template, and that template must have had a content holder, or
            // IsContainer stays false. Otherwise it cannot be split into a begin part and an end
            // part.
            if (controlAttribute == null)
            {
                throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, NoContainerTemplateExceptionMessageFormat, value.GetType().ToString()));
            }
            ControlTemplate template = GetTemplate(controlAttribute.ResourceName);
            if (!template.IsContainer)
            {
                throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, NoContainerTemplateExceptionMessageFormat, value.GetType().ToString()));
            }
            Dictionary<string, string> parameters = GetHtmlParameterValues(value, template);
            beginHtml = template.BeginTemplate;
            endHtml = template.EndTemplate;
            // The same value map fills both halves, so each placeholder is replaced in whichever
            // half contains it.
            foreach (string parameter in parameters.Keys)
            {
                //No need to call GetPropertyName while it's gotten by GetParameterNames method.
                Regex regex = new Regex(string.Format(CultureInfo.CurrentUICulture, HtmlParameterRegexReplaceFormat, parameter));
                beginHtml = regex.Replace(beginHtml, parameters[parameter].Replace("$", "$$"));
                endHtml = regex.Replace(endHtml, parameters[parameter].Replace("$", "$$"));
            }
            return new string[] { beginHtml, endHtml };
        }

        /// <summary>
        /// Gets the Control list from control property.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="propertyName">Contro's property name</param>
        /// <returns>Control list.</returns>
        public static IList GetControlList(object control, string propertyName)
        {
            PropertyInfo pinfo = control.GetType().GetProperty(propertyName,
                BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            // The property is read with the same binding flags as in GetPropertyValue.
            object instance = pinfo.GetValue(control, BindingFlags.GetProperty, null, null, CultureInfo.CurrentUICulture);

            IList childControlList = instance as IList;
            // An IList is returned as is. A ControlCollection is copied into a new
            // Collection<Control> with null entries left out. Any other value, including null,
            // throws with the property name.
            if (childControlList == null)
            {
                ControlCollection childControlCollection = instance as ControlCollection;
                if (childControlCollection == null)
                {
                    throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, ControlTypeExceptionMessageFormat, propertyName));
                }
                else
                {
                    childControlList = new Collection<Control>();
                    for (int i = 0; i < childControlCollection.Count; i++)
                    {
                        Control obj = childControlCollection[i];
                        if (obj != null)
                        {
                            childControlList.Add(obj);
                        }
                    }
                }
            }
            return childControlList;
        }

        public static string GetCollectionTemplateHtml(CollectionTemplate childTemplate, IList controls, Dictionary<string, string> htmlParameters)
        {
            // Without item templates, the whole list is rendered item by item through
            // Render(IList).
            if (childTemplate.TemplateUnitCollection.Count == 0)
            {
                return Render(controls);
            }

            StringBuilder builder = new StringBuilder();
            int templateCount = childTemplate.TemplateUnitCollection.Count;
            Regex templateRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, HtmlParameterRegexReplaceFormat, HtmlTemplateResourceAttribute.CollectionTemplateChildItemParameterName), RegexOptions.IgnoreCase);
            for (int i = 0; i < controls.Count; i++)
            {
                // Item templates are used in turn. With 2 templates and 5 items, items 0, 2 and 4
                // use template 0 and items 1 and 3 use template 1.
                int templateIndex = i % templateCount;

                TemplateUnit templateUnit = childTemplate.TemplateUnitCollection[templateIndex];
                string itemHtml = templateUnit.Template;

                foreach (string parameter in templateUnit.Parameters)
                {
                    if (parameter == HtmlTemplateResourceAttribute.CollectionTemplateChildItemParameterName)
                    {
                        // The "__ChildItem" placeholder, which the parser put in place of the
                        // itemvalue element, receives the rendered item.
                        itemHtml = templateRegex.Replace(itemHtml, Render(controls[i]).Replace("$", "$$"));
                    }
                    else
                    {
                        Regex regex = new Regex(string.Format(CultureInfo.CurrentUICulture, HtmlParameterRegexReplaceFormat, parameter));
                        // Other placeholders take the outer control's values, not the item's. A
                        // name missing from htmlParameters makes the dictionary lookup throw.
                        itemHtml = regex.Replace(itemHtml, htmlParameters[parameter].Replace("$", "$$"));
                    }
                }
                builder.Append(itemHtml);
            }
            return builder.ToString();
        }

        public static string GetPostBackJSFunction(string uniqueId, string argument, bool addJSHeader)
        {
            string script = string.Format(CultureInfo.CurrentUICulture, PostBackJsFunctionFormat, uniqueId, argument);
            if (addJSHeader)
            {
                script = string.Format(CultureInfo.CurrentUICulture, JavaScriptHeaderFormat, script);
            }
            return script;
        }

        /// <summary>
        /// The code is quoted for setTimeout as a string, its backslashes and single quotes
        /// escaped, and is evaluated when the delay in milliseconds runs out.
        /// </summary>
        public static string GetSetTimeoutJSFunction(string jsCode, int delay, bool addJSHeader)
        {
            // For example, jsCode "alert('a')" with delay 500 gives
            // "setTimeout('alert(\'a\')',500)". With addJSHeader set, it is prefixed with
            // "javascript:".
            string script = string.Format(CultureInfo.CurrentUICulture, SetTimeOutJsFunctionFormat, jsCode.Replace("\\", "\\\\").Replace("'", "\\'"), delay);
            if (addJSHeader)
            {
                script = string.Format(CultureInfo.CurrentUICulture, JavaScriptHeaderFormat, script);
            }
            return script;
        }

        #endregion
    }
}

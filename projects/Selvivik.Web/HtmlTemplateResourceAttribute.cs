namespace Selvivik.Web
{
    #region System
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.Reflection;
    using System.Resources;
    using System.IO;
    using System.Web;
    #endregion

    /// <summary>
    /// Represent the Html template in resource file.
    /// All the parameter in the Html template will be replaced with the actual date while it's being output.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HtmlTemplateResourceAttribute : Attribute
    {
        #region Fields

        /// <summary>
        /// Exception message format while the resource file is missed.
        /// </summary>
        private const string MissingResourceExceptionMessageFormat = "Missing resource : {0}";

        /// <summary>
        /// Exception message while can not find a child item of the item collection in the template.
        /// </summary>
        private const string NoChildItemExceptionMessage = "Can not find parameter : ItemValue.";

        /// <summary>
        /// Exception message format while more than one container template are in the template.
        /// </summary>
        private const string UnwantedContentHolderElementMessage = "Unwanted Element 'ContentHolder'.";

        /// <summary>
        /// The ContentHolder element should have an attribute with name of Content.
        /// Content attribute is used to find the matching property in the user control
        /// which will be used to replace the found substitute in the template.
        /// </summary>
        private const string UndefinedContentExceptionMessage = "Undefined content property of ContentHolder element.";

        /// <summary>
        /// The container element should have an attribute with name of Instance.
        /// Instance attribute is used to find the matching property in the user control
        /// which is under substitue in the container element.
        /// </summary>
        private const string UndefinedInstancePropertyExceptionMessage = "Undefined instance property of Container element.";

        /// <summary>
        /// Exception message while the footer of container element does not exist.
        /// </summary>
        private const string UnmatchContainerElementExceptionMessage = "Unmatch container element.";

        /// <summary>
        /// Special parameter in collection template used to substitue the collection items' custom render template.
        /// </summary>
        public const string CollectionTemplateChildItemParameterName = "__ChildItem";

        /// <summary>
        /// Collection template tag name, collection template is a template used to control the render content of the item in
        /// the item collection.
        /// </summary>
        public const string CollectionTemplateTagName = "collectiontemplate";

        /// <summary>
        /// Property name in the collection template tag, this property is used to descripe the collection property
        /// in the User control that will be the data source of the collection template.
        /// </summary>
        public const string CollectionTagDataSourceAttributeName = "datasource";

        /// <summary>
        /// Tag name of item template in the item collection template.
        /// </summary>
        public const string CollectionItemTemplateTagName = "itemtemplate";

        /// <summary>
        /// Tag name of the subsitute to be replace with the property in user control.
        /// </summary>
        public const string CollectionItemElementTagName = "itemvalue";

        /// <summary>
        /// Container tag name, container element will be output in the header or footer, but not together.
        ///</summary>
        public const string ContainerElementTagName = "container";

        /// <summary>
        /// Property name in container tag, only one instance property can be in the container, this property is used
        /// to find the counterpart property in the user control.
        /// </summary>
        public const string ContainerInstanceAttributeName = "instance";

        /// <summary>
        /// Content holder element tag name, content holder element will seperate the template to 
        /// the header and footer.
        /// </summary>
        public const string ContentHolderElementTagName = "contentholder";

        /// <summary>
        /// Property name in the content holder element, this property is used to find out the content property
        /// in the user control, and generally this property is a collection type.
        /// </summary>
        public const string ContentAttributeName = "content";

        /// <summary>
        /// Format of template parameter in the html.
        /// </summary>
        private const string TemplateParameterNameFormat = "<%{0}%>";

        /// <summary>
        /// A closed tag element format, generally used to represent the substitue element in the html.
        /// </summary>
        private const string ClosedTagElementPatternFormat = @"<\s*{0}\s*[^>]*/>";

        /// <summary>
        /// A tag element string with the pattern match an element block, including start tag, end tag, and the tag with in the item.
        /// </summary>
        private const string TagBlockRegexPatternFormat = @"<\s*{0}\s*[^>]*>[\s\S]*?</\s*{0}\s*>?";

        /// <summary>
        /// A tag element string with the pattern to match tag inner html content.
        /// </summary>
        private const string TagInnerHtmlPatternFormat = @"(?<=<\s*{0}\s*[^>]*>)[\s\S]*?(?=</\s*{0}\s*>)";

        /// <summary>
        /// A tag element string with the pattern to match tag header.
        /// </summary>
        private const string TagHeaderRegexPatternFormat = @"<\s*{0}\s*[^>]*>";

        /// <summary>
        /// A tag element string with the pattern to match tag footer.
        /// </summary>
        private const string TagFooterRegexPatternFormat = @"</\s*{0}\s*[^>]*>";

        /// <summary>
        /// A tag element string with the pattern to match an attribute of tag.
        /// </summary>
        private const string TagAttributeValuePatternFormat = @"(?<=[""\s]{0}\s*=\s*"")\s*[^""]+\s*(?="")";

        /// <summary>
        /// Assembly file extended name.
        /// </summary>
        private const string AssemblyFileExtendedName = ".dll";

        /// <summary>
        /// Matches a parameter such as "&lt;% Name %&gt;" or "&lt;%=Name%&gt;"; the name must be
        /// word characters only, so dotted paths or expressions are never picked up.
        /// </summary>
        private static Regex HtmlParameterRegex = new Regex(@"<%\s*=?\s*\w+\s*%>");

        /// <summary>
        /// Strips the markers, spaces and '=' from a matched parameter, leaving only the bare
        /// property name.
        /// </summary>
        private static Regex EpuratePropertyNameRegex = new Regex(@"[<>%\s=]");

        /// <summary>
        /// Resource name.
        /// </summary>
        private string _resourceName;

        /// <summary>
        /// Assembly name of specified resource.
        /// </summary>
        private string _assemblyFileName;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the HTML template resource string.
        /// </summary>
        public string ResourceName
        {
            get { return _resourceName; }
        }

        /// <summary>
        /// Gets the name of the assembly that contains the resource.
        /// </summary>
        public string AssemblyFileName
        {
            get { return _assemblyFileName; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="resourceName">Html template resource.</param>
        public HtmlTemplateResourceAttribute([Localizable(false)]  string resourceName, [Localizable(false)] string assemblyFileName)
        {
            SetHtmlTemplateResource(resourceName, assemblyFileName);
        }

        #endregion

        #region PublicMethods

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Parses and caches the template once per application, keyed by resource name; later
        /// attributes with the same resource name reuse the cached ControlTemplate.
        /// </summary>
        private void SetHtmlTemplateResource(string resourceName, string assemblyName)
        {
            _resourceName = resourceName;
            _assemblyFileName = assemblyName;
            // Without an HttpContext nothing is cached, and HtmlTemplateUtility.GetTemplate will
            // then throw for this resource.
            if (HttpContext.Current != null && HttpContext.Current.Application != null && HttpContext.Current.Application[resourceName] == null)
            {
                // The check above and the write below are not under one lock, so two first
                // requests may both parse the template; the last write wins with an equivalent
                // result.
                string content = GetStringFromResource(resourceName, assemblyName);

                HttpContext.Current.Application.Lock();
                HttpContext.Current.Application[resourceName] = GetTemplate(content, resourceName);
                HttpContext.Current.Application.UnLock();
            }
        }
        /// <summary>
        /// Gets the html template resource string.
        /// </summary>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="assemblyName">Assembly name that contains the resource.</param>
        /// <returns>The resource string.</returns>
        private static string GetStringFromResource(string resourceName, string assemblyName)
        {
            // An empty assembly name means the resource is looked up in the assembly that holds
            // this attribute class.
            Assembly assembly;
            if (string.IsNullOrEmpty(assemblyName))
            {
                assembly = Assembly.GetExecutingAssembly();
            }
            else
            {
                assembly = Selvivik.Utility.UtilityFunction.GetAssembly(assemblyName);
            }

            if (assembly == null)
            {
                throw new MissingManifestResourceException(string.Format(CultureInfo.CurrentUICulture, MissingResourceExceptionMessageFormat, assemblyName));
            }

            Stream resourceStream = assembly.GetManifestResourceStream(resourceName);

            // A zero-length resource is treated the same as a missing one.
            if (resourceStream == null || resourceStream.Length == 0)
            {
                throw new MissingManifestResourceException(string.Format(CultureInfo.CurrentUICulture, MissingResourceExceptionMessageFormat, resourceName));
            }

            StreamReader reader = new StreamReader(resourceStream);
            StringBuilder content = new StringBuilder();
            // Lines are trimmed and joined without separators, so leading indentation and line
            // breaks are lost; text split across lines is glued together, e.g. "a" and "b" on two
            // lines become "ab".
            while (reader.Peek() > 0)
            {
                content.Append((reader.ReadLine().Trim()));
            }
            return content.ToString();
        }

        /// <summary>
        /// Gets the parameter names in the template.
        /// </summary>
        /// <param name="template">Template.</param>
        /// <param name="names">Names collection.</param>
        private static void GetParameterNames(ref string template, Collection<string> names)
        {
            // Rewrites every parameter into the canonical "<%Name%>" form so later replacements
            // can match a single spelling; each name is recorded once, in first-seen order.
            Regex regex = HtmlParameterRegex;
            MatchCollection matches = regex.Matches(template);
            if (matches != null && matches.Count > 0)
            {
                string name;
                Regex matchRegex;
                foreach (Match match in matches)
                {
                    name = EpuratePropertyNameRegex.Replace(match.Value, string.Empty);
                    // The matched text is used as a regex pattern unescaped; this works because
                    // the parameter pattern only allows '<', '%', '=', spaces and word characters.
                    matchRegex = new Regex(match.Value);
                    template = matchRegex.Replace(template, string.Format(CultureInfo.InvariantCulture,
                        TemplateParameterNameFormat, name));
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: parameters are normalized first, then collection templates and the
        /// content holder are swapped for generated parameters, and containers are resolved last so
        /// their positions are taken from the final text.
        /// </summary>
        private static ControlTemplate GetTemplate(string content, string resourceName)
        {
            ControlTemplate controlTemplate = new ControlTemplate();
            controlTemplate.ResourceName = resourceName;
            //pares the parameter.
            GetParameterNames(ref content, controlTemplate.TemplateUnit.Parameters);
            SolveCollectionTemplate(ref content, controlTemplate);
            SolveContentHolderElement(ref content, controlTemplate);
            SolveContainerElement(ref content, controlTemplate);
            controlTemplate.TemplateUnit.Template = content;
            return controlTemplate;
        }

        /// <summary>
        /// Pairs each closing container tag with the nearest preceding opening tag not yet used,
        /// like matching nested brackets, and replaces both with generated parameters.
        /// </summary>
        private static void SolveContainerElement(ref string content, ControlTemplate template)
        {
            Regex containerHeadRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, TagHeaderRegexPatternFormat, ContainerElementTagName),
                RegexOptions.IgnoreCase);
            Regex containerFooterRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, TagFooterRegexPatternFormat, ContainerElementTagName),
                RegexOptions.IgnoreCase);

            MatchCollection headMatches = containerHeadRegex.Matches(content);
            MatchCollection footerMatches = containerFooterRegex.Matches(content);

            if (headMatches != null && headMatches.Count > 0 && footerMatches != null && footerMatches.Count > 0)
            {
                // Counts must agree, and the first closing tag must come after the first opening
                // tag; otherwise the template is rejected.
                if (headMatches.Count != footerMatches.Count || headMatches[0].Index > footerMatches[0].Index)
                {
                    throw new PresentationException(UnmatchContainerElementExceptionMessage);
                }

                bool hasFind = false;
                Collection<Match> currentHeaders = new Collection<Match>();
                for (int i = 0; i < footerMatches.Count; i++)
                {
                    Match footer = footerMatches[i];
                    hasFind = false;
                    for (int j = 0; j <= headMatches.Count; j++)
                    {
                        // Finds the first opening tag after this footer, or the end of the list; the
                        // openers before it are the candidates, searched from the nearest backwards.
                        if (j == headMatches.Count || headMatches[j].Index > footer.Index)
                        {
                            for (int m = j - 1; m > -1; m--)
                            {
                                if (!currentHeaders.Contains(headMatches[m]))
                                {
                                    SolveContainerParameters(ref content, template, headMatches[m], footer);
                                    currentHeaders.Add(headMatches[m]);
                                    hasFind = true;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    // A footer with no unused opening tag before it cannot be paired, so this throws.
                    if (!hasFind)
                    {
                        throw new PresentationException(UnmatchContainerElementExceptionMessage);
                    }
                }
            }
        }

        /// <summary>
        /// The header and footer are replaced by position using Match indexes taken before any
        /// edits, so each generated parameter is sized to the tag length to keep later indexes
        /// valid.
        /// </summary>
        private static void SolveContainerParameters(ref string content, ControlTemplate template, Match header, Match footer)
        {
            string headerContent = header.Value;
            string property = GetTagAttributeValue(headerContent, ContainerInstanceAttributeName);
            if (string.IsNullOrEmpty(property))
            {
                throw new PresentationException(UndefinedInstancePropertyExceptionMessage);
            }
            string headerParameter = GetContainerParameter(headerContent, template);
            // The footer name is generated with the footer's length, so replacing it also leaves
            // the string length unchanged.
            string FooterParameter = GetContainerParameter(footer.Value, template);
            template.ContainerHeaderParameters.Add(headerParameter, property);
            template.ContainerFooterParameters.Add(FooterParameter, property);

            content = Selvivik.Utility.UtilityFunction.ReplaceStringByPosition(content, string.Format(CultureInfo.CurrentUICulture, TemplateParameterNameFormat, headerParameter), header.Index, header.Length);
            content = Selvivik.Utility.UtilityFunction.ReplaceStringByPosition(content, string.Format(CultureInfo.CurrentUICulture, TemplateParameterNameFormat, FooterParameter), footer.Index, footer.Length);
        }

        /// <summary>
        /// A single self-closing content holder splits the template into begin and end parts; more
        /// than one is rejected.
        /// </summary>
        private static void SolveContentHolderElement(ref string content, ControlTemplate template)
        {
            Regex contentHolderRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, ClosedTagElementPatternFormat, ContentHolderElementTagName),
                RegexOptions.IgnoreCase);
            MatchCollection contentMatches = contentHolderRegex.Matches(content);
            if (contentMatches.Count > 1)
            {
                throw new PresentationException(UnwantedContentHolderElementMessage);
            }
            if (contentMatches.Count == 1)
            {
                Match contentMatch = contentMatches[0];
                String contentProperty = GetTagAttributeValue(contentMatch.Value, ContentAttributeName);
                if (string.IsNullOrEmpty(contentProperty))
                {
                    throw new PresentationException(UndefinedContentExceptionMessage);
                }
                template.IsContainer = true;
                // Begin and end lengths are measured before the holder is replaced, so they
                // describe the text on either side of it; e.g. 100 characters with a 20-character
                // holder at 30 gives begin 30 and end 50.
                template.BeginTemplateLength = contentMatch.Index;
                template.EndTemplateLength = content.Length - contentMatch.Index - contentMatch.Length;
                // A fresh 32-hex-character name avoids clashing with property names in the
                // template.
                string contentPropertyParameter = Guid.NewGuid().ToString("N").ToUpper(CultureInfo.CurrentUICulture);
                content = content.Replace(contentMatch.Value, string.Format(CultureInfo.CurrentUICulture, TemplateParameterNameFormat, contentPropertyParameter));
                template.TemplateUnit.Parameters.Add(contentPropertyParameter);
            }
        }

        /// <summary>
        /// Each collection template block is cut out and replaced by a generated parameter whose
        /// value is later built from the data source items.
        /// </summary>
        private static void SolveCollectionTemplate(ref string content, ControlTemplate template)
        {
            Regex collectionTemplateRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, TagBlockRegexPatternFormat, CollectionTemplateTagName),
                RegexOptions.IgnoreCase);

            MatchCollection templateMatches = collectionTemplateRegex.Matches(content);
            if (templateMatches != null && templateMatches.Count != 0)
            {
                for (int i = 0; i < templateMatches.Count; i++)
                {
                    Match templateMatch = templateMatches[i];
                    CollectionTemplate collectionTemplate = GetCollectionTemplate(templateMatch.Value);

                    string collectionParamter = Guid.NewGuid().ToString("N").ToUpper(CultureInfo.CurrentUICulture);
                    // A block without a datasource attribute is replaced by "<%%>", which no
                    // parameter ever fills.
                    if (collectionTemplate == null)
                    {
                        collectionParamter = string.Empty;
                    }
                    else
                    {
                        template.TemplateUnit.Parameters.Add(collectionParamter);
                        collectionTemplate.ParameterName = collectionParamter;
                        template.ChildNodeCollectionTemplates.Add(collectionParamter, collectionTemplate);
                    }

                    // String.Replace swaps every identical copy of the block, so duplicate blocks
                    // share the first generated parameter.
                    content = content.Replace(templateMatch.Value, string.Format(CultureInfo.CurrentUICulture, TemplateParameterNameFormat, collectionParamter));
                }
            }
        }

        /// <summary>
        /// Returns null when the datasource attribute is missing, and a template with no item
        /// templates when none are found; that case renders the items as they are.
        /// </summary>
        private static CollectionTemplate GetCollectionTemplate(string collectionContent)
        {
            Regex attrRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, TagHeaderRegexPatternFormat, CollectionTemplateTagName), RegexOptions.IgnoreCase);
            string attr = attrRegex.Match(collectionContent).Value;
            string dataSourceName = GetTagAttributeValue(attr, CollectionTagDataSourceAttributeName);
            if (string.IsNullOrEmpty(dataSourceName))
            {
                return null;
            }
            Regex itemRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, TagBlockRegexPatternFormat, CollectionItemTemplateTagName),
                RegexOptions.IgnoreCase);

            CollectionTemplate collectionTemplate = new CollectionTemplate();
            collectionTemplate.DataSourceName = dataSourceName;
            MatchCollection items = itemRegex.Matches(collectionContent);
            if (items == null || items.Count == 0)
            {
                return collectionTemplate;
            }

            Regex itemInnerHtmlRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, TagInnerHtmlPatternFormat, CollectionItemTemplateTagName),
                RegexOptions.IgnoreCase);
            Regex closedTemplateRegex = new Regex(string.Format(CultureInfo.CurrentUICulture, ClosedTagElementPatternFormat, CollectionItemElementTagName),
                RegexOptions.IgnoreCase);
            for (int i = 0; i < items.Count; i++)
            {
                Match item = items[i];
                Match childParameterElement = closedTemplateRegex.Match(item.Value);
                // Each item template must contain a self-closing itemvalue element, which marks
                // where the rendered item goes.
                if (childParameterElement == null || string.IsNullOrEmpty(childParameterElement.Value))
                {
                    throw new PresentationException(NoChildItemExceptionMessage);
                }
                TemplateUnit childTemplate = new TemplateUnit();
                Match itemTemplateMatch = itemInnerHtmlRegex.Match(item.Value);
                // The itemvalue element becomes "<%__ChildItem%>", and the child parameter is
                // appended after the other names are collected.
                childTemplate.Template = closedTemplateRegex.Replace(itemTemplateMatch.Value, String.Format(CultureInfo.CurrentUICulture, TemplateParameterNameFormat, CollectionTemplateChildItemParameterName));
                string template = childTemplate.Template;
                GetParameterNames(ref template, childTemplate.Parameters);
                childTemplate.Template = template;
                childTemplate.Parameters.Add(CollectionTemplateChildItemParameterName);
                collectionTemplate.TemplateUnitCollection.Add(childTemplate);
            }
            return collectionTemplate;
        }

        /// <summary>
        /// Reads a double-quoted attribute value from a tag header, ignoring case; a missing or
        /// empty value gives an empty string.
        /// </summary>
        private static string GetTagAttributeValue(string tagHeader, string attribute)
        {
            Regex regex = new Regex(string.Format(CultureInfo.CurrentUICulture, TagAttributeValuePatternFormat, attribute), RegexOptions.IgnoreCase);
            Match match = regex.Match(tagHeader);
            if (match == null || string.IsNullOrEmpty(match.Value))
            {
                return string.Empty;
            }
            return match.Value.Trim();
        }

        /// <summary>
        /// Builds a name exactly as long as the tag minus the four "&lt;%%&gt;" characters, so
        /// replacing the tag keeps the content length unchanged. Short tags take a random slice of
        /// a GUID and retry on collision; long ones pad the GUID with underscores.
        /// </summary>
        private static string GetContainerParameter(string source, ControlTemplate template)
        {
            // A tag under four characters cannot occur, because the container patterns need at
            // least "<x>".
            int sequerenceLength = source.Length - 4;
            string parameter = Guid.NewGuid().ToString("N");
            if (sequerenceLength > parameter.Length)
            {
                StringBuilder temp = new StringBuilder(parameter);
                while (temp.Length < sequerenceLength)
                {
                    temp.Append("_");
                }
                parameter = temp.ToString();
            }
            else
            {
                Random randIndex = new Random();
                parameter = parameter.Substring(randIndex.Next(0, parameter.Length - sequerenceLength), sequerenceLength);
                if (template.ContainerFooterParameters.ContainsKey(parameter) || template.ContainerHeaderParameters.ContainsKey(parameter))
                {
                    return GetContainerParameter(source, template);
                }
            }
            return parameter;
        }
        #endregion
    }
    
}

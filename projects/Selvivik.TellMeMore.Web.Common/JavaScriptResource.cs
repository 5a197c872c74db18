namespace Selvivik.TellMeMore.Web.Common
{
    using System.Configuration;

    /// <summary>
    /// Gets or sets the resource section.
    /// </summary>
    public class JavaScriptResourceSection : ConfigurationSection
    {
        /// <summary>
        /// Gets or sets the collection.
        /// </summary>
        /// <value>
        /// The collection.
        /// </value>
        [ConfigurationProperty("Resources")]
        public JavaScriptResourceCollection Collection
        {
            get
            {
                return (JavaScriptResourceCollection)this["Resources"];
            }

            set
            {
                this["Resources"] = value;
            }
        }
    }

    /// <summary>
    /// A java script resource configuration element.
    /// </summary>
    public class JavaScriptResource : ConfigurationElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptResource" /> class.
        /// </summary>
        public JavaScriptResource()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptResource" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="assembly">The assembly.</param>
        /// <param name="loadingOrder">The loadingOrder parameter.</param>
        public JavaScriptResource(string name, string assembly, int loadingOrder)
        {
            // The values are checked by the attribute validators on each property when set.
            this.LoadingOrder = loadingOrder;
            this.ResourceName = name;
            this.Assembly = assembly;
        }

        /// <summary>
        /// Gets or sets the LoadingOrder value.
        /// </summary>
        /// <value>
        /// The loading order of the resource.
        /// </value>
        [IntegerValidator(MinValue = 0)]                                                                    // min value is Zero
        [ConfigurationProperty("LoadingOrder", IsRequired = true)]
        public int LoadingOrder
        {
            get
            {
                // Validated to be zero or more.
                return (int)this["LoadingOrder"];
            }

            set
            {
                this["LoadingOrder"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the resource name.
        /// </summary>
        /// <value>
        /// The resource name.
        /// </value>
        [StringValidator(InvalidCharacters = "~!@#$%^&*()[]{}/;'\"|\\")]
        [ConfigurationProperty("ResourceName", IsRequired = true)]
        public string ResourceName
        {
            get
            {
                return (string)this["ResourceName"];
            }

            set
            {
                this["ResourceName"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the assembly.
        /// </summary>
        /// <value>
        /// The name of the assembly.
        /// </value>
        [StringValidator(InvalidCharacters = "~!@#$%^&*()[]{}/;'\"|\\")]
        [ConfigurationProperty("Assembly", IsRequired = true)]
        public string Assembly
        {
            get
            {
                return (string)this["Assembly"];
            }

            set
            {
                this["Assembly"] = value;
            }
        }
    }
}

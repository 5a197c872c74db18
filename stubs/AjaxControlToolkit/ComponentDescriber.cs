// Stand-in code for AjaxControlToolkit, written from the callers (Selvivik.Web.WebControls;
// Selvivik.TellMeMore.WebControls, .Web, .Web.Common): it turns the attributes of an extender
// or script control into what ASP.NET AJAX needs, the client component's type and
// properties/events (ScriptComponentDescriptor) and its scripts (ScriptReference).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Web.UI;

namespace AjaxControlToolkit
{
    internal static class ComponentDescriber
    {
        /// <summary>
        /// The ScriptManager of the control's page; it must be there.
        /// </summary>
        public static ScriptManager GetScriptManager(Control control)
        {
            ScriptManager scriptManager = ScriptManager.GetCurrent(control.Page);
            if (scriptManager == null)
            {
                throw new InvalidOperationException(string.Format("The control with ID '{0}' requires a ScriptManager on the page.", control.ID));
            }
            return scriptManager;
        }

        /// <summary>
        /// The client type of a component: the last [ClientScriptResource] declared on the most
        /// derived class that has one. Null when no class of the chain has one.
        /// </summary>
        public static string GetComponentType(Type type)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                object[] resources = current.GetCustomAttributes(typeof(ClientScriptResourceAttribute), false);
                if (resources.Length > 0)
                {
                    return ((ClientScriptResourceAttribute)resources[resources.Length - 1]).ComponentType;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds every public [ExtenderControlProperty] of the instance as a client property and
        /// every [ExtenderControlEvent] as a client event, named by [ClientPropertyName] or else
        /// by the property name. Null values and empty handlers are left out, so the client keeps
        /// its own defaults for them.
        /// </summary>
        public static void Describe(object instance, ScriptComponentDescriptor descriptor)
        {
            HashSet<string> described = new HashSet<string>();
            foreach (PropertyInfo property in instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                bool isProperty = Attribute.IsDefined(property, typeof(ExtenderControlPropertyAttribute), true);
                ExtenderControlEventAttribute eventAttribute = (ExtenderControlEventAttribute)Attribute.GetCustomAttribute(property, typeof(ExtenderControlEventAttribute), true);
                bool isEvent = eventAttribute != null && eventAttribute.IsEvent;
                if (!isProperty && !isEvent)
                {
                    continue;
                }

                ClientPropertyNameAttribute nameAttribute = (ClientPropertyNameAttribute)Attribute.GetCustomAttribute(property, typeof(ClientPropertyNameAttribute), true);
                string name = nameAttribute != null ? nameAttribute.PropertyName : property.Name;
                // A property redeclared with "new" is listed once per class; the most derived one
                // comes first and wins.
                if (!described.Add(name))
                {
                    continue;
                }

                object value = property.GetValue(instance, null);
                if (value == null)
                {
                    continue;
                }

                if (isEvent)
                {
                    string handler = value.ToString();
                    if (handler.Length > 0)
                    {
                        descriptor.AddEvent(name, handler);
                    }
                }
                else
                {
                    descriptor.AddProperty(name, ToClientValue(value));
                }
            }
        }

        /// <summary>
        /// Describes the control (see Describe) and, when its client state is enabled, names its
        /// client-state field to the client (ClientStateFieldID).
        /// </summary>
        public static ScriptDescriptor[] Describe(Control control, ScriptComponentDescriptor descriptor, bool enableClientState)
        {
            Describe(control, descriptor);
            if (enableClientState)
            {
                descriptor.AddProperty("ClientStateFieldID", control.ClientID + "_ClientState");
            }
            return new ScriptDescriptor[] { descriptor };
        }

        /// <summary>
        /// Renders the control's client-state field, holding what the client posted last time.
        /// </summary>
        public static void RenderClientState(Control control, HtmlTextWriter writer)
        {
            string name = control.UniqueID + "$ClientState";
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, control.ClientID + "_ClientState");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, name);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, control.Page != null && control.Page.IsPostBack ? control.Page.Request.Form[name] : string.Empty);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        /// <summary>
        /// Strings, booleans, chars, numbers and enums (as their number) go to the client as they
        /// are; any other value (such as Selvivik.Types.SelvivikId) as its invariant text.
        /// </summary>
        private static object ToClientValue(object value)
        {
            if (value is string || value is Enum || value is decimal || value.GetType().IsPrimitive)
            {
                return value;
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The scripts of a type, base classes first: for each class of the chain, the scripts of
        /// its [RequiredScript] types, then its own [ClientScriptResource] resources, taken from the
        /// assembly of the class that carries the attribute. A resource that the assembly does not
        /// embed is skipped, so a missing script does not stop the page.
        /// </summary>
        public static IEnumerable<ScriptReference> GetScriptReferences(Type type)
        {
            List<ScriptReference> references = new List<ScriptReference>();
            AddScriptReferences(type, references, new HashSet<Type>(), new HashSet<string>());
            return references;
        }

        private static void AddScriptReferences(Type type, List<ScriptReference> references, HashSet<Type> visited, HashSet<string> added)
        {
            if (!visited.Add(type))
            {
                return;
            }

            List<Type> chain = new List<Type>();
            for (Type current = type; current != null; current = current.BaseType)
            {
                chain.Insert(0, current);
            }

            foreach (Type current in chain)
            {
                foreach (RequiredScriptAttribute required in current.GetCustomAttributes(typeof(RequiredScriptAttribute), false))
                {
                    if (required.ScriptType != null)
                    {
                        AddScriptReferences(required.ScriptType, references, visited, added);
                    }
                }

                foreach (ClientScriptResourceAttribute resource in current.GetCustomAttributes(typeof(ClientScriptResourceAttribute), false))
                {
                    if (string.IsNullOrEmpty(resource.ResourcePath))
                    {
                        continue;
                    }
                    Assembly assembly = current.Assembly;
                    if (assembly.GetManifestResourceInfo(resource.ResourcePath) == null)
                    {
                        continue;
                    }
                    if (added.Add(assembly.FullName + "|" + resource.ResourcePath))
                    {
                        references.Add(new ScriptReference(resource.ResourcePath, assembly.FullName));
                    }
                }
            }
        }
    }
}

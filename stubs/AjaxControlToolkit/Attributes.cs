// Stand-in for the AjaxControlToolkit attributes, written from the callers
// (Selvivik.Web.WebControls; Selvivik.TellMeMore.WebControls, .Web, .Web.Common). They mark
// what ComponentDescriber hands to the client component.
using System;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Marks a property whose value is passed to the client component as a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ExtenderControlPropertyAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a string property that holds a client handler (a script expression that yields a
    /// function), attached to the client component as an event.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ExtenderControlEventAttribute : Attribute
    {
        private readonly bool _isEvent;

        public ExtenderControlEventAttribute()
            : this(true)
        {
        }

        public ExtenderControlEventAttribute(bool isEvent)
        {
            _isEvent = isEvent;
        }

        /// <summary>
        /// False leaves the property out of the client events.
        /// </summary>
        public bool IsEvent
        {
            get { return _isEvent; }
        }
    }

    /// <summary>
    /// The name under which a property or event reaches the client component; without it the
    /// server property name is used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ClientPropertyNameAttribute : Attribute
    {
        private readonly string _propertyName;

        public ClientPropertyNameAttribute(string propertyName)
        {
            _propertyName = propertyName;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }
    }

    /// <summary>
    /// Names the client type of the component (given to $create) and the script resource,
    /// embedded in the assembly of the attributed class, that defines it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class ClientScriptResourceAttribute : Attribute
    {
        private readonly string _componentType;
        private readonly string _resourcePath;

        public ClientScriptResourceAttribute(string componentType, string resourcePath)
        {
            _componentType = componentType;
            _resourcePath = resourcePath;
        }

        public string ComponentType
        {
            get { return _componentType; }
        }

        public string ResourcePath
        {
            get { return _resourcePath; }
        }
    }

    /// <summary>
    /// Asks for the script resources of another type to be loaded before those of the attributed
    /// class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequiredScriptAttribute : Attribute
    {
        private readonly Type _scriptType;

        public RequiredScriptAttribute(Type scriptType)
        {
            _scriptType = scriptType;
        }

        public Type ScriptType
        {
            get { return _scriptType; }
        }
    }
}

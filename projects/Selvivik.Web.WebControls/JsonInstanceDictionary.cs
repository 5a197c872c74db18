using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// The json instance dictionary.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [Serializable]
    public class JsonInstanceDictionary : Dictionary<string, object>
    {
        #region Public Methods

            /// <summary>
        /// Add a property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="propertyValue">Property value.</param>
        public void AddProperty(string propertyName, object propertyValue)
        {
            // Adding an existing name replaces its value instead of throwing, unlike
            // Dictionary.Add.
            if (this.ContainsKey(propertyName))
            {
                this[propertyName] = propertyValue;
            }
            else
            {
                this.Add(propertyName, propertyValue);
            }
        }

        /// <summary>
        /// Remove a property.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        public void RemoveProperty(string propertyName)
        {
            if (this.ContainsKey(propertyName))
            {
                this.Remove(propertyName);
            }
        }

        /// <summary>
        /// To json.
        /// </summary>
        /// <returns>Json string.</returns>
        public override string ToString()
        {
            return ToJson();
        }

        /// <summary>
        /// Get json.
        /// </summary>
        /// <returns>Json string.</returns>
        public string GetJson()
        {
            return ToJson();
        }
        #endregion

        #region Non-Public Methods
        /// <summary>
        /// To json.
        /// </summary>
        /// <returns>Json string.</returns>
        private string ToJson()
        {
            // Values must be serializable by JavaScriptSerializer; circular references make
            // Serialize throw.
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            return serializer.Serialize(this);
        }
        #endregion 
    }
}

/*
 * Maps each DocumentationType to an inner string-to-string dictionary and adds nothing beyond the
 * base Dictionary behaviour.
 */
namespace Selvivik.TellMeMore.BusinessData.Product
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
   
    [Serializable()]
    [DataContract()]
    public class ProductDocumentationDictionary : Dictionary<DocumentationType, Dictionary<string, string>>
    {        
        #region Constructors

        public ProductDocumentationDictionary()
            : base()
        {
        }

        /// <summary>
        /// A Serializable Dictionary subclass needs this constructor for binary deserialization:
        /// the runtime calls it so the base class can rebuild the saved entries.
        /// </summary>
        protected ProductDocumentationDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}

/*
 * Serializable dictionary from a string key to an ordered collection of strings. It can be created
 * only inside this assembly, either empty or filled from an existing dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.Cache.Resources
{
    /// <summary>
    /// Fallback languages in cache: for each language, its ordered list of fallback languages.
    /// </summary>
    [Serializable]
    public class FallbackLanguageDictionary : Dictionary<string, Collection<string>>
    {
        internal FallbackLanguageDictionary()
        {
        }

        /// <summary>
        /// Copies the entries of elements using the default comparer. The inner collections are
        /// shared, not cloned, and a null argument throws ArgumentNullException.
        /// </summary>
        internal FallbackLanguageDictionary(Dictionary<string, Collection<string>> elements)
            : base(elements)
        {
        }

        protected FallbackLanguageDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Delegates to Dictionary serialization unchanged, behind a LinkDemand for
        /// SerializationFormatter permission.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}

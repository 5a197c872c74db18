using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Selvivik.TellMeMore.Resources.Types;

namespace Selvivik.TellMeMore.Cache.Resources
{
    /// <summary>
    /// Language independent resource ids in cache: resource number to resource name.
    /// </summary>
    [Serializable]
    public class LanNumberDictionary : Dictionary<int, string>
    {
        internal LanNumberDictionary()
        {
        }

        /// <summary>
        /// Builds the dictionary from the elements of the global ids file, where each element holds
        /// the resource name and, as its value, the resource number.
        /// </summary>
        internal LanNumberDictionary(List<ResourceElement> collection)
        {
            if (collection != null && collection.Count > 0)
            {
                for (int i = 0; i < collection.Count; i++)
                {
                    this.Add(int.Parse(collection[i].Value, CultureInfo.InvariantCulture), collection[i].Name);
                }
            }
        }

        protected LanNumberDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}

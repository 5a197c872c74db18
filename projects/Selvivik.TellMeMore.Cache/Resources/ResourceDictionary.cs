using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Selvivik.TellMeMore.Resources.Types;
using PublicDomain;


namespace Selvivik.TellMeMore.Cache.Resources
{
  /// <summary>
  /// ResourceDictionary Class.
  /// dictionary for keeping the resources
  /// </summary>
  [Serializable()]
  public class ResourceDictionary : Dictionary<string, string>
    {
      private DateTime _lastAccess;

      /// <summary>
      /// Constructor
      /// </summary>
      public ResourceDictionary()
        {
          // LastAccess starts at creation time, so a dictionary that is never read still expires
          // one interval after it was built.
          _lastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="collection">Collection of Resources to add to the dictionary</param>
      [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Design choice for the cache to use List only with a Deserialize Class")]
      public ResourceDictionary(List <ResourceElement> collection)
        {
          // A null or empty list gives an empty dictionary. A duplicate Name makes Add throw, so
          // the list must hold unique names.
          if (collection != null && collection.Count > 0)
            {
              for (int i = 0; i< collection.Count; i++)
                {
                  this.Add(collection[i].Name, collection[i].Value);
                }
            }
          _lastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }

      /// <summary>
      /// Internal method to Dictionary.Serializable
      /// </summary>
      /// <param name="info">Serialization info</param>
      /// <param name="context">Serialization context</param>
      protected ResourceDictionary(SerializationInfo info, StreamingContext context)
        : base(info, context)
        {
        }

      /// <summary>
      /// Gets LastAccess property.
      /// Date of the last access to the resource
      /// </summary>
      public DateTime LastAccess
        {
          get { return _lastAccess; }
          set { _lastAccess = value; }
        }

      /// <summary>
      /// Internal method to Dictionary.Serializable.
      /// </summary>
      /// <param name="info">Serialization Information</param>
      /// <param name="context">Serialization context</param>
      [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
          base.GetObjectData(info, context);
        }
    }
}

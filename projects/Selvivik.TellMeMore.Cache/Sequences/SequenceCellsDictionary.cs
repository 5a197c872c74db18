using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Selvivik.Types;
using PublicDomain;


namespace Selvivik.TellMeMore.Cache.Sequences
{
  /// <summary>
  /// Dictionary class to cache a Sequence instance.
  /// dictionary for keeping the Sequence Instances
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Impacts in the Configuration file.")]
  public class SequenceCellsDictionary : Dictionary<SelvivikId, CellDictionary>
    {
      private DateTime _lastCleanUp;
      private bool _processingCleanUp;

      /// <summary>
      /// Gets LastCleanUp property.
      /// </summary>
      internal DateTime LastCleanUp
        {
          get { return _lastCleanUp; }
          set { _lastCleanUp = value; }
        }

      /// <summary>
      /// Gets ProcessingCleanUp property.
      /// </summary>
      internal bool ProcessingCleanUp
        {
          get { return _processingCleanUp; }
          set { _processingCleanUp = value; }
        }

      /// <summary>
      /// Constructor
      /// </summary>      
      internal SequenceCellsDictionary()
        {
          // The clean-up clock starts when the dictionary is built, so the first clean-up is due
          // one interval later.
          _lastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }

      /// <summary>
      /// Internal method to Dictionary.Serializeble.
      /// </summary>
      /// <param name="info">Serialization Information</param>
      /// <param name="context">Serialization context</param>
      protected SequenceCellsDictionary(SerializationInfo info, StreamingContext context)
        : base(info, context)
        {
        }

      /// <summary>
      /// Internal method to Dictionary.Serializeble.
      /// </summary>
      /// <param name="info">Serialization Information</param> 
      /// <param name="context">Serialization context</param>
      [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
          base.GetObjectData(info, context);
        }

      /// <summary>
      /// Method to copuy the cache
      /// </summary>
      /// <param name="array">Array to Copy</param>
      /// <param name="index">Index where to start the copy.</param>
      public void CopyTo(OrderedDictionary[] array, int index)
        {
          // The cells are held in plain dictionaries, so each sequence's cells are copied into an
          // ordered dictionary of their own.
          foreach (CellDictionary cells in this.Values)
            {
              OrderedDictionary copy = new OrderedDictionary();
              foreach (DictionaryEntry cell in (IDictionary)cells)
                {
                  copy.Add(cell.Key, cell.Value);
                }
              array[index++] = copy;
            }
        }
    }
}

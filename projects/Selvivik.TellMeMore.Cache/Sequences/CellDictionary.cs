using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using System;
using System.Collections.Generic;
using PublicDomain;


namespace Selvivik.TellMeMore.Cache.Sequences
{
  /// <summary>
  /// Dictionary of cells by cell id.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Impacts in the Configuration file.")]
  public class CellDictionary : Dictionary<SelvivikId, Cell>
    {
      private DateTime _lastAccess;

      /// <summary>
      /// Date of the last acccess to this sequence instance.
      /// </summary>
      public DateTime LastAccess
        {
          get { return _lastAccess; }
          set { _lastAccess = value; }
        }

      /// <summary>
      /// Constructor
      /// </summary>
      public CellDictionary()
        {
          _lastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="cells">cells to add</param>
      public CellDictionary(Collection<Cell> cells)
        {
          // A null collection throws here. Cells with the same Id make Add throw, so each Id must
          // be unique within a sequence.
          for (int i = 0; i < cells.Count; i++)
            {
              this.Add(cells[i].Id, cells[i]);
            }
          // The access time is taken after the cells are added, so expiry is counted from when the
          // dictionary is ready.
          _lastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
        }
    }
}

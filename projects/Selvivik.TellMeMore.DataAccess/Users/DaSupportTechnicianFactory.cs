/*
 * Creates DaSupportTechnician instances behind the IDaSupportTechnician interface, keeping the
 * internal class out of reach elsewhere; each overload forwards its argument to the matching
 * constructor.
 */
using System.Data.Common;

using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.Users
  {
  #region DaSupportTechnicianFactory

  public static class DaSupportTechnicianFactory
    {
    public static IDaSupportTechnician CreateFactory()
      {
      return new DaSupportTechnician();
      }

    public static IDaSupportTechnician CreateFactory(bool needTransaction)
      {
      return new DaSupportTechnician(needTransaction);
      }

    public static IDaSupportTechnician CreateFactory(DbTransaction reusableTransaction)
      {
      return new DaSupportTechnician(reusableTransaction);
      }

    }

  #endregion
  }

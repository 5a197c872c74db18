/*
 * Pairs an activity's SelvivikId with its ActivityType so both travel together through export
 * code; the constructor sets both, and either can be replaced later through its property.
 */
#region Using Directives

using Selvivik.Types;
using Selvivik.TellMeMore.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessData.Export 
{
  public class ActivityInformation
  {
    #region Properties

    private SelvivikId _id;

    public SelvivikId Id
    {
      get { return _id; }
      set { _id = value; }
    }

    private ActivityType _type;
    public ActivityType Type
    {
      get { return _type; }
      set { _type = value; }
    }

    #endregion

    #region Constructor

    public ActivityInformation(SelvivikId activityId, ActivityType type)
    {
      _id = activityId;
      _type = type;
    }

    #endregion
  }
}

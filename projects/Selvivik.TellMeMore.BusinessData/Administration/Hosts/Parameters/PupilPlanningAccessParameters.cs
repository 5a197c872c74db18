namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    /// <summary>
    /// Represents the parameters for the access to pupils planning.
    /// </summary>
    public class PupilPlanningAccessParameters
    {
    }
}

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    /// <summary>
    /// Represents the access parameters to the Pupil's podium.
    /// </summary>
    public class PupilPodiumAccessParameters
    {
    }
}

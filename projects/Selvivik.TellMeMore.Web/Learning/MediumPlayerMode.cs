namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Media kind given as the second argument of the client call vp_setData:
    /// 1 with a video URL, 3 with a picture URL.
    /// </summary>
    public enum MediumPlayerMode
    {
        MEDIUM_PLAYER_MODE_AUTOMATIC = 1,
        MEDIUM_PLAYER_MODE_IMAGE = 3
    }
}

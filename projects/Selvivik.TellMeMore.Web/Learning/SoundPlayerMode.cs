namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Play mode given as the second argument of the client call sp_play.
    /// </summary>
    public enum SoundPlayerMode
    {
        SOUND_PLAYER_MODE_PLAY_AND_STOP = 0
    }
}

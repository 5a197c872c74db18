using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of media of the content.
    /// </summary>
    [Serializable]
    public enum MediumType
    {
        Undefined = 0,
        Animation = 1,
        Audio = 2,
        AudioVideo = 3,
        Background = 4,
        Flash = 5,
        Image = 6,
        NormalImage = 7,
        Picture = 8,
        PrimaryWAV = 9,
        SOUND = 10,
        Sound = 11,
        Text = 12,
        Video = 13
    }
}
#endregion

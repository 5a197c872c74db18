/*
 * Enumerates two medium file formats, Ogg and Wav.
 */
namespace Selvivik.TellMeMore.ContentAccess.Export
{
    internal enum MediumFileType
    {
        Ogg,
        Wav,
    }
}

/*
 * Declares Win32 interop for the export namespace, here only GetShortPathName from kernel32.
 */
namespace Selvivik.TellMeMore.ContentAccess.Export
{
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// GetShortPathName writes the short form of an existing path into the StringBuilder and
    /// returns its length, the needed size if buffer is too small, or zero on failure.
    /// </summary>
    internal static class NativeMethods
    {
        #region DllImports

        //-----------------------------------------------------------------------------
        // DllImports
        //-----------------------------------------------------------------------------

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern uint GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string longPath, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortPath, uint buffer);

        //-----------------------------------------------------------------------------
        #endregion
    }
}

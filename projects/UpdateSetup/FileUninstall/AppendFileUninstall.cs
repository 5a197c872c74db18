/*
 * Wraps three functions exported by the native library AppendUninstallFile.dll so managed code can
 * load an uninstall file, add a file or directory entry, and save it again. Each instance method
 * passes its string straight to the matching static import and returns the result unchanged. The
 * instance keeps no fields, so any data carried from one call to the next is held inside the
 * native library.
 */
using System;
using System.Runtime.InteropServices;

namespace FileUninstall
{
    public class AppendFileUninstall
    {
        public AppendFileUninstall()
        {

        }
        public Boolean LoadUninstallFile(String strUninstallFileName)
        {
            return AppendUninstallfileNativeMethods.LoadUninstallFile(strUninstallFileName);
        }
        public Boolean AddFileAndDirectory(String strFile)
        {
            return AppendUninstallfileNativeMethods.AddFileAndDirectory(strFile);
        }
        public Boolean SaveUninstallFile(String strUninstallFileName)
        {
            return AppendUninstallfileNativeMethods.SaveUninstallFile(strUninstallFileName);
        }
        /// <summary>
        /// Each import sends its string as a null-terminated UTF-16 pointer and reads the native
        /// result as one byte, where nonzero means true.
        /// </summary>
        public static class AppendUninstallfileNativeMethods
        {
            /// <summary>
            /// BestFitMapping and ThrowOnUnmappableChar control ANSI conversion, which the LPWStr
            /// parameter does not use.
            /// </summary>
            [DllImport("AppendUninstallFile.dll", EntryPoint = "LoadUninstallFile", BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.U1)]
            internal static extern Boolean LoadUninstallFile(
            [MarshalAs(UnmanagedType.LPWStr)] 
            String strUninstallFileName);

            [DllImport("AppendUninstallFile.dll", EntryPoint = "AddFileAndDirectory", BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.U1)]
            internal static extern Boolean AddFileAndDirectory(
            [MarshalAs(UnmanagedType.LPWStr)] 
            String strFile);

            [DllImport("AppendUninstallFile.dll", EntryPoint = "SaveUninstallFile", BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.U1)]
            internal static extern Boolean SaveUninstallFile(
            [MarshalAs(UnmanagedType.LPWStr)]
            String strUninstallFile);
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace CaldeVan
{
    /// <summary>
    /// Text handed back by Reco\EvtaFen.dll (GetRecoDataUrl): a native UTF-16 buffer and its length
    /// in characters, released by FreeDataString.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct DataString
    {
        public IntPtr Data;
        public uint Length;
    }
}

/*
 * Declares entry points in a native library loaded by the relative path Reco\EvtaFen.dll. Each
 * bool result is marshaled as a one-byte value. A DataString filled by GetRecoDataUrl is passed
 * back by reference to FreeDataString to be released.
 */
using System.Runtime.InteropServices;

namespace CaldeVan
{
    static class NativeMethods
    {
		//Prototype des fonctions utilisées
		[DllImport("Reco\\EvtaFen.dll", CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.U1)] 
		public static extern bool DecompressCabFile(string strCabFile);

		[DllImport("Reco\\EvtaFen.dll")]
		[return: MarshalAs(UnmanagedType.U1)] 
		public static extern bool IsDisciplineExist(uint idDiscipline);

		[DllImport("Reco\\EvtaFen.dll")]
		[return: MarshalAs(UnmanagedType.U1)] 
		public static extern bool GetRecoDataUrl(uint idDiscipline, ref DataString pDataString);

		[DllImport("Reco\\EvtaFen.dll")]
		public static extern void FreeDataString(ref DataString pDataString);

		[DllImport("Reco\\EvtaFen.dll")]
		[return: MarshalAs(UnmanagedType.U1)] 
		public static extern bool IsRecoBaseFilesInstalled();
    }
}

/*
 * Declares the exported functions of the native library ConjuAME.cdll for calls through P/Invoke.
 * A verb goes in as UTF-16 text, while the language name and the lists of modes and tenses come
 * back as ANSI text written into a StringBuilder that the caller supplies and sizes, since no
 * buffer length is passed. The query calls nest: a person count, a form count per person, an
 * element count per person and form, then accessors that take all three indices. None of these
 * takes a verb, so they read state kept inside the native library, which makes them depend on
 * earlier calls.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace ConjugationLibrary
{
    internal static class AmeNativeMethods
    {
        [DllImport("ConjuAME.cdll")]
        internal static extern uint ConjuGetVersionNumber();
        /// <summary>
        /// Best-fit mapping is off and ThrowOnUnmappableChar is on, so text that the ANSI code page
        /// cannot represent raises an ArgumentException during marshalling instead of being
        /// replaced by a look-alike character.
        /// </summary>
        [DllImport("ConjuAME.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue([MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);
        /// <summary>
        /// U1 reads the result as one byte, with nonzero meaning true; the default bool marshalling
        /// would expect a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("ConjuAME.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuConjugable([MarshalAs(UnmanagedType.LPWStr)] string verbe);
        [DllImport("ConjuAME.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes([MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
        [DllImport("ConjuAME.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode, [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);

        [DllImport("ConjuAME.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuConjugue([MarshalAs(UnmanagedType.LPWStr)] string verbe,
            int voix, int mode, int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);
        [DllImport("ConjuAME.cdll")]
        internal static extern uint ConjuNombrePersonnes();
        [DllImport("ConjuAME.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);
        [DllImport("ConjuAME.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne, uint posForme);
        [DllImport("ConjuAME.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine([MarshalAs(UnmanagedType.LPWStr)] StringBuilder element,
            uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuAME.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuAME.cdll")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuAccesElementEspaceApres(uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuAME.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();

        [DllImport("ConjuAME.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums([MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);
        [DllImport("ConjuAME.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums([MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

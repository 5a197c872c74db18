/*
 * Binds the same set of exported functions to the native library ConjuESP.cdll, and a missing file
 * or export surfaces as an exception at the first call rather than at load. A caller conjugates
 * with ConjuConjugue and then walks the result by person, form and element through position-only
 * calls. The version and counting calls return uint, so callers working with int convert them.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace ConjugationLibrary
{
    internal static class EspNativeMethods
    {
        [DllImport("ConjuESP.cdll")]
        internal static extern uint ConjuGetVersionNumber();
        /// <summary>
        /// LPStr makes the StringBuilder an ANSI buffer that the native side writes into, and its
        /// capacity must cover the whole text plus terminator; ThrowOnUnmappableChar raises an
        /// exception for a character with no ANSI equivalent instead of substituting a best-fit
        /// one.
        /// </summary>
        [DllImport("ConjuESP.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);
        [DllImport("ConjuESP.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugable(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe);
        [DllImport("ConjuESP.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
        /// <summary>
        /// mode comes first here but last in ConjuEnumereTempsEnums, so each call must follow its
        /// own declaration's argument order.
        /// </summary>
        [DllImport("ConjuESP.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);
        [DllImport("ConjuESP.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugue(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe, int voix, int mode,
            int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);
        [DllImport("ConjuESP.cdll")]
        internal static extern uint ConjuNombrePersonnes();
        [DllImport("ConjuESP.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);
        [DllImport("ConjuESP.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne, uint posForme);
        /// <summary>
        /// The element text comes back as UTF-16 through LPWStr, so no ANSI conversion applies to
        /// it, unlike the mode and tense buffers.
        /// </summary>
        [DllImport("ConjuESP.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder element, uint posPersonne,
            uint posForme, uint posElement);
        [DllImport("ConjuESP.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(uint posPersonne,
            uint posForme, uint posElement);
        [DllImport("ConjuESP.cdll")]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuAccesElementEspaceApres(uint posPersonne,
            uint posForme, uint posElement);
        [DllImport("ConjuESP.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();
        [DllImport("ConjuESP.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);
        [DllImport("ConjuESP.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

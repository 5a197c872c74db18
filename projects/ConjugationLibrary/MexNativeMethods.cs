/*
 * Declares the ConjuMEX.cdll imports, which match the other language bindings export for export,
 * so one caller can drive any of these libraries in the same way. ConjuConjugue must run first,
 * and then the count and access calls read its result from the native side by position. Text
 * results come back through caller-sized StringBuilder buffers: ANSI for the version and
 * enumeration text, and UTF-16 for element strings.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace ConjugationLibrary
{
    internal static class MexNativeMethods
    {
        [DllImport("ConjuMEX.cdll")]
        internal static extern uint ConjuGetVersionNumber();
        [DllImport("ConjuMEX.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);
        /// <summary>
        /// BestFitMapping is off and ThrowOnUnmappableChar is on, but the verb goes as UTF-16
        /// through LPWStr, so no ANSI conversion occurs on it.
        /// </summary>
        [DllImport("ConjuMEX.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugable(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe);
        [DllImport("ConjuMEX.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
        [DllImport("ConjuMEX.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);
        /// <summary>
        /// A false result, carried as one byte, means no conjugation was produced, so the element
        /// calls should not be relied on after it.
        /// </summary>
        [DllImport("ConjuMEX.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugue(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe, int voix, int mode,
            int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);
        [DllImport("ConjuMEX.cdll")]
        internal static extern uint ConjuNombrePersonnes();
        [DllImport("ConjuMEX.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);
        [DllImport("ConjuMEX.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne, uint posForme);
        [DllImport("ConjuMEX.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder element, uint posPersonne,
            uint posForme, uint posElement);
        [DllImport("ConjuMEX.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(uint posPersonne,
            uint posForme, uint posElement);
        /// <summary>
        /// Returned as a one-byte bool that tells the caller whether to insert a space after this
        /// element when joining a form.
        /// </summary>
        [DllImport("ConjuMEX.cdll")]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuAccesElementEspaceApres(uint posPersonne,
            uint posForme, uint posElement);
        [DllImport("ConjuMEX.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();
        [DllImport("ConjuMEX.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);
        /// <summary>
        /// This call fills the buffer with the mode identifiers as text, which the caller has to
        /// parse.
        /// </summary>
        [DllImport("ConjuMEX.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

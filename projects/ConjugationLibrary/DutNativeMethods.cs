/*
 * Declares the P/Invoke entry points of the native library ConjuDUT.cdll, which the runtime loads
 * on the first call to any of them. ConjuConjugue computes a conjugation. The counting and access
 * calls take only person, form and element positions and no verb, so they read a result held on
 * the native side and belong after ConjuConjugue. The calls that produce text fill a
 * caller-supplied StringBuilder instead of returning a string, so the caller must size each buffer
 * first.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace ConjugationLibrary
{
    internal static class DutNativeMethods
    {
        [DllImport("ConjuDUT.cdll")]
        internal static extern uint ConjuGetVersionNumber();
        [DllImport("ConjuDUT.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);
        /// <summary>
        /// I1 marshals the result as a single byte to match a one-byte native bool; without it the
        /// default four-byte BOOL layout would be assumed.
        /// </summary>
        [DllImport("ConjuDUT.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugable(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe);
        [DllImport("ConjuDUT.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
        [DllImport("ConjuDUT.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);
        /// <summary>
        /// The two enums cross as their int values in declaration order, so ImposeAuxiDefaut and
        /// ImposeReguDefaut each pass 2; reordering their members changes what the native side
        /// receives.
        /// </summary>
        [DllImport("ConjuDUT.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugue(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe, int voix, int mode,
            int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);
        [DllImport("ConjuDUT.cdll")]
        internal static extern uint ConjuNombrePersonnes();
        [DllImport("ConjuDUT.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);
        [DllImport("ConjuDUT.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne, uint posForme);
        [DllImport("ConjuDUT.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder element, uint posPersonne, 
            uint posForme, uint posElement);
        [DllImport("ConjuDUT.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(uint posPersonne, 
            uint posForme, uint posElement);
        [DllImport("ConjuDUT.cdll")]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuAccesElementEspaceApres(uint posPersonne, 
            uint posForme, uint posElement);
        [DllImport("ConjuDUT.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();
        [DllImport("ConjuDUT.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);
        [DllImport("ConjuDUT.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

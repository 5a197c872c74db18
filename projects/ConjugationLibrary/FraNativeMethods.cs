/*
 * Maps the shared conjugation API onto the native library ConjuFRA.cdll, using the platform's
 * default calling convention for every export. ConjuConjugue computes a result, and the
 * position-only count and access calls that follow read that result from the native side.
 * ConjuNombrePersonnes bounds the person index, ConjuNombreFormes bounds the form index for one
 * person, and ConjuNombreElements bounds the element index for one person and form.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace ConjugationLibrary
{
    internal static class FraNativeMethods
    {
        [DllImport("ConjuFRA.cdll")]
        internal static extern uint ConjuGetVersionNumber();
        /// <summary>
        /// The native side writes the language name into this buffer, so the caller sets its
        /// capacity before the call.
        /// </summary>
        [DllImport("ConjuFRA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);
        [DllImport("ConjuFRA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugable(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe);
        [DllImport("ConjuFRA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
        [DllImport("ConjuFRA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);
        /// <summary>
        /// voix, mode and temps are plain ints with no managed validation; the Flag parameter is
        /// passed through unchanged.
        /// </summary>
        [DllImport("ConjuFRA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugue(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe, int voix, int mode,
            int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);
        [DllImport("ConjuFRA.cdll")]
        internal static extern uint ConjuNombrePersonnes();
        [DllImport("ConjuFRA.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);
        /// <summary>
        /// Positions are unsigned, so a negative int index cast without checking wraps to a very
        /// large value, for example -1 becomes 4294967295.
        /// </summary>
        [DllImport("ConjuFRA.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne, uint posForme);
        [DllImport("ConjuFRA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder element, uint posPersonne,
            uint posForme, uint posElement);
        [DllImport("ConjuFRA.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(uint posPersonne,
            uint posForme, uint posElement);
        [DllImport("ConjuFRA.cdll")]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuAccesElementEspaceApres(uint posPersonne,
            uint posForme, uint posElement);
        /// <summary>
        /// Returned by value, so the layout of the managed ConjuSpecialInformation type must match
        /// the native return type.
        /// </summary>
        [DllImport("ConjuFRA.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();
        [DllImport("ConjuFRA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);
        [DllImport("ConjuFRA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

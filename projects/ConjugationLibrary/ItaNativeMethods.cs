/*
 * Declares the ConjuITA.cdll imports with the same signatures as the other language bindings. A
 * conjugation is computed once by ConjuConjugue and then read through calls that take only
 * unsigned person, form and element positions. The enumeration calls that return modes and tenses
 * as names or as identifiers write ANSI text into StringBuilder buffers whose capacity the caller
 * supplies.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace ConjugationLibrary
{
	internal static class ItaNativeMethods
	{
        [DllImport("ConjuITA.cdll")]
        internal static extern uint ConjuGetVersionNumber();
        [DllImport("ConjuITA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);
        /// <summary>
        /// The verb crosses as UTF-16 through LPWStr, and the bool result is read as one byte
        /// because of I1.
        /// </summary>
        [DllImport("ConjuITA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugable(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe);
        [DllImport("ConjuITA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
        [DllImport("ConjuITA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);
        /// <summary>
        /// ImposeConjuAuxi and ImposeConjuRegu are passed as their int values, for example
        /// ImposeSeparable as 4, so the order of their members must match what the native side
        /// expects.
        /// </summary>
        [DllImport("ConjuITA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuConjugue(
            [MarshalAs(UnmanagedType.LPWStr)] string verbe, int voix, int mode,
            int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);
        [DllImport("ConjuITA.cdll")]
        internal static extern uint ConjuNombrePersonnes();
        [DllImport("ConjuITA.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);
        /// <summary>
        /// The count is for one person and one form, so both positions must lie within the ranges
        /// given by ConjuNombrePersonnes and ConjuNombreFormes.
        /// </summary>
        [DllImport("ConjuITA.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne,
          uint posForme);
        [DllImport("ConjuITA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder element,
            uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuITA.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(
            uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuITA.cdll")]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ConjuAccesElementEspaceApres(
            uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuITA.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();
        /// <summary>
        /// The buffer comes before mode here, the reverse of ConjuEnumereTemps.
        /// </summary>
        [DllImport("ConjuITA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);
        [DllImport("ConjuITA.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

/*
 * Binds the functions exported by ConjuANG.cdll with the same signatures as the other language
 * bindings, so a caller can run the same sequence of calls against each library. The library is
 * loaded on the first call, so a missing file or a missing export surfaces then as
 * DllNotFoundException or EntryPointNotFoundException rather than at startup. Enum parameters and
 * returns are marshalled as their underlying integer values, so the native side must use the same
 * numbering as the managed enums.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace ConjugationLibrary
{
    internal static class AngNativeMethods
    {
        [DllImport("ConjuANG.cdll")]
        internal static extern uint ConjuGetVersionNumber();
        [DllImport("ConjuANG.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue([MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);
        [DllImport("ConjuANG.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuConjugable([MarshalAs(UnmanagedType.LPWStr)] string verbe);
        [DllImport("ConjuANG.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes([MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
        [DllImport("ConjuANG.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode, [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);

        [DllImport("ConjuANG.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuConjugue([MarshalAs(UnmanagedType.LPWStr)] string verbe,
            int voix, int mode, int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);
        [DllImport("ConjuANG.cdll")]
        internal static extern uint ConjuNombrePersonnes();
        [DllImport("ConjuANG.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);
        [DllImport("ConjuANG.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne, uint posForme);
        /// <summary>
        /// The element text comes back as UTF-16 into the StringBuilder, unlike the ANSI lists
        /// above; its capacity must already hold the longest element because no length is passed.
        /// </summary>
        [DllImport("ConjuANG.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine([MarshalAs(UnmanagedType.LPWStr)] StringBuilder element,
            uint posPersonne, uint posForme, uint posElement);
        /// <summary>
        /// The returned integer maps to ConjuTypeRenvoi by position, so for example 0 is
        /// FormeFlechie and 3 is Ponctuation.
        /// </summary>
        [DllImport("ConjuANG.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuANG.cdll")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuAccesElementEspaceApres(uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuANG.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();

        [DllImport("ConjuANG.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums([MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);
        [DllImport("ConjuANG.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums([MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

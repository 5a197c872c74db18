/*
 * Wraps the native library ConjuARB.cdll in static extern declarations that the marshaller binds
 * by exported name and parameter position. The declarations fall into three groups: version and
 * language queries, mode and tense enumeration keyed by an int mode, and a conjugation call
 * followed by count and accessor calls indexed by person, form and element. The counts and
 * accessors carry no verb, so their answers depend on whatever the native library holds from a
 * prior call.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace ConjugationLibrary
{
    internal static class ArbNativeMethods
    {
        [DllImport("ConjuARB.cdll")]
        internal static extern uint ConjuGetVersionNumber();
        [DllImport("ConjuARB.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue([MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);
        [DllImport("ConjuARB.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuConjugable([MarshalAs(UnmanagedType.LPWStr)] string verbe);
        [DllImport("ConjuARB.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes([MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
        [DllImport("ConjuARB.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode, [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);

        [DllImport("ConjuARB.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuConjugue([MarshalAs(UnmanagedType.LPWStr)] string verbe,
            int voix, int mode, int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);
        [DllImport("ConjuARB.cdll")]
        internal static extern uint ConjuNombrePersonnes();
        [DllImport("ConjuARB.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);
        [DllImport("ConjuARB.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne, uint posForme);
        [DllImport("ConjuARB.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine([MarshalAs(UnmanagedType.LPWStr)] StringBuilder element,
            uint posPersonne, uint posForme, uint posElement);
        [DllImport("ConjuARB.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(uint posPersonne, uint posForme, uint posElement);
        /// <summary>
        /// This bool is read as one byte through U1, like the other bool results here.
        /// </summary>
        [DllImport("ConjuARB.cdll")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuAccesElementEspaceApres(uint posPersonne, uint posForme, uint posElement);
        /// <summary>
        /// The result maps to ConjuSpecialInformation by position: 0 is Auxiliaire and 8 is
        /// Inconnu.
        /// </summary>
        [DllImport("ConjuARB.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();

        /// <summary>
        /// ConjuEnumereTempsEnums takes the buffer first and the mode second, the reverse of
        /// ConjuEnumereTemps; arguments bind by position, so swapping them would pass the mode into
        /// the buffer slot.
        /// </summary>
        [DllImport("ConjuARB.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums([MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);
        [DllImport("ConjuARB.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums([MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

/*
 * Declares the P/Invoke entry points of the ConjuALL.cdll native library that AllConjugationTool
 * calls. The language name and the mode and tense lists come back as ANSI text in caller-supplied
 * StringBuilder buffers. Verbs go in as UTF-16 wide strings, and element text comes out in the
 * same form. Booleans are marshaled as single bytes, and positions and counts are unsigned 32-bit
 * integers.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace ConjugationLibrary {
    static class AllNativeMethods {
        [DllImport("ConjuALL.cdll")]
        internal static extern uint ConjuGetVersionNumber();

        /// <summary>
        /// With BestFitMapping off and ThrowOnUnmappableChar on, the marshaler throws on a
        /// character that has no exact ANSI equivalent instead of substituting a look-alike.
        /// </summary>
        [DllImport("ConjuALL.cdll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuGetLangue([MarshalAs(UnmanagedType.LPStr)] StringBuilder lang);

        /// <summary>
        /// U1 reads the return value as one byte, where the default bool marshaling expects a
        /// four-byte value.
        /// </summary>
        [DllImport("ConjuALL.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuConjugable([MarshalAs(UnmanagedType.LPWStr)] string verbe);

        [DllImport("ConjuALL.cdll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModes([MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);

        [DllImport("ConjuALL.cdll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTemps(int mode, [MarshalAs(UnmanagedType.LPStr)] StringBuilder temps);

        [DllImport("ConjuALL.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuConjugue([MarshalAs(UnmanagedType.LPWStr)] string verbe, int voix, int mode, int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int Flag);

        [DllImport("ConjuALL.cdll")]
        internal static extern uint ConjuNombrePersonnes();

        [DllImport("ConjuALL.cdll")]
        internal static extern uint ConjuNombreFormes(uint posPersonne);

        [DllImport("ConjuALL.cdll")]
        internal static extern uint ConjuNombreElements(uint posPersonne, uint posForme);

        /// <summary>
        /// This buffer is LPWStr, so element text is UTF-16, unlike the ANSI list buffers.
        /// </summary>
        [DllImport("ConjuALL.cdll", BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuAccesElementChaine([MarshalAs(UnmanagedType.LPWStr)] StringBuilder element, uint posPersonne, uint posForme, uint posElement);

        [DllImport("ConjuALL.cdll")]
        internal static extern ConjuTypeRenvoi ConjuAccesElementType(uint posPersonne, uint posForme, uint posElement);

        [DllImport("ConjuALL.cdll")]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ConjuAccesElementEspaceApres(uint posPersonne, uint posForme, uint posElement);

        [DllImport("ConjuALL.cdll")]
        internal static extern ConjuSpecialInformation ConjuSpecialInformation();

        /// <summary>
        /// The buffer comes before the mode here, the reverse of ConjuEnumereTemps, and the managed
        /// order has to match the native signature.
        /// </summary>
        [DllImport("ConjuALL.cdll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereTempsEnums([MarshalAs(UnmanagedType.LPStr)] StringBuilder temps, int mode);

        [DllImport("ConjuALL.cdll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void ConjuEnumereModesEnums([MarshalAs(UnmanagedType.LPStr)] StringBuilder mode);
    }
}

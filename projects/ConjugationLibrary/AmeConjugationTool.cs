/*
 * Implements IConjugationTool by forwarding each operation to the corresponding AmeNativeMethods
 * function. Every text query allocates its own 500-character StringBuilder for the native side to
 * fill. Pipe-delimited results become collections of strings, or of integers after parsing.
 * Indices are cast to uint on the way in and counts to int on the way out. No state is held here
 * between calls.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace ConjugationLibrary {
    class AmeConjugationTool: IConjugationTool {
        #region IConjugationTool Members

        public int VersionNumber() {
            return (int)AmeNativeMethods.ConjuGetVersionNumber();
        }

        public string Language() {
            // The native function fills this 500-capacity buffer, and ToString copies out whatever
            // it wrote.
            StringBuilder lang = new StringBuilder(500);
            AmeNativeMethods.ConjuGetLangue(lang);
            return lang.ToString();
        }

        public bool CanBeConjugated(string verbe) {
            return AmeNativeMethods.ConjuConjugable(verbe);
        }

        public Collection<string> Modes() {
            StringBuilder mode = new StringBuilder(500);
            AmeNativeMethods.ConjuEnumereModes(mode);

            string strMode = mode.ToString();
            Collection<string> modes = new Collection<string>();
            if (strMode != null) {
                // RemoveEmptyEntries discards the blanks left by doubled or trailing separators:
                // "x|y|" gives x and y, and an empty result gives an empty collection.
                string[] temp = strMode.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string m in temp) {
                    modes.Add(m);
                }
            }
            return modes;
        }

        public Collection<string> Times(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // The mode index goes to the native call untouched, and the reply is split the same
            // way as in Modes.
            AmeNativeMethods.ConjuEnumereTemps(mode, tps);

            string strTemps = tps.ToString();
            Collection<string> times = new Collection<string>();
            if (strTemps != null) {
                string[] temp = strTemps.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string t in temp) {
                    times.Add(t);
                }
            }
            return times;
        }

        public bool Conjugate(string verbe, int voix, int mode, int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int flag) {
            return AmeNativeMethods.ConjuConjugue(verbe, voix, mode, temps, imposeConjuAuxi, imposeConjuRegu, flag);
        }

        public int PersonNumber() {
            return (int)AmeNativeMethods.ConjuNombrePersonnes();
        }

        /// <summary>
        /// FormNumber is indexed by person, ElementNumber by person and form, and ElementString,
        /// ElementType and IsSpaceAfterElement by person, form and element, so valid indices come
        /// from these counts.
        /// </summary>
        public int FormNumber(int posPersonne) {
            // The uint cast does not reject negatives: -1 reaches the native side as 4294967295.
            return (int)AmeNativeMethods.ConjuNombreFormes((uint)posPersonne);
        }

        public int ElementNumber(int posPersonne, int posForme) {
            return (int)AmeNativeMethods.ConjuNombreElements((uint)posPersonne, (uint)posForme);
        }

        public string ElementString(int posPersonne, int posForme, int posElement) {
            StringBuilder element = new StringBuilder(500);
            // Each element lookup gets a fresh buffer, so earlier results are not overwritten.
            AmeNativeMethods.ConjuAccesElementChaine(element, (uint)posPersonne, (uint)posForme, (uint)posElement);
            return element.ToString();
        }

        public ConjuTypeRenvoi ElementType(int posPersonne, int posForme, int posElement) {
            return AmeNativeMethods.ConjuAccesElementType((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public bool IsSpaceAfterElement(int posPersonne, int posForme, int posElement) {
            return AmeNativeMethods.ConjuAccesElementEspaceApres((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public ConjuSpecialInformation SpecialInformation() {
            return AmeNativeMethods.ConjuSpecialInformation();
        }

        public Collection<int> TimesIds(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // Here the buffer is passed first and the mode second, unlike the call in Times.
            AmeNativeMethods.ConjuEnumereTempsEnums(tps, mode);

            string strTemps = tps.ToString();
            // Each piece must parse as an int to be kept, so "2|?|5" produces 2 and 5, and the
            // list can be shorter than the raw string.
            string[] temp = strTemps.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            Collection<int> times = new Collection<int>();
            foreach (string t in temp) {
                int result = 0;
                if (int.TryParse(t, out result)) {
                    times.Add(result);
                }
            }
            return times;
        }

        public Collection<int> ModesIds() {
            StringBuilder mode = new StringBuilder(500);
            AmeNativeMethods.ConjuEnumereModesEnums(mode);

            string strMode = mode.ToString();
            // The mode ids are parsed with the same rule as TimesIds, keeping the native order and
            // dropping pieces that int.TryParse rejects.
            string[] temp = strMode.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            Collection<int> modes = new Collection<int>();
            foreach (string m in temp) {
                int result = 0;
                if (int.TryParse(m, out result)) {
                    modes.Add(result);
                }
            }
            return modes;

        }

        #endregion
    }
}

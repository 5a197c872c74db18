/*
 * Routes each IConjugationTool member to the matching FraNativeMethods function and converts the
 * result. Text answers are read from a new 500-character StringBuilder on every call.
 * Pipe-separated answers are split into string collections, or into integer collections with
 * unparsable pieces ignored. Integer positions become uint for the native side, and unsigned
 * counts become int for callers. No fields are kept, so calls do not share managed state.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace ConjugationLibrary {
    class FraConjugationTool: IConjugationTool {
        #region IConjugationTool Members

        public int VersionNumber() {
            return (int)FraNativeMethods.ConjuGetVersionNumber();
        }

        public string Language() {
            // The native side writes into this buffer of capacity 500, and ToString returns the
            // result.
            StringBuilder lang = new StringBuilder(500);
            FraNativeMethods.ConjuGetLangue(lang);
            return lang.ToString();
        }

        public bool CanBeConjugated(string verbe) {
            return FraNativeMethods.ConjuConjugable(verbe);
        }

        public Collection<string> Modes() {
            StringBuilder mode = new StringBuilder(500);
            FraNativeMethods.ConjuEnumereModes(mode);

            string strMode = mode.ToString();
            Collection<string> modes = new Collection<string>();
            if (strMode != null) {
                // RemoveEmptyEntries skips the empty strings left by adjacent or trailing pipes:
                // "m|n|" becomes m and n, and an empty reply becomes an empty collection.
                string[] temp = strMode.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string m in temp) {
                    modes.Add(m);
                }
            }
            return modes;
        }

        public Collection<string> Times(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // The mode argument selects which tenses are listed, and the parsing matches Modes.
            FraNativeMethods.ConjuEnumereTemps(mode, tps);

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
            return FraNativeMethods.ConjuConjugue(verbe, voix, mode, temps, imposeConjuAuxi, imposeConjuRegu, flag);
        }

        public int PersonNumber() {
            return (int)FraNativeMethods.ConjuNombrePersonnes();
        }

        /// <summary>
        /// The forms counted here belong to one person index, ElementNumber narrows this to one
        /// form, and the element accessors then take person, form and element indices within those
        /// counts.
        /// </summary>
        public int FormNumber(int posPersonne) {
            // A negative position is not rejected but reinterpreted, so -1 arrives as 4294967295.
            return (int)FraNativeMethods.ConjuNombreFormes((uint)posPersonne);
        }

        public int ElementNumber(int posPersonne, int posForme) {
            return (int)FraNativeMethods.ConjuNombreElements((uint)posPersonne, (uint)posForme);
        }

        public string ElementString(int posPersonne, int posForme, int posElement) {
            StringBuilder element = new StringBuilder(500);
            // Each call gets its own buffer, so the returned string does not change when later
            // elements are read.
            FraNativeMethods.ConjuAccesElementChaine(element, (uint)posPersonne, (uint)posForme, (uint)posElement);
            return element.ToString();
        }

        public ConjuTypeRenvoi ElementType(int posPersonne, int posForme, int posElement) {
            return FraNativeMethods.ConjuAccesElementType((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public bool IsSpaceAfterElement(int posPersonne, int posForme, int posElement) {
            return FraNativeMethods.ConjuAccesElementEspaceApres((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public ConjuSpecialInformation SpecialInformation() {
            return FraNativeMethods.ConjuSpecialInformation();
        }

        public Collection<int> TimesIds(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // The buffer precedes the mode in this native call.
            FraNativeMethods.ConjuEnumereTempsEnums(tps, mode);

            string strTemps = tps.ToString();
            // Pieces that fail int.TryParse are silently skipped, so "7|a|9" gives 7 and 9.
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
            FraNativeMethods.ConjuEnumereModesEnums(mode);

            string strMode = mode.ToString();
            // The same parse-and-skip rule as TimesIds applies here, and the order is preserved.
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

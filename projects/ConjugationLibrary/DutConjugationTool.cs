/*
 * Wraps the DutNativeMethods functions behind IConjugationTool, with one method per native entry
 * point. String results are collected in a new 500-character StringBuilder per call. Lists
 * delimited by '|' are split into string collections, or parsed into integer collections where
 * unparsable pieces are skipped. Positions are converted to uint and counts back to int. The class
 * has no fields, so each call stands on its own on the managed side.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace ConjugationLibrary {
    class DutConjugationTool: IConjugationTool {
        #region IConjugationTool Members

        public int VersionNumber() {
            return (int)DutNativeMethods.ConjuGetVersionNumber();
        }

        public string Language() {
            // The 500 passed here is the buffer capacity the native call writes into, and ToString
            // returns that text.
            StringBuilder lang = new StringBuilder(500);
            DutNativeMethods.ConjuGetLangue(lang);
            return lang.ToString();
        }

        public bool CanBeConjugated(string verbe) {
            return DutNativeMethods.ConjuConjugable(verbe);
        }

        public Collection<string> Modes() {
            StringBuilder mode = new StringBuilder(500);
            DutNativeMethods.ConjuEnumereModes(mode);

            string strMode = mode.ToString();
            Collection<string> modes = new Collection<string>();
            if (strMode != null) {
                // Empty pieces are dropped, so "p||q" gives p and q, and an empty buffer leaves
                // the collection empty.
                string[] temp = strMode.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string m in temp) {
                    modes.Add(m);
                }
            }
            return modes;
        }

        public Collection<string> Times(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // The tenses are listed for the given mode index and then split exactly as in Modes.
            DutNativeMethods.ConjuEnumereTemps(mode, tps);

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
            return DutNativeMethods.ConjuConjugue(verbe, voix, mode, temps, imposeConjuAuxi, imposeConjuRegu, flag);
        }

        public int PersonNumber() {
            return (int)DutNativeMethods.ConjuNombrePersonnes();
        }

        /// <summary>
        /// The counts nest: forms are counted per person and elements per person and form, and the
        /// same indices address single elements in the accessor methods below.
        /// </summary>
        public int FormNumber(int posPersonne) {
            // Callers must keep positions non-negative, because a negative int cast to uint
            // becomes a large value, for example -1 becomes 4294967295.
            return (int)DutNativeMethods.ConjuNombreFormes((uint)posPersonne);
        }

        public int ElementNumber(int posPersonne, int posForme) {
            return (int)DutNativeMethods.ConjuNombreElements((uint)posPersonne, (uint)posForme);
        }

        public string ElementString(int posPersonne, int posForme, int posElement) {
            StringBuilder element = new StringBuilder(500);
            // A new buffer is allocated per element, so results from earlier lookups stay intact.
            DutNativeMethods.ConjuAccesElementChaine(element, (uint)posPersonne, (uint)posForme, (uint)posElement);
            return element.ToString();
        }

        public ConjuTypeRenvoi ElementType(int posPersonne, int posForme, int posElement) {
            return DutNativeMethods.ConjuAccesElementType((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public bool IsSpaceAfterElement(int posPersonne, int posForme, int posElement) {
            return DutNativeMethods.ConjuAccesElementEspaceApres((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public ConjuSpecialInformation SpecialInformation() {
            return DutNativeMethods.ConjuSpecialInformation();
        }

        public Collection<int> TimesIds(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // This native call takes the output buffer first and the mode second.
            DutNativeMethods.ConjuEnumereTempsEnums(tps, mode);

            string strTemps = tps.ToString();
            // Only pieces that parse as int are added: "4|z|6" yields 4 and 6.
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
            DutNativeMethods.ConjuEnumereModesEnums(mode);

            string strMode = mode.ToString();
            // Mode ids follow the same parse-and-skip rule as TimesIds, in the order the native
            // side wrote them.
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

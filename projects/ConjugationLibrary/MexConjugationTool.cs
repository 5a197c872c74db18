/*
 * Adapts the MexNativeMethods functions to IConjugationTool, one member per native call. Each
 * text-returning call uses a new 500-character StringBuilder as its output buffer. Results
 * separated by '|' are split into string collections, or parsed into integer collections that drop
 * any piece that is not a number. Positions are cast to uint before the native call and counts to
 * int after it. The class holds no fields, so calls do not depend on each other on the managed
 * side.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace ConjugationLibrary {
    class MexConjugationTool: IConjugationTool {
        #region IConjugationTool Members

        public int VersionNumber() {
            return (int)MexNativeMethods.ConjuGetVersionNumber();
        }

        public string Language() {
            // The capacity of 500 is the size of the area the native function may fill, and
            // ToString returns what it wrote.
            StringBuilder lang = new StringBuilder(500);
            MexNativeMethods.ConjuGetLangue(lang);
            return lang.ToString();
        }

        public bool CanBeConjugated(string verbe) {
            return MexNativeMethods.ConjuConjugable(verbe);
        }

        public Collection<string> Modes() {
            StringBuilder mode = new StringBuilder(500);
            MexNativeMethods.ConjuEnumereModes(mode);

            string strMode = mode.ToString();
            Collection<string> modes = new Collection<string>();
            if (strMode != null) {
                // Empty pieces from "||" or a trailing pipe are dropped, so "r||s|" gives r and s,
                // and an empty reply gives an empty collection.
                string[] temp = strMode.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string m in temp) {
                    modes.Add(m);
                }
            }
            return modes;
        }

        public Collection<string> Times(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // The mode index is forwarded as is, and the resulting list is split as in Modes.
            MexNativeMethods.ConjuEnumereTemps(mode, tps);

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
            return MexNativeMethods.ConjuConjugue(verbe, voix, mode, temps, imposeConjuAuxi, imposeConjuRegu, flag);
        }

        public int PersonNumber() {
            return (int)MexNativeMethods.ConjuNombrePersonnes();
        }

        /// <summary>
        /// Indices are hierarchical: person selects the forms counted here, person and form select
        /// the elements ElementNumber counts, and all three select one element below.
        /// </summary>
        public int FormNumber(int posPersonne) {
            // Non-negative positions are required, since the uint cast maps -1 to 4294967295.
            return (int)MexNativeMethods.ConjuNombreFormes((uint)posPersonne);
        }

        public int ElementNumber(int posPersonne, int posForme) {
            return (int)MexNativeMethods.ConjuNombreElements((uint)posPersonne, (uint)posForme);
        }

        public string ElementString(int posPersonne, int posForme, int posElement) {
            StringBuilder element = new StringBuilder(500);
            // A new buffer per call keeps each returned element string independent of later calls.
            MexNativeMethods.ConjuAccesElementChaine(element, (uint)posPersonne, (uint)posForme, (uint)posElement);
            return element.ToString();
        }

        public ConjuTypeRenvoi ElementType(int posPersonne, int posForme, int posElement) {
            return MexNativeMethods.ConjuAccesElementType((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public bool IsSpaceAfterElement(int posPersonne, int posForme, int posElement) {
            return MexNativeMethods.ConjuAccesElementEspaceApres((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public ConjuSpecialInformation SpecialInformation() {
            return MexNativeMethods.ConjuSpecialInformation();
        }

        public Collection<int> TimesIds(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // In this call the output buffer is the first argument and the mode the second.
            MexNativeMethods.ConjuEnumereTempsEnums(tps, mode);

            string strTemps = tps.ToString();
            // Entries are kept only when int.TryParse succeeds: "3|b|8" produces 3 and 8.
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
            MexNativeMethods.ConjuEnumereModesEnums(mode);

            string strMode = mode.ToString();
            // The mode ids are parsed like TimesIds, skipping non-numeric pieces and keeping the
            // native order.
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

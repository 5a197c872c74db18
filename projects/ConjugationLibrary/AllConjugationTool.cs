/*
 * Exposes the IConjugationTool operations by forwarding each one to the matching AllNativeMethods
 * function. Text results come back through a new 500-character StringBuilder on every call.
 * Pipe-separated lists are split into collections of strings, or parsed into integers with
 * unparsable pieces dropped. Integer positions go out as uint and unsigned counts return as int.
 * The class keeps no fields, so nothing ties one call to the next on the managed side.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace ConjugationLibrary {
    class AllConjugationTool: IConjugationTool {
        #region IConjugationTool Members

        public int VersionNumber() {
            return (int)AllNativeMethods.ConjuGetVersionNumber();
        }

        public string Language() {
            // The capacity of 500 sets the size of the buffer the native call writes into, and
            // ToString returns the text it left there.
            StringBuilder lang = new StringBuilder(500);
            AllNativeMethods.ConjuGetLangue(lang);
            return lang.ToString();
        }

        public bool CanBeConjugated(string verbe) {
            return AllNativeMethods.ConjuConjugable(verbe);
        }

        public Collection<string> Modes() {
            StringBuilder mode = new StringBuilder(500);
            AllNativeMethods.ConjuEnumereModes(mode);

            string strMode = mode.ToString();
            Collection<string> modes = new Collection<string>();
            if (strMode != null) {
                // Splitting on '|' with RemoveEmptyEntries turns "a||b|" into a and b, and turns
                // an empty buffer into an empty collection.
                string[] temp = strMode.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string m in temp) {
                    modes.Add(m);
                }
            }
            return modes;
        }

        public Collection<string> Times(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // The mode index is passed through unchanged, and the pipe list that comes back is
            // parsed exactly as in Modes.
            AllNativeMethods.ConjuEnumereTemps(mode, tps);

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
            return AllNativeMethods.ConjuConjugue(verbe, voix, mode, temps, imposeConjuAuxi, imposeConjuRegu, flag);
        }

        public int PersonNumber() {
            return (int)AllNativeMethods.ConjuNombrePersonnes();
        }

        /// <summary>
        /// Person, form and element indices form a nested address: FormNumber counts the forms of
        /// one person, ElementNumber counts the elements of one person and form, and the same
        /// triple selects an element in the accessors below.
        /// </summary>
        public int FormNumber(int posPersonne) {
            // Positions must be non-negative, because the uint cast turns -1 into 4294967295
            // before the native side sees it.
            return (int)AllNativeMethods.ConjuNombreFormes((uint)posPersonne);
        }

        public int ElementNumber(int posPersonne, int posForme) {
            return (int)AllNativeMethods.ConjuNombreElements((uint)posPersonne, (uint)posForme);
        }

        public string ElementString(int posPersonne, int posForme, int posElement) {
            StringBuilder element = new StringBuilder(500);
            // Element text is read through a wide-string buffer, so unlike Language and Modes it
            // is not limited to ANSI characters.
            AllNativeMethods.ConjuAccesElementChaine(element, (uint)posPersonne, (uint)posForme, (uint)posElement);
            return element.ToString();
        }

        public ConjuTypeRenvoi ElementType(int posPersonne, int posForme, int posElement) {
            return AllNativeMethods.ConjuAccesElementType((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public bool IsSpaceAfterElement(int posPersonne, int posForme, int posElement) {
            return AllNativeMethods.ConjuAccesElementEspaceApres((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public ConjuSpecialInformation SpecialInformation() {
            return AllNativeMethods.ConjuSpecialInformation();
        }

        public Collection<int> TimesIds(int mode) {
            StringBuilder tps = new StringBuilder(500);
            // The native call takes the buffer before the mode, the reverse of the order
            // ConjuEnumereTemps uses.
            AllNativeMethods.ConjuEnumereTempsEnums(tps, mode);

            string strTemps = tps.ToString();
            // Pieces are parsed one by one, and any that int.TryParse rejects are skipped, so
            // "1|x|3" yields 1 and 3.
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
            AllNativeMethods.ConjuEnumereModesEnums(mode);

            string strMode = mode.ToString();
            // The ids keep the order the native side wrote them in, and they follow the same
            // skip-on-failure rule as TimesIds.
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

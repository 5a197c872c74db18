/*
 * Implements IConjugationTool for one language by forwarding every call to ItaNativeMethods; the
 * class holds no fields of its own. Text results come back through a StringBuilder of capacity 500
 * that the call fills. List results arrive as one '|'-separated string, which is split into a
 * Collection with empty entries dropped; the id lists also drop any entry that does not parse as
 * Int32. Conjugate is the only member that takes the verb with its voice, mode and tense.
 * PersonNumber, FormNumber, ElementNumber and the element accessors take none, so the result they
 * walk is held on the ItaNativeMethods side, addressed by person, then form, then element
 * position.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;

namespace ConjugationLibrary
{
    class ItaConjugationTool : IConjugationTool
    {
        public Int32 VersionNumber()
        {
            return (Int32)ItaNativeMethods.ConjuGetVersionNumber();
        }

        public string Language()
        {
            // The string returned is whatever the call leaves in this buffer of capacity 500.
            StringBuilder st = new StringBuilder(500);

            ItaNativeMethods.ConjuGetLangue(st);

            return st.ToString();
        }

        public bool CanBeConjugated(string verbe)
        {
            return ItaNativeMethods.ConjuConjugable(verbe);
        }

        public Collection<string> Modes()
        {
            StringBuilder st = new StringBuilder(500);

            ItaNativeMethods.ConjuEnumereModes(st);

            string m = st.ToString();

            Collection<string> mod = new Collection<string>();
            if (m != null)
            {
                // Example: a reply of "A|B||C|" yields A, B and C, because RemoveEmptyEntries
                // drops the gap and the trailing bar; an empty reply yields an empty collection.
                String[] tmp = m.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String s in tmp) { mod.Add(s); }
            }
            return mod;

        }

        public Collection<string> Times(Int32 mode)
        {
            StringBuilder st = new StringBuilder(500);

            // The mode id comes first here, while TimesIds passes the buffer first and the mode
            // second.
            ItaNativeMethods.ConjuEnumereTemps(mode, st);

            string times = st.ToString();

            Collection<string> T = new Collection<string>();
            if (times != null)
            {
                String[] tmp = times.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String s in tmp)
                {
                    T.Add(s);
                }
            }

            return T;
        }

        /// <summary>
        /// The result is only the flag from ConjuConjugue; the conjugated forms themselves are read
        /// afterwards through PersonNumber and the element accessors.
        /// </summary>
        public bool Conjugate(string verbe, Int32 voix, Int32 mode, Int32 temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, Int32 flag)
        {
            return ItaNativeMethods.ConjuConjugue(verbe, voix, mode, temps, imposeConjuAuxi, imposeConjuRegu, flag);
        }

        public Int32 PersonNumber()
        {
            return (Int32)ItaNativeMethods.ConjuNombrePersonnes();
        }

        public Int32 FormNumber(Int32 posPersonne)
        {
            // Each Int32 to uint cast in the position accessors keeps the bit pattern, so a
            // negative position such as -1 reaches the call as 4294967295.
            return (Int32)ItaNativeMethods.ConjuNombreFormes((uint)posPersonne);
        }

        public Int32 ElementNumber(Int32 posPersonne, Int32 posForme)
        {
            return (Int32)ItaNativeMethods.ConjuNombreElements((uint)posPersonne, (uint)posForme);
        }

        public string ElementString(Int32 posPersonne, Int32 posForme, Int32 posElement)
        {
            StringBuilder st = new StringBuilder(500);

            ItaNativeMethods.ConjuAccesElementChaine(st, (uint)posPersonne, (uint)posForme, (uint)posElement);

            return st.ToString();
        }

        public ConjuTypeRenvoi ElementType(Int32 posPersonne, Int32 posForme, Int32 posElement)
        {
            return ItaNativeMethods.ConjuAccesElementType((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public bool IsSpaceAfterElement(Int32 posPersonne, Int32 posForme, Int32 posElement)
        {
            return ItaNativeMethods.ConjuAccesElementEspaceApres((uint)posPersonne, (uint)posForme, (uint)posElement);
        }

        public ConjuSpecialInformation SpecialInformation()
        {
            return ItaNativeMethods.ConjuSpecialInformation();
        }

        public Collection<Int32> TimesIds(Int32 mode)
        {
            StringBuilder st = new StringBuilder(500);

            ItaNativeMethods.ConjuEnumereTempsEnums(st, mode);

            string times = st.ToString();
            
            // Unlike Times, no null test precedes this split; an empty reply gives an empty
            // collection.
            String[] tmp = times.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            Collection<Int32> T = new Collection<Int32>();
            
            Int32 test;

            foreach (String s in tmp)
            {
                test = 0;
                // An entry such as "12" adds 12, and one that does not parse is skipped, so the
                // result can hold fewer ids than there are '|'-separated pieces.
                if (Int32.TryParse(s, out test))
                {
                    T.Add(test);
                }
            }

            return T;
        }
        public Collection<Int32> ModesIds()
        {
            StringBuilder st = new StringBuilder(500);

            ItaNativeMethods.ConjuEnumereModesEnums(st);

            string m = st.ToString();

            String[] tmp = m.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            Collection<Int32> mod = new Collection<Int32>();

            Int32 test;

            foreach (String s in tmp)
            {
                test = 0;
                if (Int32.TryParse(s, out test))
                {
                    mod.Add(test);
                }
            }

            return mod;
        }

    }
}

/*
 * Wraps the native conjugation routines in AngNativeMethods behind IConjugationTool, with each
 * method making a single native call. Text comes back through a StringBuilder that the native call
 * fills. List results arrive as one pipe-separated string, which is split into a collection. The
 * class holds no fields, and the count and element methods take no verb argument, so what they
 * report depends on state kept on the native side rather than in this class.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace ConjugationLibrary
{
  internal class AngConjugationTool : IConjugationTool
  {
    #region IConjugationTool Members
    public int VersionNumber()
    {
      return (int)AngNativeMethods.ConjuGetVersionNumber();
    }

    public String Language()
    {
      // The capacity of 500 sets how much room the native call has to write the language text
      // into.
      System.Text.StringBuilder buf = new StringBuilder(500);
      AngNativeMethods.ConjuGetLangue(buf);
      return buf.ToString();
    }

    public Boolean CanBeConjugated(String verbe)
    {
      return AngNativeMethods.ConjuConjugable(verbe);
    }

    public Collection<String> Modes()
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      AngNativeMethods.ConjuEnumereModes(buf);
      String result = buf.ToString();
      Collection<String> tab = new Collection<String>();
      if (result != null)
      {
        // Empty entries are dropped, so "a||b|" yields the two items a and b, and an empty reply
        // gives an empty collection.
        foreach (String s in result.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
          tab.Add(s);
        }
      }
      return tab;
    }

    public Collection<String> Times(int mode)
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      AngNativeMethods.ConjuEnumereTemps(mode, buf);
      String result = buf.ToString();
      Collection<String> tab = new Collection<String>();
      if (result != null)
      {
        foreach (String s in result.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
          tab.Add(s);
        }
      }
      return tab;
    }

    public Boolean Conjugate(String verbe, int voix, int mode, int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int flag)
    {
      return AngNativeMethods.ConjuConjugue(verbe, voix, mode, temps, imposeConjuAuxi, imposeConjuRegu, flag);
    }

    public int PersonNumber()
    {
      return (int)AngNativeMethods.ConjuNombrePersonnes();
    }

    public int FormNumber(int posPersonne)
    {
      // The int position is cast to uint, so a negative argument wraps: -1 reaches the native side
      // as 4294967295.
      return (int)AngNativeMethods.ConjuNombreFormes((uint)posPersonne);
    }

    public int ElementNumber(int posPersonne, int posForme)
    {
      return (int)AngNativeMethods.ConjuNombreElements((uint)posPersonne, (uint)posForme);
    }

    public String ElementString(int posPersonne, int posForme, int posElement)
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      // The three positions pick one element, from a person to one of its forms to one element
      // inside that form, in line with the counts from PersonNumber, FormNumber and ElementNumber.
      AngNativeMethods.ConjuAccesElementChaine(buf, (uint)posPersonne, (uint)posForme, (uint)posElement);
      return buf.ToString();
    }

    public ConjuTypeRenvoi ElementType(int posPersonne, int posForme, int posElement)
    {
      return AngNativeMethods.ConjuAccesElementType((uint)posPersonne, (uint)posForme, (uint)posElement);
    }

    public Boolean IsSpaceAfterElement(int posPersonne, int posForme, int posElement)
    {
      return AngNativeMethods.ConjuAccesElementEspaceApres((uint)posPersonne, (uint)posForme, (uint)posElement);
    }

    public ConjuSpecialInformation SpecialInformation()
    {
      return AngNativeMethods.ConjuSpecialInformation();
    }

    public Collection<int> TimesIds(int mode)
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      AngNativeMethods.ConjuEnumereTempsEnums(buf, mode);
      String result = buf.ToString();
      // Tokens that Int32.TryParse rejects are skipped silently instead of throwing, so "2|x|5"
      // yields 2 and 5.
      String[] s = result.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
      Collection<int> tab = new Collection<int>();
      foreach (String b in s)
      {
        int i = 0;
        if (Int32.TryParse(b, out i))
        {
          tab.Add(i);
        }
      }
      return tab;
    }

    public Collection<int> ModesIds()
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      AngNativeMethods.ConjuEnumereModesEnums(buf);
      String result = buf.ToString();
      // The reply is parsed the same way as in TimesIds, and an empty reply gives an empty
      // collection.
      String[] s = result.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
      Collection<int> tab = new Collection<int>();
      foreach (String b in s)
      {
        int i = 0;
        if (Int32.TryParse(b, out i))
        {
          tab.Add(i);
        }
      }
      return tab;
    }
    #endregion IConjugationTool Members
  }
}

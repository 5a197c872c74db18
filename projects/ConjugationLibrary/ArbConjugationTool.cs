/*
 * Wraps the native routines in ArbNativeMethods behind IConjugationTool, with one native call per
 * method. Names from the native side are passed through a code page conversion before they are
 * returned. The text is turned back into bytes with Encoding.Default and then read as
 * Windows-1256, which is the Arabic code page. Lists arrive pipe-separated and are split into
 * collections. The count and element methods take no verb argument and hold no fields, so their
 * results rest on state kept by the native library.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace ConjugationLibrary
{
  internal class ArbConjugationTool : IConjugationTool
  {
    #region IConjugationTool Members
    public int VersionNumber()
    {
      return (int)ArbNativeMethods.ConjuGetVersionNumber();
    }

    public String Language()
    {
      // The native call writes the language name into this 500-character buffer.
      System.Text.StringBuilder buf = new StringBuilder(500);
      ArbNativeMethods.ConjuGetLangue(buf);
      // The conversion assumes the native text was first decoded with the system default code
      // page. Encoding it back with that page recovers the original bytes, and decoding them as
      // 1256 gives the Arabic characters.
      return Encoding.GetEncoding(1256).GetString(Encoding.Default.GetBytes(buf.ToString()));
    }

    public Boolean CanBeConjugated(String verbe)
    {
      return ArbNativeMethods.ConjuConjugable(verbe);
    }

    public Collection<String> Modes()
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      ArbNativeMethods.ConjuEnumereModes(buf);
      String result = buf.ToString();
      Collection<String> tab = new Collection<String>();
      if (result != null)
      {
        // The conversion is applied to each token after splitting. Splitting first works because
        // '|' is the same byte in both code pages.
        foreach (String s in result.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
          tab.Add(Encoding.GetEncoding(1256).GetString(Encoding.Default.GetBytes(s)));
        }
      }
      return tab;
    }

    public Collection<String> Times(int mode)
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      ArbNativeMethods.ConjuEnumereTemps(mode, buf);
      String result = buf.ToString();
      Collection<String> tab = new Collection<String>();
      if (result != null)
      {
        foreach (String s in result.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
          // This is the same per-item conversion as in Modes, and an empty reply still gives an
          // empty collection.
          tab.Add(Encoding.GetEncoding(1256).GetString(Encoding.Default.GetBytes(s)));
        }
      }
      return tab;
    }

    public Boolean Conjugate(String verbe, int voix, int mode, int temps, ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int flag)
    {
      return ArbNativeMethods.ConjuConjugue(verbe, voix, mode, temps, imposeConjuAuxi, imposeConjuRegu, flag);
    }

    public int PersonNumber()
    {
      return (int)ArbNativeMethods.ConjuNombrePersonnes();
    }

    public int FormNumber(int posPersonne)
    {
      // Casting to uint makes a negative position wrap, so -1 becomes 4294967295.
      return (int)ArbNativeMethods.ConjuNombreFormes((uint)posPersonne);
    }

    public int ElementNumber(int posPersonne, int posForme)
    {
      return (int)ArbNativeMethods.ConjuNombreElements((uint)posPersonne, (uint)posForme);
    }

    public String ElementString(int posPersonne, int posForme, int posElement)
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      ArbNativeMethods.ConjuAccesElementChaine(buf, (uint)posPersonne, (uint)posForme, (uint)posElement);
      // The element text comes back as UTF-16 (LPWStr), so it needs no code page conversion.
      return buf.ToString();
    }

    public ConjuTypeRenvoi ElementType(int posPersonne, int posForme, int posElement)
    {
      // The three positions are passed in the same order as in ElementString, so a given element's
      // text, type and trailing-space flag are all read from the same address.
      return ArbNativeMethods.ConjuAccesElementType((uint)posPersonne, (uint)posForme, (uint)posElement);
    }

    public Boolean IsSpaceAfterElement(int posPersonne, int posForme, int posElement)
    {
      return ArbNativeMethods.ConjuAccesElementEspaceApres((uint)posPersonne, (uint)posForme, (uint)posElement);
    }

    public ConjuSpecialInformation SpecialInformation()
    {
      return ArbNativeMethods.ConjuSpecialInformation();
    }

    public Collection<int> TimesIds(int mode)
    {
      System.Text.StringBuilder buf = new StringBuilder(500);
      ArbNativeMethods.ConjuEnumereTempsEnums(buf, mode);
      String result = buf.ToString();
      // The identifier tokens are digits only, so they are parsed without any code page
      // conversion. Any token that is not a valid Int32 is skipped.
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
      ArbNativeMethods.ConjuEnumereModesEnums(buf);
      String result = buf.ToString();
      // Empty entries are dropped before parsing, so "1||3|" gives the list 1, 3.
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

using System.Collections.ObjectModel;

namespace ConjugationLibrary
{
    /// <summary>
    /// Person, form and element accessors read the result of the most recent Conjugate call, so
    /// query them only after it returns true.
    /// </summary>
    public interface IConjugationTool
    {
        // Returns the library version number.
        int VersionNumber();
        // Returns the library language.
        string Language();
        // Returns "true" if the string can be conjugated.
        bool CanBeConjugated(string verb);
        // Returns all the verb conjugation modes.
        Collection<string> Modes();
        // Returns all the verb conjugation times.
        Collection<string> Times(int mode);
        // Returns "true" if the conjugation can be computed.
        bool Conjugate(string verb, int voice, int mode, int time,
            ImposeConjuAuxi imposeConjuAuxi, ImposeConjuRegu imposeConjuRegu, int param);
        // Returns the number of persons.
        int PersonNumber();
        // Returns the number of forms.
        int FormNumber(int personIndex);
        // Returns the number of elements.
        int ElementNumber(int personIndex, int formIndex);
        // Returns the text of an element.
        string ElementString(int personIndex, int formIndex, int elementIndex);
        // Returns the type of an element.
        ConjuTypeRenvoi ElementType(int personIndex, int formIndex, int elementIndex);
        // Returns true if a space should be added after the element.
        bool IsSpaceAfterElement(int personIndex, int formIndex, int elementIndex);
        // Returns the special information.
        ConjuSpecialInformation SpecialInformation();
        // Returns an array containing the identifiers of all the times.
        Collection<int> TimesIds(int mode);
        // Returns an array containing the identifiers of all the modes.
        Collection<int> ModesIds();
    }

    // Different ways of imposing an auxiliary verb.
    public enum ImposeConjuAuxi {ImposeAuxiEtre, ImposeAuxiAvoir, ImposeAuxiDefaut};

    // Different ways of imposing a verb conjugation.
    public enum ImposeConjuRegu {ImposeRegulier, ImposeIrregulier, ImposeReguDefaut,
        ImposeInseparable, ImposeSeparable};
}

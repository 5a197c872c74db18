/*
 * Lists nine language choices, with implicit values from All = 0 to Mex = 8.
 */
namespace ConjugationLibrary
{
    public enum ConjuLanguage
    {
        All,
        Ame,
        Ang,
        Arb,
        Dut,
        Esp,
        Fra,
        Ita,
        Mex
    }
}

/*
 * Verb classes returned by the native ConjuSpecialInformation, from Auxiliaire = 0 to Inconnu = 8.
 */
namespace ConjugationLibrary
{
    public enum ConjuSpecialInformation
    {
        Auxiliaire,
        Groupe1,
        Groupe2,
        Groupe3,
        Regulier,
        Irregulier,
        Faible,
        Fort,
        Inconnu
    }
}

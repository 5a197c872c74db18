/*
 * Element kinds returned by ConjuAccesElementType, numbered by position, so a native 3 reads as
 * Ponctuation.
 */
namespace ConjugationLibrary
{
    public enum ConjuTypeRenvoi
    {
        FormeFlechie,
        PronomPersonnel,
        Auxiliaire,
        Ponctuation,
        ParticuleSeparable,
        PronomReflechi,
        PronomRelatif,
        PronomImperatif,
        Annexe,
        NonConjugable,
        ParticuleDesunifiable
    }
}

/*
 * Holds mode values grouped by language prefix in one flat enum of 52 members with implicit
 * values, so each value is its position. The French block takes 0 to 6, Spanish 7 to 12, and so on
 * up to the Mex block at 46 to 51. Adding or reordering a member shifts every later value, which
 * changes the meaning of any number already stored.
 */
namespace ConjugationLibrary
{
    public enum ConjuMode
    {
        ConjuFraMode_Indicatif,
        ConjuFraMode_Subjonctif,
        ConjuFraMode_Conditionnel,
        ConjuFraMode_Imperatif,
        ConjuFraMode_Infinitif,
        ConjuFraMode_Participe,
        ConjuFraMode_Gerondif,
        ConjuEspMode_Indicatif,
        ConjuEspMode_Subjonctif,
        ConjuEspMode_Imperatif,
        ConjuEspMode_Infinitif,
        ConjuEspMode_Gerondif,
        ConjuEspMode_Participe,
        ConjuItaMode_Indicatif,
        ConjuItaMode_Subjonctif,
        ConjuItaMode_Conditionnel,
        ConjuItaMode_Imperatif,
        ConjuItaMode_Gerondif,
        ConjuItaMode_Infinitif,
        ConjuItaMode_Participe,
        ConjuAllMode_Indicatif,
        ConjuAllMode_Subjonctif,
        ConjuAllMode_Conditionnel,
        ConjuAllMode_Imperatif,
        ConjuAllMode_Infinitif,
        ConjuAllMode_Participe,
        ConjuAngMode_Indicatif,
        ConjuAngMode_Conditionnel,
        ConjuAngMode_Imperatif,
        ConjuAngMode_Infinitif,
        ConjuAngMode_Participe,
        ConjuAngMode_Sunjonctif,
        /// <summary>
        /// ConjuAmeMode_Indicatif is 32, because seven French, six Spanish, seven Italian, six All
        /// and six Ang members come first.
        /// </summary>
        ConjuAmeMode_Indicatif,
        ConjuAmeMode_Conditionnel,
        ConjuAmeMode_Imperatif,
        ConjuAmeMode_Infinitif,
        ConjuAmeMode_Participe,
        ConjuAmeMode_Sunjonctif,
        ConjuDutMode_Indicatif,
        ConjuDutMode_Imperatif,
        ConjuDutMode_Infinitif,
        ConjuDutMode_ParticipePr,
        ConjuDutMode_ParticipePa,
        /// <summary>
        /// The Ara block has only three members, 43 to 45, so Mex starts at 46.
        /// </summary>
        ConjuAraMode_VoixActive,
        ConjuAraMode_VoixPassive,
        ConjuAraMode_Imperatif,
        ConjuMexMode_Indicatif,
        ConjuMexMode_Subjonctif,
        ConjuMexMode_Imperatif,
        ConjuMexMode_Infinitif,
        ConjuMexMode_Gerondif,
        ConjuMexMode_Participe
    }
}

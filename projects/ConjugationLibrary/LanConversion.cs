/*
 * Turns an Int32 mode or tense id into a string-resource key of the form STR_CONJUG_nnn. The id is
 * cast to ConjuMode or ConjuTime, and a switch over the enum members, grouped by language prefix,
 * picks the key. There are three kinds of outcome: a key; string.Empty, which only the tense
 * method returns, for some imperative, participle and Dutch tenses; or a ConjugationException for
 * the Ara members, for ConjuFraMode_Conditionnel and for any id with no case. Several groups
 * return the same keys, so a key alone does not tell which language asked for it.
 */
using System;

namespace ConjugationLibrary
{
    public static class LanConversion
    {
        /// <summary>
        /// Unlike its tense counterpart, this method never returns string.Empty: every branch
        /// yields a key or throws ConjugationException.
        /// </summary>
        public static String GetLanIdForGivenMode(int modeId)
        {
            // Casting an Int32 to an enum never fails in C#, even for a number with no named
            // member, so an out-of-range id is not rejected here; it falls through to the default
            // branch. C# also requires each case label to be a distinct value, so two members
            // sharing a number could not both be listed.
            switch ((ConjuMode)modeId)
            {
                // The French keys are not numbered in case order: indicative 116, subjunctive 117,
                // imperative 118, infinitive 121, participle 119, gerund 120.
                case ConjuMode.ConjuFraMode_Indicatif:
                    return "STR_CONJUG_116";
                case ConjuMode.ConjuFraMode_Subjonctif:
                    return "STR_CONJUG_117";
                case ConjuMode.ConjuFraMode_Conditionnel:
                    // This member still has a case, but the case throws instead of returning a
                    // key, so passing its id fails exactly as the Ara modes do, though with a
                    // different message.
                    throw new ConjugationException("This conjugation mode doesn't exist anymore.");
                case ConjuMode.ConjuFraMode_Imperatif:
                    return "STR_CONJUG_118";
                case ConjuMode.ConjuFraMode_Infinitif:
                    return "STR_CONJUG_121";
                case ConjuMode.ConjuFraMode_Participe:
                    return "STR_CONJUG_119";
                case ConjuMode.ConjuFraMode_Gerondif:
                    return "STR_CONJUG_120";
                // Spanish modes use keys 134 to 139 in case order; the Mex group below returns the
                // same six keys for its matching modes.
                case ConjuMode.ConjuEspMode_Indicatif:
                    return "STR_CONJUG_134";
                case ConjuMode.ConjuEspMode_Subjonctif:
                    return "STR_CONJUG_135";
                case ConjuMode.ConjuEspMode_Imperatif:
                    return "STR_CONJUG_136";
                case ConjuMode.ConjuEspMode_Infinitif:
                    return "STR_CONJUG_137";
                case ConjuMode.ConjuEspMode_Gerondif:
                    return "STR_CONJUG_138";
                case ConjuMode.ConjuEspMode_Participe:
                    return "STR_CONJUG_139";
                // The Italian modes use keys 145 to 151, with gerund 150 listed before infinitive
                // 149.
                case ConjuMode.ConjuItaMode_Indicatif:
                    return "STR_CONJUG_145";
                case ConjuMode.ConjuItaMode_Subjonctif:
                    return "STR_CONJUG_146";
                case ConjuMode.ConjuItaMode_Conditionnel:
                    return "STR_CONJUG_147";
                case ConjuMode.ConjuItaMode_Imperatif:
                    return "STR_CONJUG_148";
                case ConjuMode.ConjuItaMode_Gerondif:
                    return "STR_CONJUG_150";
                case ConjuMode.ConjuItaMode_Infinitif:
                    return "STR_CONJUG_149";
                case ConjuMode.ConjuItaMode_Participe:
                    return "STR_CONJUG_151";
                // The All group uses keys 122 to 127, with infinitive 127 listed before participle
                // 126.
                case ConjuMode.ConjuAllMode_Indicatif:
                    return "STR_CONJUG_122";
                case ConjuMode.ConjuAllMode_Subjonctif:
                    return "STR_CONJUG_123";
                case ConjuMode.ConjuAllMode_Conditionnel:
                    return "STR_CONJUG_124";
                case ConjuMode.ConjuAllMode_Imperatif:
                    return "STR_CONJUG_125";
                case ConjuMode.ConjuAllMode_Infinitif:
                    return "STR_CONJUG_127";
                case ConjuMode.ConjuAllMode_Participe:
                    return "STR_CONJUG_126";
                // The Ang keys run 128 to 133, and the Ame cases below return exactly the same
                // keys member for member, so both groups show the same mode labels.
                case ConjuMode.ConjuAngMode_Indicatif:
                    return "STR_CONJUG_128";
                case ConjuMode.ConjuAngMode_Conditionnel:
                    return "STR_CONJUG_129";
                case ConjuMode.ConjuAngMode_Imperatif:
                    return "STR_CONJUG_132";
                case ConjuMode.ConjuAngMode_Infinitif:
                    return "STR_CONJUG_130";
                case ConjuMode.ConjuAngMode_Participe:
                    return "STR_CONJUG_131";
                case ConjuMode.ConjuAngMode_Sunjonctif:
                    return "STR_CONJUG_133";
                case ConjuMode.ConjuAmeMode_Indicatif:
                    return "STR_CONJUG_128";
                case ConjuMode.ConjuAmeMode_Conditionnel:
                    return "STR_CONJUG_129";
                case ConjuMode.ConjuAmeMode_Imperatif:
                    return "STR_CONJUG_132";
                case ConjuMode.ConjuAmeMode_Infinitif:
                    return "STR_CONJUG_130";
                case ConjuMode.ConjuAmeMode_Participe:
                    return "STR_CONJUG_131";
                case ConjuMode.ConjuAmeMode_Sunjonctif:
                    return "STR_CONJUG_133";
                // The Dut modes use keys 140 to 144, including separate keys for the two
                // participle members.
                case ConjuMode.ConjuDutMode_Indicatif:
                    return "STR_CONJUG_140";
                case ConjuMode.ConjuDutMode_Imperatif:
                    return "STR_CONJUG_141";
                case ConjuMode.ConjuDutMode_Infinitif:
                    return "STR_CONJUG_142";
                case ConjuMode.ConjuDutMode_ParticipePr:
                    return "STR_CONJUG_143";
                case ConjuMode.ConjuDutMode_ParticipePa:
                    return "STR_CONJUG_144";
                case ConjuMode.ConjuAraMode_VoixActive:
                    // All three Ara modes throw the same ConjugationException, so a caller walking
                    // the modes of that group must catch the exception rather than test for an
                    // empty key.
                    throw new ConjugationException("This conjugation mode does not have a LAN ID.");
                case ConjuMode.ConjuAraMode_VoixPassive:
                    throw new ConjugationException("This conjugation mode does not have a LAN ID.");
                case ConjuMode.ConjuAraMode_Imperatif:
                    throw new ConjugationException("This conjugation mode does not have a LAN ID.");
                // Each Mex mode returns the same key as the Esp mode of the same name, for example
                // Indicatif gives STR_CONJUG_134 in both groups.
                case ConjuMode.ConjuMexMode_Indicatif: return "STR_CONJUG_134";
                case ConjuMode.ConjuMexMode_Subjonctif: return "STR_CONJUG_135";
                case ConjuMode.ConjuMexMode_Imperatif: return "STR_CONJUG_136";
                case ConjuMode.ConjuMexMode_Infinitif: return "STR_CONJUG_137";
                case ConjuMode.ConjuMexMode_Gerondif: return "STR_CONJUG_138";
                case ConjuMode.ConjuMexMode_Participe: return "STR_CONJUG_139";
                default:
                    // The message appends the raw number, so an id of 9999 with no case produces
                    // "Unknown conjugation mode: 9999".
                    throw new ConjugationException("Unknown conjugation mode: " + modeId);
            }
        }

        /// <summary>
        /// Works like the mode lookup but adds a third outcome: some tenses return string.Empty
        /// instead of a key, which callers can tell apart from a real key by checking for an empty
        /// result, while Ara tenses and unmatched ids still throw ConjugationException.
        /// </summary>
        public static String GetLanIdForGivenTime(int timeId)
        {
            switch((ConjuTime)timeId)
            {
                // The French indicative keys 001 to 008 follow a different order from the cases:
                // present 001, imparfait 002, passe compose 003, plus-que-parfait 004, passe
                // simple 005, futur simple 006.
                case ConjuTime.ConjuFraTempsIndicatif_Present :
                    return "STR_CONJUG_001";
                case ConjuTime.ConjuFraTempsIndicatif_Imparfait :
                    return "STR_CONJUG_002";
                case ConjuTime.ConjuFraTempsIndicatif_PasseSimple :
                    return "STR_CONJUG_005";
                case ConjuTime.ConjuFraTempsIndicatif_FuturSimple :
                    return "STR_CONJUG_006";
                case ConjuTime.ConjuFraTempsIndicatif_PasseCompose :
                    return "STR_CONJUG_003";
                case ConjuTime.ConjuFraTempsIndicatif_PlusQueParfait :
                    return "STR_CONJUG_004";
                case ConjuTime.ConjuFraTempsIndicatif_PasseAnterieur :
                    return "STR_CONJUG_007";
                case ConjuTime.ConjuFraTempsIndicatif_FuturAnterieur :
                    return "STR_CONJUG_008";
                // The subjunctive uses 012 to 015 while the conditional cases further down use 009
                // to 011, so key numbers do not follow the order in which the modes appear.
                case ConjuTime.ConjuFraTempsSubjonctif_Present :
                    return "STR_CONJUG_012";
                case ConjuTime.ConjuFraTempsSubjonctif_Imparfait :
                    return "STR_CONJUG_013";
                case ConjuTime.ConjuFraTempsSubjonctif_Passe :
                    return "STR_CONJUG_014";
                case ConjuTime.ConjuFraTempsSubjonctif_PlusQueParfait :
                    return "STR_CONJUG_015";
                case ConjuTime.ConjuFraTempsConditionnel_Present :
                    return "STR_CONJUG_009";
                case ConjuTime.ConjuFraTempsConditionnel_Passe1 :
                    return "STR_CONJUG_010";
                case ConjuTime.ConjuFraTempsConditionnel_Passe2 :
                    return "STR_CONJUG_011";
                case ConjuTime.ConjuFraTempsImperatif_Present :
                    return "STR_CONJUG_016";
                case ConjuTime.ConjuFraTempsImperatif_Passe :
                    return "STR_CONJUG_017"; 
                // The French infinitive uses 022 and 023, after participle 018 and 019 and gerund
                // 020 and 021, even though it is listed before them.
                case ConjuTime.ConjuFraTempsInfinitif_Present :
                    return "STR_CONJUG_022";
                case ConjuTime.ConjuFraTempsInfinitif_Passe :
                    return "STR_CONJUG_023";
                case ConjuTime.ConjuFraTempsParticipe_Present :
                    return "STR_CONJUG_018";
                case ConjuTime.ConjuFraTempsParticipe_Passe :
                    return "STR_CONJUG_019";
                case ConjuTime.ConjuFraTempsGerondif_Present :
                    return "STR_CONJUG_020";
                case ConjuTime.ConjuFraTempsGerondif_Passe :
                    return "STR_CONJUG_021";
                // The Spanish indicative keys interleave simple and compound tenses: presente 065,
                // perfecto 066, imperfecto 067, pluscuamperfecto 068.
                case ConjuTime.ConjuEspTempsIndicatif_Presente :
                    return "STR_CONJUG_065";
                case ConjuTime.ConjuEspTempsIndicatif_PreteritoImprefecto :
                    return "STR_CONJUG_067";
                case ConjuTime.ConjuEspTempsIndicatif_PreteritoIndefinido :
                    return "STR_CONJUG_069";
                case ConjuTime.ConjuEspTempsIndicatif_Futuro :
                    return "STR_CONJUG_072";
                case ConjuTime.ConjuEspTempsIndicatif_CondicionalSimple :
                    return "STR_CONJUG_074";
                case ConjuTime.ConjuEspTempsIndicatif_PreteritoPerfecto :
                    return "STR_CONJUG_066";
                case ConjuTime.ConjuEspTempsIndicatif_PreteritoPluscuamperfecto :
                    return "STR_CONJUG_068";
                case ConjuTime.ConjuEspTempsIndicatif_PreteritoAnterior :
                    return "STR_CONJUG_070";
                case ConjuTime.ConjuEspTempsIndicatif_FuturoPerfecto :
                    return "STR_CONJUG_073";
                case ConjuTime.ConjuEspTempsIndicatif_CondicionalCompuesto :
                    return "STR_CONJUG_075";
                // The Spanish subjunctive keys are chosen case by case rather than in sequence;
                // the Mex subjunctive cases further down repeat the same key for each matching
                // member.
                case ConjuTime.ConjuEspTempsSubjonctif_Presente :
                    return "STR_CONJUG_076";
                case ConjuTime.ConjuEspTempsSubjonctif_PreteritoImperfecto1 :
                    return "STR_CONJUG_078";
                case ConjuTime.ConjuEspTempsSubjonctif_PreteritoImperfecto2 :
                    return "STR_CONJUG_079";
                case ConjuTime.ConjuEspTempsSubjonctif_Futuro :
                    return "STR_CONJUG_081";
                case ConjuTime.ConjuEspTempsSubjonctif_PreteritoPerfecto :
                    return "STR_CONJUG_077";
                case ConjuTime.ConjuEspTempsSubjonctif_PreteritoPluscuamperfecto1 :
                    return "STR_CONJUG_080";
                case ConjuTime.ConjuEspTempsSubjonctif_PreteritoPluscuamperfecto2 :
                    return "STR_CONJUG_071";
                case ConjuTime.ConjuEspTempsSubjonctif_FuturoPerfecto :
                    return "STR_CONJUG_082";
                // ConjuEspTempsImperatif and ConjuEspTempsParticipe return string.Empty instead of
                // throwing, so a lookup for them succeeds with no key to resolve.
                case ConjuTime.ConjuEspTempsImperatif :
                    return string.Empty;
                case ConjuTime.ConjuEspTempsInfinitifSimple :
                    return "STR_CONJUG_083";
                case ConjuTime.ConjuEspTempsInfinitifCompuesto :
                    return "STR_CONJUG_084";
                case ConjuTime.ConjuEspTempsGerondifSimple :
                    return "STR_CONJUG_085";
                case ConjuTime.ConjuEspTempsGerondifCompuesto :
                    return "STR_CONJUG_086";
                case ConjuTime.ConjuEspTempsParticipe :
                    return string.Empty;
                // Italian tense keys run 095 to 115, with the two compound indicative tenses given
                // 097 to 099 ahead of passato remoto 100.
                case ConjuTime.ConjuItaTempsIndicatif_Presente :
                    return "STR_CONJUG_095";
                case ConjuTime.ConjuItaTempsIndicatif_Imperfetto :
                    return "STR_CONJUG_096";
                case ConjuTime.ConjuItaTempsIndicatif_PassatoRemoto :
                    return "STR_CONJUG_100";
                case ConjuTime.ConjuItaTempsIndicatif_FuturoSemplice :
                    return "STR_CONJUG_101";
                case ConjuTime.ConjuItaTempsIndicatif_PassatoProssimo :
                    return "STR_CONJUG_097";
                case ConjuTime.ConjuItaTempsIndicatif_TrapassoProssimo :
                    return "STR_CONJUG_098";
                case ConjuTime.ConjuItaTempsIndicatif_TrapassoRemoto :
                    return "STR_CONJUG_099";
                case ConjuTime.ConjuItaTempsIndicatif_FuturoAnteriore :
                    return "STR_CONJUG_102";
                case ConjuTime.ConjuItaTempsSubjonctif_Presente :
                    return "STR_CONJUG_103";
                case ConjuTime.ConjuItaTempsSubjonctif_Imperfetto :
                    return "STR_CONJUG_104";
                case ConjuTime.ConjuItaTempsSubjonctif_Passato :
                    return "STR_CONJUG_105";
                case ConjuTime.ConjuItaTempsSubjonctif_Trapassato :
                    return "STR_CONJUG_106";
                case ConjuTime.ConjuItaTempsConditionnel_Presente :
                    return "STR_CONJUG_107";
                case ConjuTime.ConjuItaTempsConditionnel_Passato :
                    return "STR_CONJUG_108";
                // The Italian imperative has its own key, 109, unlike the Esp, All, Ang, Ame, Dut
                // and Mex imperatives, which all return string.Empty.
                case ConjuTime.ConjuItaTempsImperatif_Presente :
                    return "STR_CONJUG_109";
                case ConjuTime.ConjuItaTempsGerondif_Presente :
                    return "STR_CONJUG_112";
                case ConjuTime.ConjuItaTempsGerondif_Passato :
                    return "STR_CONJUG_113";
                case ConjuTime.ConjuItaTempsInfinitif_Presente :
                    return "STR_CONJUG_110";
                case ConjuTime.ConjuItaTempsInfinitif_Passato :
                    return "STR_CONJUG_111";
                case ConjuTime.ConjuItaTempsParticipe_Presente :
                    return "STR_CONJUG_114";
                case ConjuTime.ConjuItaTempsParticipe_Passato :
                    return "STR_CONJUG_115";
                // German tense keys run 024 to 041, and the participle cases get 038 and 039,
                // lower than the infinitive's 040 and 041 listed before them.
                case ConjuTime.ConjuAllTempsIndicatif_Praesens :
                    return "STR_CONJUG_024";
                case ConjuTime.ConjuAllTempsIndicatif_Prateritum :
                    return "STR_CONJUG_025";
                case ConjuTime.ConjuAllTempsIndicatif_Perfekt :
                    return "STR_CONJUG_026";
                case ConjuTime.ConjuAllTempsIndicatif_Plusquamperfekt :
                    return "STR_CONJUG_027";
                case ConjuTime.ConjuAllTempsIndicatif_Futur1 :
                    return "STR_CONJUG_028";
                case ConjuTime.ConjuAllTempsIndicatif_Futur2 :
                    return "STR_CONJUG_029";
                case ConjuTime.ConjuAllTempsSubjonctif_Praesens :
                    return "STR_CONJUG_030";
                case ConjuTime.ConjuAllTempsSubjonctif_Prateritum :
                    return "STR_CONJUG_031";
                case ConjuTime.ConjuAllTempsSubjonctif_Perfekt :
                    return "STR_CONJUG_032";
                case ConjuTime.ConjuAllTempsSubjonctif_Plusquamperfekt :
                    return "STR_CONJUG_033";
                case ConjuTime.ConjuAllTempsSubjonctif_Futur1 :
                    return "STR_CONJUG_034";
                case ConjuTime.ConjuAllTempsSubjonctif_Futur2 :
                    return "STR_CONJUG_035";
                case ConjuTime.ConjuAllTempsConditionnel_Konditional1 :
                    return "STR_CONJUG_036";
                case ConjuTime.ConjuAllTempsConditionnel_Konditional2 :
                    return "STR_CONJUG_037";
                // This is the only German tense that returns string.Empty.
                case ConjuTime.ConjuAllTempsImperatif :
                    return string.Empty;
                case ConjuTime.ConjuAllTempsInfinitif_Prasens :
                    return "STR_CONJUG_040";
                case ConjuTime.ConjuAllTempsInfinitif_Perfekt :
                    return "STR_CONJUG_041";
                case ConjuTime.ConjuAllTempsParticipe_Prasens :
                    return "STR_CONJUG_038";
                case ConjuTime.ConjuAllTempsParticipe_Perfekt :
                    return "STR_CONJUG_039";
                // English tense keys run 042 to 064. Present subjunctive is 062 and past
                // subjunctive 064, and 063 is not returned by any case in this method.
                case ConjuTime.ConjuAngTempsIndicatif_SimplePresent :
                    return "STR_CONJUG_042";
                case ConjuTime.ConjuAngTempsIndicatif_PresentContinuous :
                    return "STR_CONJUG_043";
                case ConjuTime.ConjuAngTempsIndicatif_SimplePreterite :
                    return "STR_CONJUG_044";
                case ConjuTime.ConjuAngTempsIndicatif_PreteriteContinuous :
                    return "STR_CONJUG_045";
                case ConjuTime.ConjuAngTempsIndicatif_SimplePresentPerfect :
                    return "STR_CONJUG_046";
                case ConjuTime.ConjuAngTempsIndicatif_PresentPerfectContinuous :
                    return "STR_CONJUG_047";
                case ConjuTime.ConjuAngTempsIndicatif_SimplePastPerfect :
                    return "STR_CONJUG_048";
                case ConjuTime.ConjuAngTempsIndicatif_PastPerfectContinuous :
                    return "STR_CONJUG_049";
                case ConjuTime.ConjuAngTempsIndicatif_SimpleFuture :
                    return "STR_CONJUG_050";
                case ConjuTime.ConjuAngTempsIndicatif_FutureContinuous :
                    return "STR_CONJUG_051";
                case ConjuTime.ConjuAngTempsIndicatif_SimpleFuturePerfect :
                    return "STR_CONJUG_052";
                case ConjuTime.ConjuAngTempsIndicatif_FuturePerfectContinuous :
                    return "STR_CONJUG_053";
                case ConjuTime.ConjuAngTempsConditionnel_SimplePresent :
                    return "STR_CONJUG_054";
                case ConjuTime.ConjuAngTempsConditionnel_PresentContinuous :
                    return "STR_CONJUG_055";
                case ConjuTime.ConjuAngTempsConditionnel_SimplePerfect :
                    return "STR_CONJUG_056";
                case ConjuTime.ConjuAngTempsConditionnel_PerfectContinuous :
                    return "STR_CONJUG_057";
                case ConjuTime.ConjuAngTempsImperatif :
                    return string.Empty;
                case ConjuTime.ConjuAngTempsInfinitif_Present :
                    return "STR_CONJUG_058";
                case ConjuTime.ConjuAngTempsInfinitif_Past :
                    return "STR_CONJUG_059";
                case ConjuTime.ConjuAngTempsParticipe_Present :
                    return "STR_CONJUG_060";
                case ConjuTime.ConjuAngTempsParticipe_Past :
                    return "STR_CONJUG_061";
                case ConjuTime.ConjuAngTempsSubjonctif_Present :
                    return "STR_CONJUG_062";
                case ConjuTime.ConjuAngTempsSubjonctif_Past :
                    return "STR_CONJUG_064";
                // The Ame tenses reuse the Ang keys except for three members, so Ang and Ame
                // labels differ only there.
                case ConjuTime.ConjuAmeTempsIndicatif_SimplePresent :
                    return "STR_CONJUG_042";
                case ConjuTime.ConjuAmeTempsIndicatif_PresentContinuous :
                    return "STR_CONJUG_043";
                case ConjuTime.ConjuAmeTempsIndicatif_SimplePreterite :
                    return "STR_CONJUG_044";
                case ConjuTime.ConjuAmeTempsIndicatif_PreteriteContinuous :
                    return "STR_CONJUG_045";
                case ConjuTime.ConjuAmeTempsIndicatif_SimplePresentPerfect :
                    return "STR_CONJUG_046";
                case ConjuTime.ConjuAmeTempsIndicatif_PresentPerfectContinuous :
                    return "STR_CONJUG_047";
                case ConjuTime.ConjuAmeTempsIndicatif_SimplePastPerfect :
                    return "STR_CONJUG_048";
                case ConjuTime.ConjuAmeTempsIndicatif_PastPerfectContinuous :
                    return "STR_CONJUG_049";
                case ConjuTime.ConjuAmeTempsIndicatif_SimpleFuture :
                    return "STR_CONJUG_050";
                case ConjuTime.ConjuAmeTempsIndicatif_FutureContinuous :
                    return "STR_CONJUG_051";
                case ConjuTime.ConjuAmeTempsIndicatif_SimpleFuturePerfect :
                    return "STR_CONJUG_052";
                case ConjuTime.ConjuAmeTempsIndicatif_FuturePerfectContinuous :
                    return "STR_CONJUG_053";
                case ConjuTime.ConjuAmeTempsConditionnel_SimplePresent :
                    return "STR_CONJUG_054";
                case ConjuTime.ConjuAmeTempsConditionnel_PresentContinuous :
                    return "STR_CONJUG_055";
                case ConjuTime.ConjuAmeTempsConditionnel_SimplePerfect :
                    return "STR_CONJUG_056";
                case ConjuTime.ConjuAmeTempsConditionnel_PerfectContinuous :
                    return "STR_CONJUG_057";
                case ConjuTime.ConjuAmeTempsImperatif :
                    return string.Empty;
                // Ame infinitive present and past return 152 and 153, while the Ang infinitives
                // return 058 and 059, making this one of the three places where the groups differ.
                case ConjuTime.ConjuAmeTempsInfinitif_Present :
                    return "STR_CONJUG_152";
                case ConjuTime.ConjuAmeTempsInfinitif_Past :
                    return "STR_CONJUG_153";
                case ConjuTime.ConjuAmeTempsParticipe_Present :
                    return "STR_CONJUG_060";
                case ConjuTime.ConjuAmeTempsParticipe_Past :
                    return "STR_CONJUG_061";
                case ConjuTime.ConjuAmeTempsSubjonctif_Present :
                    return "STR_CONJUG_062";
                // Ame past subjunctive returns 154, whereas Ang past subjunctive returns 064; the
                // present subjunctive uses 062 in both groups.
                case ConjuTime.ConjuAmeTempsSubjonctif_Past :
                    return "STR_CONJUG_154";
                // Dutch indicative keys run 087 to 094 in case order. The remaining four Dutch
                // tenses return string.Empty, even though the matching Dut modes have keys 141 to
                // 144.
                case ConjuTime.ConjuDutTempsIndicatif_Present :
                    return "STR_CONJUG_087";
                case ConjuTime.ConjuDutTempsIndicatif_Past :
                    return "STR_CONJUG_088";
                case ConjuTime.ConjuDutTempsIndicatif_Future :
                    return "STR_CONJUG_089";
                case ConjuTime.ConjuDutTempsIndicatif_Conditional :
                    return "STR_CONJUG_090";
                case ConjuTime.ConjuDutTempsIndicatif_PresentPerfect :
                    return "STR_CONJUG_091";
                case ConjuTime.ConjuDutTempsIndicatif_PastPerfect :
                    return "STR_CONJUG_092";
                case ConjuTime.ConjuDutTempsIndicatif_FuturePerfect :
                    return "STR_CONJUG_093";
                case ConjuTime.ConjuDutTempsIndicatif_ConditionalPerfect :
                    return "STR_CONJUG_094";
                case ConjuTime.ConjuDutTempsImperatif :
                    return string.Empty;
                case ConjuTime.ConjuDutTempsInfinitif :
                    return string.Empty;
                case ConjuTime.ConjuDutTempsParticipePr :
                    return string.Empty;
                case ConjuTime.ConjuDutTempsParticipePa :
                    return string.Empty;
                // Every Ara tense throws the same ConjugationException, matching the three Ara
                // modes in the mode lookup; none of these tenses returns a key or string.Empty.
                case ConjuTime.ConjuAraTempsVoixActive_Accompli :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                case ConjuTime.ConjuAraTempsVoixActive_InccompliIndicatif :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                case ConjuTime.ConjuAraTempsVoixActive_InccompliSubjonctif :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                case ConjuTime.ConjuAraTempsVoixActive_InccompliApocope :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                case ConjuTime.ConjuAraTempsVoixPassive_Accompli :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                case ConjuTime.ConjuAraTempsVoixPassive_InccompliIndicatif :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                case ConjuTime.ConjuAraTempsVoixPassive_InccompliSubjonctif :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                case ConjuTime.ConjuAraTempsVoixPassive_InccompliApocope :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                case ConjuTime.ConjuAraTempsImperatif :
                    throw new ConjugationException("This conjugation time does not have a LAN ID.");
                // Each Mex tense returns the same key as the Esp tense of the same name, including
                // string.Empty for the imperative and participle.
                case ConjuTime.ConjuMexTempsIndicatif_Presente: return "STR_CONJUG_065";
                case ConjuTime.ConjuMexTempsIndicatif_PreteritoImprefecto: return "STR_CONJUG_067";
                case ConjuTime.ConjuMexTempsIndicatif_PreteritoIndefinido: return "STR_CONJUG_069";
                case ConjuTime.ConjuMexTempsIndicatif_Futuro: return "STR_CONJUG_072";
                case ConjuTime.ConjuMexTempsIndicatif_CondicionalSimple: return "STR_CONJUG_074";
                case ConjuTime.ConjuMexTempsIndicatif_PreteritoPerfecto: return "STR_CONJUG_066";
                case ConjuTime.ConjuMexTempsIndicatif_PreteritoPluscuamperfecto: return "STR_CONJUG_068";
                case ConjuTime.ConjuMexTempsIndicatif_PreteritoAnterior: return "STR_CONJUG_070";
                case ConjuTime.ConjuMexTempsIndicatif_FuturoPerfecto: return "STR_CONJUG_073";
                case ConjuTime.ConjuMexTempsIndicatif_CondicionalCompuesto: return "STR_CONJUG_075";
                case ConjuTime.ConjuMexTempsSubjonctif_Presente: return "STR_CONJUG_076";
                case ConjuTime.ConjuMexTempsSubjonctif_PreteritoImperfecto1: return "STR_CONJUG_078";
                case ConjuTime.ConjuMexTempsSubjonctif_PreteritoImperfecto2: return "STR_CONJUG_079";
                case ConjuTime.ConjuMexTempsSubjonctif_Futuro: return "STR_CONJUG_081";
                case ConjuTime.ConjuMexTempsSubjonctif_PreteritoPerfecto: return "STR_CONJUG_077";
                case ConjuTime.ConjuMexTempsSubjonctif_PreteritoPluscuamperfecto1: return "STR_CONJUG_080";
                case ConjuTime.ConjuMexTempsSubjonctif_PreteritoPluscuamperfecto2: return "STR_CONJUG_071";
                case ConjuTime.ConjuMexTempsSubjonctif_FuturoPerfecto: return "STR_CONJUG_082";
                case ConjuTime.ConjuMexTempsImperatif: return string.Empty;
                case ConjuTime.ConjuMexTempsInfinitifSimple: return "STR_CONJUG_083";
                case ConjuTime.ConjuMexTempsInfinitifCompuesto: return "STR_CONJUG_084";
                case ConjuTime.ConjuMexTempsGerondifSimple: return "STR_CONJUG_085";
                case ConjuTime.ConjuMexTempsGerondifCompuesto: return "STR_CONJUG_086";
                case ConjuTime.ConjuMexTempsParticipe: return string.Empty;
                default:
                    // Any id with no case, including a member added to ConjuTime later without a
                    // case here, throws with the raw number, for example "Unknown conjugation
                    // time: 9999".
                    throw new ConjugationException("Unknown conjugation time: " + timeId);
            }
        }
    }
}

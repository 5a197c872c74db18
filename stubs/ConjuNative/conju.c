/* ConjuNative: a stand-in for the Windows conjugation engines ConjuALL/AME/ANG/ARB/DUT/ESP/FRA/ITA/
 * MEX.cdll, written from their callers (projects/ConjugationLibrary: *NativeMethods.cs, *ConjugationTool.cs,
 * ConjuMode.cs, ConjuTime.cs, ConjuTypeRenvoi.cs, ConjuSpecialInformation.cs, LanConversion.cs; and
 * projects/Selvivik.TellMeMore.ContentAccess/ConjugationAccess.cs). It is not the maker's engine: it
 * conjugates regular verbs by rule, plus the auxiliaries that the compound tenses need.
 * One source, one .so per language (built with -DCONJU_LANG="FRA", ...; see Makefile).
 * Contract as the callers use it: modes and tenses are asked for and conjugated by position (the mode's
 * position in the mode list, the tense's position within its mode); the *Enums lists give the ConjuMode and
 * ConjuTime ids. Conjugue keeps its result for the person/form/element accessors (one form per person).
 * (flag & 2) asks for the personal pronouns; voix is not used (active voice). Lists and the language name
 * are written as UTF-8 (LPStr under Mono), verbs and element text travel as UTF-16 (LPWStr). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wch;
enum { T_FORME, T_PRONOM, T_AUX, T_PONCT, T_PARTICULE, T_REFLECHI, T_RELATIF, T_IMPERATIF, T_ANNEXE, T_NONCONJ };
enum { I_AUX, I_G1, I_G2, I_G3, I_REG, I_IRR, I_FAIBLE, I_FORT, I_INCONNU };
enum { F_REFLAFTER = 1, F_MEX = 2, F_BRIT = 4, F_FRA = 8, F_ENG = 16, F_DUT = 32, F_ALL = 64, F_ITA = 128, F_ARA = 256 };

/* A tense: its mode position and name, and either the endings of a simple tense (classes split by '|',
 * persons by ','; one item = a form without person; "-" = no such person; "pre~suf" = around the stem;
 * '*' = the infinitive; S/D/G = English -s/-ed/-ing; T = Dutch t/d) or a compound rule: tokens split by
 * ' ': "@verb.N" verb (empty = the verb's own auxiliary) in tense N, "%N" the verb in tense N, "+word"
 * an annex word, "word" a fixed auxiliary word. */
typedef struct { int mode; const char *name, *end, *comp; } Tense;
#define S(m, n, e) { m, n, e, 0 }
#define C(m, n, r) { m, n, 0, r }
#define N(a) ((int)(sizeof(a) / sizeof(*(a))))

static const Tense FRA_T[] = {
    S(0, "Présent", "e,es,e,ons,ez,ent|is,is,it,issons,issez,issent|s,s,,ons,ez,ent"),
    S(0, "Imparfait", "ais,ais,ait,ions,iez,aient|issais,issais,issait,issions,issiez,issaient|ais,ais,ait,ions,iez,aient"),
    S(0, "Passé simple", "ai,as,a,âmes,âtes,èrent|is,is,it,îmes,îtes,irent|is,is,it,îmes,îtes,irent"),
    S(0, "Futur simple", "erai,eras,era,erons,erez,eront|irai,iras,ira,irons,irez,iront|rai,ras,ra,rons,rez,ront"),
    C(0, "Passé composé", "@.0 %20"), C(0, "Plus-que-parfait", "@.1 %20"),
    C(0, "Passé antérieur", "@.2 %20"), C(0, "Futur antérieur", "@.3 %20"),
    S(1, "Présent", "e,es,e,ions,iez,ent|isse,isses,isse,issions,issiez,issent|e,es,e,ions,iez,ent"),
    S(1, "Imparfait", "asse,asses,ât,assions,assiez,assent|isse,isses,ît,issions,issiez,issent|isse,isses,ît,issions,issiez,issent"),
    C(1, "Passé", "@.8 %20"), C(1, "Plus-que-parfait", "@.9 %20"),
    S(0, "Conditionnel présent", "erais,erais,erait,erions,eriez,eraient|irais,irais,irait,irions,iriez,iraient|rais,rais,rait,rions,riez,raient"),
    C(0, "Conditionnel passé 1re forme", "@.12 %20"), C(0, "Conditionnel passé 2e forme", "@.9 %20"),
    S(2, "Présent", "-,e,-,ons,ez,-|-,is,-,issons,issez,-|-,s,-,ons,ez,-"), C(2, "Passé", "@.15 %20"),
    S(3, "Présent", "er|ir|re"), C(3, "Passé", "@.17 %20"),
    S(4, "Présent", "ant|issant|ant"), S(4, "Passé", "é|i|u"),
    C(5, "Présent", "+en %19"), C(5, "Passé", "+en @.19 %20"),
};
static const Tense ESP_T[] = {
    S(0, "Presente", "o,as,a,amos,áis,an|o,es,e,emos,éis,en|o,es,e,imos,ís,en"),
    S(0, "Pretérito imperfecto", "aba,abas,aba,ábamos,abais,aban|ía,ías,ía,íamos,íais,ían|ía,ías,ía,íamos,íais,ían"),
    S(0, "Pretérito indefinido", "é,aste,ó,amos,asteis,aron|í,iste,ió,imos,isteis,ieron|í,iste,ió,imos,isteis,ieron"),
    S(0, "Futuro", "aré,arás,ará,aremos,aréis,arán|eré,erás,erá,eremos,eréis,erán|iré,irás,irá,iremos,iréis,irán"),
    S(0, "Condicional", "aría,arías,aría,aríamos,aríais,arían|ería,erías,ería,eríamos,eríais,erían|iría,irías,iría,iríamos,iríais,irían"),
    C(0, "Pretérito perfecto", "@.0 %23"), C(0, "Pretérito pluscuamperfecto", "@.1 %23"),
    C(0, "Pretérito anterior", "@.2 %23"), C(0, "Futuro perfecto", "@.3 %23"), C(0, "Condicional compuesto", "@.4 %23"),
    S(1, "Presente", "e,es,e,emos,éis,en|a,as,a,amos,áis,an|a,as,a,amos,áis,an"),
    S(1, "Pretérito imperfecto (-ra)", "ara,aras,ara,áramos,arais,aran|iera,ieras,iera,iéramos,ierais,ieran|iera,ieras,iera,iéramos,ierais,ieran"),
    S(1, "Pretérito imperfecto (-se)", "ase,ases,ase,ásemos,aseis,asen|iese,ieses,iese,iésemos,ieseis,iesen|iese,ieses,iese,iésemos,ieseis,iesen"),
    S(1, "Futuro", "are,ares,are,áremos,areis,aren|iere,ieres,iere,iéremos,iereis,ieren|iere,ieres,iere,iéremos,iereis,ieren"),
    C(1, "Pretérito perfecto", "@.10 %23"), C(1, "Pretérito pluscuamperfecto (-ra)", "@.11 %23"),
    C(1, "Pretérito pluscuamperfecto (-se)", "@.12 %23"), C(1, "Futuro perfecto", "@.13 %23"),
    S(2, "Imperativo", "-,a,e,emos,ad,en|-,e,a,amos,ed,an|-,e,a,amos,id,an"),
    S(3, "Infinitivo simple", "ar|er|ir"), C(3, "Infinitivo compuesto", "@.19 %23"),
    S(4, "Gerundio simple", "ando|iendo|iendo"), C(4, "Gerundio compuesto", "@.21 %23"),
    S(5, "Participio", "ado|ido|ido"),
};
static const Tense ITA_T[] = {
    S(0, "Presente", "o,i,a,iamo,ate,ano|o,i,e,iamo,ete,ono|o,i,e,iamo,ite,ono"),
    S(0, "Imperfetto", "avo,avi,ava,avamo,avate,avano|evo,evi,eva,evamo,evate,evano|ivo,ivi,iva,ivamo,ivate,ivano"),
    S(0, "Passato remoto", "ai,asti,ò,ammo,aste,arono|ei,esti,é,emmo,este,erono|ii,isti,ì,immo,iste,irono"),
    S(0, "Futuro semplice", "erò,erai,erà,eremo,erete,eranno|erò,erai,erà,eremo,erete,eranno|irò,irai,irà,iremo,irete,iranno"),
    C(0, "Passato prossimo", "@.0 %20"), C(0, "Trapassato prossimo", "@.1 %20"),
    C(0, "Trapassato remoto", "@.2 %20"), C(0, "Futuro anteriore", "@.3 %20"),
    S(1, "Presente", "i,i,i,iamo,iate,ino|a,a,a,iamo,iate,ano|a,a,a,iamo,iate,ano"),
    S(1, "Imperfetto", "assi,assi,asse,assimo,aste,assero|essi,essi,esse,essimo,este,essero|issi,issi,isse,issimo,iste,issero"),
    C(1, "Passato", "@.8 %20"), C(1, "Trapassato", "@.9 %20"),
    S(2, "Presente", "erei,eresti,erebbe,eremmo,ereste,erebbero|erei,eresti,erebbe,eremmo,ereste,erebbero|irei,iresti,irebbe,iremmo,ireste,irebbero"),
    C(2, "Passato", "@.12 %20"),
    S(3, "Presente", "-,a,i,iamo,ate,ino|-,i,a,iamo,ete,ano|-,i,a,iamo,ite,ano"),
    S(4, "Presente", "ando|endo|endo"), C(4, "Passato", "@.15 %20"),
    S(5, "Presente", "are|ere|ire"), C(5, "Passato", "@.17 %20"),
    S(6, "Presente", "ante|ente|ente"), S(6, "Passato", "ato|uto|ito"),
};
static const Tense ALL_T[] = {
    S(0, "Präsens", "e,st,t,en,t,en"), S(0, "Präteritum", "te,test,te,ten,tet,ten"),
    C(0, "Perfekt", "@.0 %18"), C(0, "Plusquamperfekt", "@.1 %18"),
    C(0, "Futur I", "@werden.0 %15"), C(0, "Futur II", "@werden.0 %18 @.15"),
    S(1, "Präsens", "e,est,e,en,et,en"), S(1, "Präteritum", "te,test,te,ten,tet,ten"),
    C(1, "Perfekt", "@.6 %18"), C(1, "Plusquamperfekt", "@.7 %18"),
    C(1, "Futur I", "@werden.6 %15"), C(1, "Futur II", "@werden.6 %18 @.15"),
    C(2, "Konditional I", "@werden.7 %15"), C(2, "Konditional II", "@werden.7 %18 @.15"),
    S(3, "Imperativ", "-,e,-,en,t,en"),
    S(4, "Präsens", "en"), C(4, "Perfekt", "%18 @.15"),
    S(5, "Präsens", "end"), S(5, "Perfekt", "ge~t"),
};
static const Tense ENG_T[] = {
    S(0, "Simple present", ",,S,,,"), C(0, "Present continuous", "@be.0 %19"),
    S(0, "Simple preterite", "D,D,D,D,D,D"), C(0, "Preterite continuous", "@be.2 %19"),
    C(0, "Present perfect", "@have.0 %20"), C(0, "Present perfect continuous", "@have.0 been %19"),
    C(0, "Past perfect", "@have.2 %20"), C(0, "Past perfect continuous", "@have.2 been %19"),
    C(0, "Future", "@will.0 %17"), C(0, "Future continuous", "@will.0 be %19"),
    C(0, "Future perfect", "@will.0 have %20"), C(0, "Future perfect continuous", "@will.0 have been %19"),
    C(1, "Present", "@will.2 %17"), C(1, "Present continuous", "@will.2 be %19"),
    C(1, "Perfect", "@will.2 have %20"), C(1, "Perfect continuous", "@will.2 have been %19"),
    S(2, "Imperative", ""), S(3, "Present", ""), C(3, "Past", "have %20"),
    S(4, "Present", "G"), S(4, "Past", "D"),
    S(5, "Present", ",,,,,"), S(5, "Past", "D,D,D,D,D,D"),
};
static const Tense DUT_T[] = {
    S(0, "Onvoltooid tegenwoordige tijd", ",t,t,*,*,*"), S(0, "Onvoltooid verleden tijd", "Te,Te,Te,Ten,Ten,Ten"),
    C(0, "Onvoltooid toekomende tijd", "@zullen.0 %9"), C(0, "Onvoltooid verleden toekomende tijd", "@zullen.1 %9"),
    C(0, "Voltooid tegenwoordige tijd", "@.0 %11"), C(0, "Voltooid verleden tijd", "@.1 %11"),
    C(0, "Voltooid toekomende tijd", "@zullen.0 %11 @.9"), C(0, "Voltooid verleden toekomende tijd", "@zullen.1 %11 @.9"),
    S(1, "Gebiedende wijs", "-,,-,-,t,-"), S(2, "Infinitief", "*"),
    S(3, "Tegenwoordig deelwoord", "*d"), S(4, "Voltooid deelwoord", "ge~T"),
};
#define AK "ت,ت,ت,,ت,نا,تما,ا,تا,تم,تن,وا,ن"
#define AI "أ~,ت~,ت~ين,ي~,ت~,ن~,ت~ان,ي~ان,ت~ان,ت~ون,ت~ن,ي~ون,ي~ن"
#define AS "أ~,ت~,ت~ي,ي~,ت~,ن~,ت~ا,ي~ا,ت~ا,ت~وا,ت~ن,ي~وا,ي~ن"
static const Tense ARA_T[] = {
    S(0, "Accompli", AK), S(0, "Inaccompli indicatif", AI), S(0, "Inaccompli subjonctif", AS), S(0, "Inaccompli apocope", AS),
    S(1, "Accompli", AK), S(1, "Inaccompli indicatif", AI), S(1, "Inaccompli subjonctif", AS), S(1, "Inaccompli apocope", AS),
    S(2, "Imperatif", "-,ا~,ا~ي,-,-,-,ا~ا,-,-,ا~وا,ا~ن,-,-"),
};

/* Auxiliaries and the other verbs the rules can't make: "N=forms" per tense N, ';' between tenses. A tense
 * not listed falls back on the rule. */
typedef struct { const Tense *t; const char *inf, *forms; } Irr;
static const Irr IRR[] = {
    { FRA_T, "avoir", "0=ai,as,a,avons,avez,ont;1=avais,avais,avait,avions,aviez,avaient;2=eus,eus,eut,eûmes,eûtes,eurent;"
      "3=aurai,auras,aura,aurons,aurez,auront;8=aie,aies,ait,ayons,ayez,aient;9=eusse,eusses,eût,eussions,eussiez,eussent;"
      "12=aurais,aurais,aurait,aurions,auriez,auraient;15=-,aie,-,ayons,ayez,-;17=avoir;19=ayant;20=eu" },
    { FRA_T, "être", "0=suis,es,est,sommes,êtes,sont;1=étais,étais,était,étions,étiez,étaient;2=fus,fus,fut,fûmes,fûtes,furent;"
      "3=serai,seras,sera,serons,serez,seront;8=sois,sois,soit,soyons,soyez,soient;9=fusse,fusses,fût,fussions,fussiez,fussent;"
      "12=serais,serais,serait,serions,seriez,seraient;15=-,sois,-,soyons,soyez,-;17=être;19=étant;20=été" },
    { ESP_T, "haber", "0=he,has,ha,hemos,habéis,han;2=hube,hubiste,hubo,hubimos,hubisteis,hubieron;3=habré,habrás,habrá,habremos,habréis,habrán;"
      "4=habría,habrías,habría,habríamos,habríais,habrían;10=haya,hayas,haya,hayamos,hayáis,hayan;"
      "11=hubiera,hubieras,hubiera,hubiéramos,hubierais,hubieran;12=hubiese,hubieses,hubiese,hubiésemos,hubieseis,hubiesen;"
      "13=hubiere,hubieres,hubiere,hubiéremos,hubiereis,hubieren" },
    { ITA_T, "avere", "0=ho,hai,ha,abbiamo,avete,hanno;2=ebbi,avesti,ebbe,avemmo,aveste,ebbero;3=avrò,avrai,avrà,avremo,avrete,avranno;"
      "8=abbia,abbia,abbia,abbiamo,abbiate,abbiano;12=avrei,avresti,avrebbe,avremmo,avreste,avrebbero;14=-,abbi,abbia,abbiamo,abbiate,abbiano" },
    { ITA_T, "essere", "0=sono,sei,è,siamo,siete,sono;1=ero,eri,era,eravamo,eravate,erano;2=fui,fosti,fu,fummo,foste,furono;"
      "3=sarò,sarai,sarà,saremo,sarete,saranno;8=sia,sia,sia,siamo,siate,siano;9=fossi,fossi,fosse,fossimo,foste,fossero;"
      "12=sarei,saresti,sarebbe,saremmo,sareste,sarebbero;14=-,sii,sia,siamo,siate,siano;20=stato" },
    { ALL_T, "haben", "0=habe,hast,hat,haben,habt,haben;1=hatte,hattest,hatte,hatten,hattet,hatten;7=hätte,hättest,hätte,hätten,hättet,hätten" },
    { ALL_T, "sein", "0=bin,bist,ist,sind,seid,sind;1=war,warst,war,waren,wart,waren;6=sei,seiest,sei,seien,seiet,seien;"
      "7=wäre,wärest,wäre,wären,wäret,wären;14=-,sei,-,seien,seid,seien;15=sein;17=seiend;18=gewesen" },
    { ALL_T, "werden", "0=werde,wirst,wird,werden,werdet,werden;1=wurde,wurdest,wurde,wurden,wurdet,wurden;"
      "7=würde,würdest,würde,würden,würdet,würden;18=geworden" },
    { ENG_T, "be", "0=am,are,is,are,are,are;2=was,were,was,were,were,were;20=been;22=were,were,were,were,were,were" },
    { ENG_T, "have", "0=have,have,has,have,have,have;2=had,had,had,had,had,had;20=had;22=had,had,had,had,had,had" },
    { ENG_T, "will", "0=will,will,will,will,will,will;2=would,would,would,would,would,would" },
    { DUT_T, "hebben", "0=heb,hebt,heeft,hebben,hebben,hebben;1=had,had,had,hadden,hadden,hadden;11=gehad" },
    { DUT_T, "zijn", "0=ben,bent,is,zijn,zijn,zijn;1=was,was,was,waren,waren,waren;8=-,wees,-,-,weest,-;9=zijn;10=zijnde;11=geweest" },
    { DUT_T, "zullen", "0=zal,zult,zal,zullen,zullen,zullen;1=zou,zou,zou,zouden,zouden,zouden" },
};

typedef struct {
    const char *code, *name; int tbase; const int *mid; const char *mnames; int imp, np;
    const Tense *t; int nt;
    const char *cls, *pron, *refl, *reflpre, *reflimp, *aux, *etre, *seps, *insep, *skip;
    int info[3]; char agree; int fl, pp;     /* pp: the past participle, which takes no reflexive pronoun */
} Lang;

#define ENGLISH(c_, n_, tb_, m0, f_) { c_, n_, tb_, (const int[]){ m0, m0 + 1, m0 + 2, m0 + 3, m0 + 4, m0 + 5 }, \
    "Indicative|Conditional|Imperative|Infinitive|Participle|Subjunctive", 2, 6, ENG_T, N(ENG_T), .cls = "", \
    .pron = "I|you|he/she/it|we|you|they", .skip = "to ", .info = { I_REG }, .fl = F_ENG | (f_) }
#define SPANISH(c_, tb_, m0, p_, f_) { c_, "Español", tb_, (const int[]){ m0, m0 + 1, m0 + 2, m0 + 3, m0 + 4, m0 + 5 }, \
    "Indicativo|Subjuntivo|Imperativo|Infinitivo|Gerundio|Participio", 2, 6, ESP_T, N(ESP_T), .cls = "ar|er|ir", \
    .pron = p_, .aux = "haber|haber", .info = { I_REG, I_REG, I_REG }, .fl = f_ }
static const Lang LANGS[] = {
    { "FRA", "Français", 0, (const int[]){ 0, 1, 3, 4, 5, 6 }, "Indicatif|Subjonctif|Impératif|Infinitif|Participe|Gérondif", 2, 6,
      FRA_T, N(FRA_T), .cls = "er|ir|re", .pron = "je|tu|il/elle|nous|vous|ils/elles", .refl = "me|te|se|nous|vous|se",
      .reflpre = "se |s'", .reflimp = "moi|toi|soi|nous|vous|soi", .aux = "avoir|être",
      .etre = ",arriver,entrer,rentrer,rester,tomber,monter,retourner,", .info = { I_G1, I_G2, I_G3 }, .agree = 's', .fl = F_FRA, .pp = 20 },
    SPANISH("ESP", 23, 7, "yo|tú|él/ella|nosotros|vosotros|ellos/ellas", 0),
    SPANISH("MEX", 154, 46, "yo|tú|él/ella/usted|nosotros|ustedes|ellos/ellas", F_MEX),
    { "ITA", "Italiano", 47, (const int[]){ 13, 14, 15, 16, 17, 18, 19 },
      "Indicativo|Congiuntivo|Condizionale|Imperativo|Gerundio|Infinito|Participio", 3, 6, ITA_T, N(ITA_T),
      .cls = "are|ere|ire", .pron = "io|tu|lui/lei|noi|voi|loro", .aux = "avere|essere",
      .etre = ",essere,arrivare,entrare,restare,tornare,cascare,diventare,", .info = { I_REG, I_REG, I_REG }, .agree = 'i', .fl = F_ITA },
    { "ALL", "Deutsch", 68, (const int[]){ 20, 21, 22, 23, 24, 25 }, "Indikativ|Konjunktiv|Konditional|Imperativ|Infinitiv|Partizip",
      3, 6, ALL_T, N(ALL_T), .cls = "en", .pron = "ich|du|er/sie/es|wir|ihr|sie/Sie", .refl = "mich|dich|sich|uns|euch|sich",
      .reflpre = "sich ", .aux = "haben|sein", .etre = ",sein,reisen,wandern,folgen,landen,begegnen,",
      .seps = "ab|an|auf|aus|bei|ein|mit|nach|vor|weg|zu|zurück", .insep = "be|ge|er|ver|zer|ent|emp|miss",
      .info = { I_FAIBLE }, .fl = F_ALL | F_REFLAFTER, .pp = 18 },
    ENGLISH("ANG", "English (UK)", 87, 26, F_BRIT),
    ENGLISH("AME", "English (US)", 110, 32, 0),
    { "DUT", "Nederlands", 133, (const int[]){ 38, 39, 40, 41, 42 },
      "Aantonende wijs|Gebiedende wijs|Infinitief|Tegenwoordig deelwoord|Voltooid deelwoord", 1, 6, DUT_T, N(DUT_T),
      .cls = "en", .pron = "ik|jij|hij/zij|wij|jullie|zij", .refl = "me|je|zich|ons|je|zich", .reflpre = "zich ",
      .aux = "hebben|zijn", .etre = ",zijn,landen,", .seps = "aan|af|mee|na|op|toe|terug|uit|weg",
      .insep = "be|ge|ver|her|ont|er", .info = { I_FAIBLE }, .fl = F_DUT | F_REFLAFTER, .pp = 11 },
    { "ARB", "Arabic", 145, (const int[]){ 43, 44, 45 }, "Voix active|Voix passive|Imperatif", 2, 13, ARA_T, N(ARA_T),
      .cls = "", .pron = "أنا|أنتَ|أنتِ|هو|هي|نحن|أنتما|هما|هما|أنتم|أنتن|هم|هن", .info = { I_REG }, .fl = F_ARA },
};

#ifndef CONJU_LANG
#define CONJU_LANG "FRA"
#endif
static const Lang *L = &LANGS[0];
__attribute__((constructor)) static void pick_language(void) {
    for (int i = 0; i < N(LANGS); i++)
        if (!strcmp(LANGS[i].code, CONJU_LANG)) L = &LANGS[i];
}

/* The last conjugation, read by the accessors. */
typedef struct { char s[200]; int type; unsigned char sp; } El;
static El R[13][10];
static int RN[13], NP, INFO = I_INCONNU;
static char BASE[160], SEP[32], TD;
static int REFL;

/* Copies field i of s (fields split by sep; s ends at NUL or at any char of stop) to out; returns the count. */
static int field(const char *s, char sep, const char *stop, int i, char *out) {
    int n = 0; size_t k = 0;
    for (; s && *s && !strchr(stop, *s); s++) {
        if (*s == sep) n++;
        else if (n == i && k < 159) out[k++] = *s;
    }
    out[k] = 0;
    return n + 1;
}
static int vow(char c) { return c && strchr("aeiou", c); }
static int ends(const char *s, const char *e) { size_t n = strlen(s), k = strlen(e); return n >= k && !strcmp(s + n - k, e); }
static int starts(const char *s, const char *list) {
    char p[160];
    for (int i = 0; list && field(list, '|', "", i, p) > i; i++)
        if (!strncmp(s, p, strlen(p))) return (int)strlen(p);
    return 0;
}

static const char *irr(const char *v, int ti) {
    for (int i = 0; i < N(IRR); i++) {
        if (IRR[i].t != L->t || strcmp(IRR[i].inf, v)) continue;
        if (ti < 0) return IRR[i].forms;
        for (const char *s = IRR[i].forms; s; s = strchr(s, ';') ? strchr(s, ';') + 1 : NULL) {
            char *q; long n = strtol(s, &q, 10);
            if (*q == '=' && n == ti) return q + 1;
        }
    }
    return NULL;
}
static int cls(const char *v) {
    char e[160]; size_t n = strlen(v);
    for (int i = 0; field(L->cls, '|', "", i, e) > i; i++)
        if (n > strlen(e) && ends(v, e)) return i;
    return -1;
}
static int conjugable(const char *v) {
    const unsigned char *u = (const unsigned char *)v;
    if (irr(v, -1)) return 1;
    if (L->fl & F_ARA) return strlen(v) == 6 && (u[0] & 0xFE) == 0xD8 && (u[2] & 0xFE) == 0xD8 && (u[4] & 0xFE) == 0xD8;
    for (; *u; u++)
        if (!((*u | 32) >= 'a' && (*u | 32) <= 'z') && *u < 0x80 && !((L->fl & F_ENG) && (*u == ' ' || *u == '-'))) return 0;
    return cls(v) >= 0;
}

/* English -s, -ed and -ing, on the last word. */
static void en(const char *s, char k, char *out) {
    size_t n = strlen(s); const char *w = strrchr(s, ' ');
    char last = s[n - 1], prev = n > 1 ? s[n - 2] : 0;
    int groups = 0;
    for (w = w ? w + 1 : s; *w; w++) groups += vow(*w) && !vow(w[1]);
    int dbl = n >= 3 && !vow(last) && !strchr("wxy", last) && vow(prev) && !vow(s[n - 3]) && (groups == 1 || ((L->fl & F_BRIT) && last == 'l'));
    strcpy(out, s);
    if (k == 'S') {
        if (strchr("sxzo", last) || (last == 'h' && (prev == 's' || prev == 'c'))) strcat(out, "es");
        else if (last == 'y' && !vow(prev)) strcpy(out + n - 1, "ies");
        else strcat(out, "s");
    } else if (k == 'D' && last == 'e') strcat(out, "d");
    else if (k == 'D' && last == 'y' && !vow(prev)) strcpy(out + n - 1, "ied");
    else if (k == 'G' && last == 'e' && prev == 'i') strcpy(out + n - 2, "ying");
    else if (k == 'G' && last == 'e' && n > 2 && !strchr("eyo", prev)) strcpy(out + n - 1, "ing");
    else {
        if (dbl) out[n] = last, out[n + 1] = 0;
        strcat(out, k == 'D' ? "ed" : "ing");
    }
}

static void mkstem(const char *v, int c, char *s) {
    char e[160]; field(L->cls, '|', "", c, e);
    size_t n = strlen(v) - strlen(e);
    memcpy(s, v, n); s[n] = 0;
    if (!(L->fl & F_DUT) || n < 2) return;
    TD = strchr("tkfspx", s[n - 1]) || ends(s, "ch") ? 't' : 'd';             /* 't kofschip */
    if (s[n - 1] == s[n - 2] && !vow(s[n - 1])) s[--n] = 0;                    /* bellen: bel */
    else if (n >= 3 && !vow(s[n - 1]) && strchr("aeou", s[n - 2]) && !vow(s[n - 3])) /* maken: maak */
        s[n] = s[n - 1], s[n - 1] = s[n - 2], s[++n] = 0;
    if (s[n - 1] == 'v') s[n - 1] = 'f';
    else if (s[n - 1] == 'z') s[n - 1] = 's';
}

static void inflect(const char *v, const char *stem, int c, const char *end, char *out) {
    char pre[160] = "", suf[160], b[160];
    const char *t = strchr(end, '~');
    if (t) {
        memcpy(pre, end, t - end); pre[t - end] = 0; strcpy(suf, t + 1);
        int k = starts(v, L->insep);                  /* an inseparable prefix takes no ge-: be|suchen, not be|llen */
        if (!strcmp(pre, "ge") && ((k && strcspn(v + k, "aeiouy\xC3") < strlen(v + k) - 2) || ends(v, "ieren"))) pre[0] = 0;
    } else strcpy(suf, end);
    strcpy(b, stem);
    size_t n = strlen(b); char last = n ? b[n - 1] : 0;
    if (suf[0] == '*') { strcpy(b, v); memmove(suf, suf + 1, strlen(suf)); }
    else if ((L->fl & F_ENG) && suf[0]) { en(b, suf[0], out); return; }
    else if (L->fl & F_DUT) {
        char *T = strchr(suf, 'T');
        if (T) *T = TD;
        if ((!strcmp(suf, "t") && last == 't') || (T && !suf[1] && (last == 't' || last == 'd'))) suf[0] = 0;
    } else if (L->fl & F_ALL) {
        if ((last == 't' || last == 'd') && (suf[0] == 's' || suf[0] == 't')) { memmove(suf + 1, suf, strlen(suf) + 1); suf[0] = 'e'; }
        else if ((strchr("szx", last) || ends(b, "ß")) && !strcmp(suf, "st")) strcpy(suf, "t");
    } else if ((L->fl & F_FRA) && (suf[0] == 'a' || suf[0] == 'o' || !strncmp(suf, "â", 2))) {
        if (last == 'g') strcat(b, "e");
        else if (last == 'c') strcpy(b + n - 1, "ç");
    } else if ((L->fl & F_ITA) && c == 0) {
        if ((last == 'c' || last == 'g') && (suf[0] == 'e' || suf[0] == 'i')) strcat(b, "h");
        else if (last == 'i' && (suf[0] == 'i' || (suf[0] == 'e' && n > 1 && strchr("cg", b[n - 2])))) b[n - 1] = 0;
    }
    snprintf(out, 160, "%s%s%s", pre, b, suf);
}

/* The form of v in simple tense ti for person p: -1 can't be made, 0 no such person, 1 no person, 2 person form. */
static int form(const char *v, int ti, int p, int useirr, char *out) {
    char seg[160], end[160], stem[160];
    const char *f = useirr ? irr(v, ti) : NULL;
    int c = 0;
    if (f) field(f, '|', ";", 0, seg);
    else {
        if ((c = cls(v)) < 0 || !L->t[ti].end) return -1;
        field(L->t[ti].end, '|', "", c, seg);
    }
    int n = field(seg, ',', "", 0, end);
    if (n > 1) field(seg, ',', "", (L->fl & F_MEX) && p == 4 ? 5 : p, end);
    if (!strcmp(end, "-")) return 0;
    if (f) strcpy(out, end);
    else mkstem(v, c, stem), inflect(v, stem, c, end, out);
    return n > 1 ? 2 : 1;
}

static void ins(El *e, int *n, int at, const char *s, int type) {
    if (*n >= 10) return;
    memmove(e + at + 1, e + at, (*n - at) * sizeof *e);
    snprintf(e[at].s, sizeof e[at].s, "%s", s);
    e[at].type = type; e[at].sp = 1; (*n)++;
}

/* Splits the caller's verb: markers "{...}" and "to " dropped, reflexive and separable prefixes noted. */
static int parse(const wch *w, int regu) {
    char s[160]; size_t k = 0;
    for (; w && *w && k + 4 < sizeof s; w++) {
        unsigned c = *w;
        if (c < 0x80) s[k++] = (char)c;
        else if (c < 0x800) s[k++] = (char)(0xC0 | c >> 6), s[k++] = (char)(0x80 | (c & 63));
        else s[k++] = (char)(0xE0 | c >> 12), s[k++] = (char)(0x80 | ((c >> 6) & 63)), s[k++] = (char)(0x80 | (c & 63));
    }
    s[k] = 0;
    char *b = strchr(s, '{'), *p = s;
    if (b) *b = 0;
    for (k = strlen(s); k && s[k - 1] == ' '; ) s[--k] = 0;
    while (*p == ' ') p++;
    if (L->skip && !strncmp(p, L->skip, strlen(L->skip))) p += strlen(L->skip);
    p += REFL = starts(p, L->reflpre);
    SEP[0] = 0;
    int sp = regu != 3 ? starts(p, L->seps) : 0;
    if (sp && strpbrk(p + sp, "aeiouäöü") && conjugable(p + sp)) memcpy(SEP, p, sp), SEP[sp] = 0, p += sp;
    snprintf(BASE, sizeof BASE, "%s", p);
    return BASE[0] != 0;
}

unsigned int ConjuGetVersionNumber(void) { return 100; }
void ConjuGetLangue(char *lang) { strcpy(lang, L->name); }
unsigned char ConjuConjugable(const wch *verbe) { return parse(verbe, 2) && conjugable(BASE); }

static void list(char *buf, int mode, int ids) {
    char s[2048] = "", x[160];
    int nm = field(L->mnames, '|', "", 0, x);
    for (int i = 0; mode < 0 && i < nm; i++) {
        if (ids) snprintf(x, sizeof x, "%d", L->mid[i]); else field(L->mnames, '|', "", i, x);
        strcat(strcat(s, i ? "|" : ""), x);
    }
    for (int i = 0, k = 0; mode >= 0 && i < L->nt; i++) {
        if (L->t[i].mode != mode) continue;
        if (ids) snprintf(x, sizeof x, "%d", L->tbase + i); else snprintf(x, sizeof x, "%s", L->t[i].name);
        strcat(strcat(s, k++ ? "|" : ""), x);
    }
    snprintf(buf, 500, "%s", s);
}
void ConjuEnumereModes(char *mode) { list(mode, -1, 0); }
void ConjuEnumereModesEnums(char *mode) { list(mode, -1, 1); }
void ConjuEnumereTemps(int mode, char *temps) { if (mode >= 0) list(temps, mode, 0); else temps[0] = 0; }
void ConjuEnumereTempsEnums(char *temps, int mode) { if (mode >= 0) list(temps, mode, 1); else temps[0] = 0; }

unsigned char ConjuConjugue(const wch *verbe, int voix, int mode, int temps, int auxi, int regu, int flag) {
    NP = 0; INFO = I_INCONNU;
    (void)voix;
    if (!parse(verbe, regu) || !conjugable(BASE) || (regu == 1 && !irr(BASE, -1))) return 0;
    int ti = -1;
    for (int i = 0, k = 0; i < L->nt && ti < 0; i++)
        if (L->t[i].mode == mode && k++ == temps) ti = i;
    if (ti < 0) return 0;
    char tok[160], out[160], aux[160], x[200];
    snprintf(x, sizeof x, ",%s,", BASE);
    int etre = auxi == 0 || (auxi != 1 && (((L->fl & F_FRA) && REFL) || (L->etre && strstr(L->etre, x))));
    field(L->aux ? L->aux : "", '|', "", etre, aux);
    for (int p = 0; p < L->np; p++) {
        El *e = R[NP];
        int n = 0, pdep = 0, absent = 0, hadaux = 0, first = -1;
        for (const char *q = L->t[ti].comp ? L->t[ti].comp : "#"; *q; ) {
            size_t len = strcspn(q, " ");
            memcpy(tok, q, len); tok[len] = 0;
            for (q += len; *q == ' '; q++) {}
            int res = 1, type = tok[0] == '+' ? T_ANNEXE : T_AUX;
            if (tok[0] == '@') {
                char *dot = strchr(tok, '.'); *dot = 0;
                res = form(tok[1] ? tok + 1 : aux, atoi(dot + 1), p, 1, out);
                hadaux |= !tok[1];
            } else if (tok[0] == '%' || tok[0] == '#') {
                type = T_FORME;
                res = form(BASE, tok[0] == '#' ? ti : atoi(tok + 1), p, regu != 0, out);
                if (res == 1 && SEP[0]) memmove(out + strlen(SEP), out, strlen(out) + 1), memcpy(out, SEP, strlen(SEP));
                if (res == 1 && hadaux && etre && p >= 3 && L->agree == 's') strcat(out, "s");
                if (res == 1 && hadaux && etre && p >= 3 && L->agree == 'i' && ends(out, "o")) out[strlen(out) - 1] = 'i';
            } else strcpy(out, tok + (tok[0] == '+'));
            if (res < 0) { NP = 0; return 0; }
            if (res == 0) absent = pdep = 1;
            if (res == 2) pdep = 1;
            if (first < 0 && type != T_ANNEXE) first = n;
            ins(e, &n, n, out, type);
            if (type == T_FORME && res == 2 && SEP[0]) ins(e, &n, n, SEP, T_PARTICULE);
        }
        if (absent) continue;
        if (REFL && L->refl && !pdep && ti == L->pp) {}
        else if (REFL && L->refl && !pdep) field(L->refl, '|', "", 2, x), ins(e, &n, first, x, T_REFLECHI);
        else if (REFL && L->refl && mode == L->imp && L->reflimp) {
            field(L->reflimp, '|', "", p, out); snprintf(x, sizeof x, "-%s", out);
            e[first].sp = 0; ins(e, &n, first + 1, x, T_IMPERATIF);
        } else if (REFL && L->refl) {
            field(L->refl, '|', "", p, x);
            ins(e, &n, (L->fl & F_REFLAFTER) || mode == L->imp ? first + 1 : first, x, T_REFLECHI);
        }
        if ((flag & 2) && pdep && mode != L->imp) field(L->pron, '|', "", p, x), ins(e, &n, 0, x, T_PRONOM);
        for (int i = 0; (L->fl & F_FRA) && i + 1 < n; i++) {
            const char *nx = e[i + 1].s;
            if ((!strcmp(e[i].s, "je") || !strcmp(e[i].s, "me") || !strcmp(e[i].s, "te") || !strcmp(e[i].s, "se"))
                && (strchr("aeiouhAEIOUH", nx[0]) || (unsigned char)nx[0] == 0xC3))
                e[i].s[1] = '\'', e[i].sp = 0;
        }
        e[n - 1].sp = 0;
        RN[NP++] = n;
        if (!pdep) break;
    }
    INFO = irr(BASE, -1) ? I_AUX : L->info[cls(BASE) > 0 ? cls(BASE) : 0];
    return NP > 0;
}

unsigned int ConjuNombrePersonnes(void) { return (unsigned)NP; }
unsigned int ConjuNombreFormes(unsigned int p) { return p < (unsigned)NP; }
unsigned int ConjuNombreElements(unsigned int p, unsigned int f) { return p < (unsigned)NP && f == 0 ? (unsigned)RN[p] : 0; }
static El *el(unsigned p, unsigned f, unsigned e) { return p < (unsigned)NP && f == 0 && e < (unsigned)RN[p] ? &R[p][e] : NULL; }
void ConjuAccesElementChaine(wch *element, unsigned int p, unsigned int f, unsigned int e) {
    El *x = el(p, f, e);
    const unsigned char *u = (const unsigned char *)(x ? x->s : "");
    size_t k = 0;
    while (*u && k < 499) {
        unsigned c = *u++;
        if (c >= 0xE0) c = (c & 15) << 12, c |= (*u++ & 63u) << 6, c |= *u++ & 63u;
        else if (c >= 0xC0) c = (c & 31) << 6, c |= *u++ & 63u;
        element[k++] = (wch)c;
    }
    element[k] = 0;
}
int ConjuAccesElementType(unsigned int p, unsigned int f, unsigned int e) { El *x = el(p, f, e); return x ? x->type : T_NONCONJ; }
unsigned char ConjuAccesElementEspaceApres(unsigned int p, unsigned int f, unsigned int e) { El *x = el(p, f, e); return x && x->sp; }
int ConjuSpecialInformation(void) { return INFO; }

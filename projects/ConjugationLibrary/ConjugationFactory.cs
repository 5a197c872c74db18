/*
 * Maps a ConjuLanguage value to a new IConjugationTool bound to that language's native functions.
 * A fresh instance is created on every call and nothing is cached, so callers that need one tool
 * should keep the returned object.
 */
namespace ConjugationLibrary {
    public static class ConjugationFactory {

        public static IConjugationTool GetConjugationTool(ConjuLanguage lang) {
            switch (lang) {

                case ConjuLanguage.All:
                    return new AllConjugationTool();

                case ConjuLanguage.Ame:
                    return new AmeConjugationTool();

                case ConjuLanguage.Ang:
                    return new AngConjugationTool();

                case ConjuLanguage.Arb:
                    return new ArbConjugationTool();

                case ConjuLanguage.Dut:
                    return new DutConjugationTool();

                case ConjuLanguage.Esp:
                    return new EspConjugationTool();

                case ConjuLanguage.Fra:
                    return new FraConjugationTool();

                case ConjuLanguage.Ita:
                    return new ItaConjugationTool();

                case ConjuLanguage.Mex:
                    return new MexConjugationTool();

                // A value with no case, such as an arbitrary integer cast to ConjuLanguage, raises
                // ConjugationException without a message.
                default:
                    throw new ConjugationException();

            }
        }
    }
}

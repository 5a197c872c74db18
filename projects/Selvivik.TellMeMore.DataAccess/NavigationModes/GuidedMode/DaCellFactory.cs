/*
 * Creates DaCell instances behind IDaCell, with one overload per DaCell constructor: no
 * transaction setting, a flag saying whether a transaction is needed, or an existing transaction
 * to join.
 */
using System.Data.Common;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode {
    public static class DaCellFactory {

        public static IDaCell CreateFactory() {
            return new DaCell();
        }

        public static IDaCell CreateFactory(bool needTransaction) {
            return new DaCell(needTransaction);
        }

        public static IDaCell CreateFactory(DbTransaction reusableTransaction) {
            return new DaCell(reusableTransaction);
        }
    }
}

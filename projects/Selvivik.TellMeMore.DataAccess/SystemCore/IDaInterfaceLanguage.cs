/*
 * Reads interface languages and turns them on by code.
 */
using System.Collections.ObjectModel;
   
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaInterfaceLanguage : IDaDataReader<InterfaceLanguage>, IDaTransaction
    {
        SelvivikId ApplicationDefaultInterfaceLanguageId();

        /// <summary>
        /// Takes language codes as strings rather than SelvivikId values.
        /// </summary>
        void EnableLanguages(Collection<string> languages);
    }
}

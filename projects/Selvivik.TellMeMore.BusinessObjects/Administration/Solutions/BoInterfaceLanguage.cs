using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Solutions 
{
    /// <summary>
    /// Provides methods related to solution interface languages.
    /// </summary>
    public static class BoInterfaceLanguage {
        /// <summary>
        /// <para>Returns all the available interface languages and their localized descriptions
        /// in their own language.</para><para>An interface language can be used as a solution language or a 
        /// combo language, like French, English, European Spanish, USA Spanish, Russian, Chinese Mandarin and so on.</para>
        /// </summary>
        /// <returns>Collection of InterfaceLanguage BusinessData.</returns>
        public static Collection<InterfaceLanguage> GetAvailableInterfaceLanguages() {
            try {
                // Each Name is used as a lookup key and replaced by the localized string for that
                // language's own id, so every language is shown in its own language.
                Collection<InterfaceLanguage> interfaceLanguages = DaInterfaceLanguageFactory.CreateFactory().SelectAll();
                foreach (InterfaceLanguage interfaceLanguage in interfaceLanguages) {
                    // This overwrites Name on the returned objects, so the original key is no
                    // longer available afterwards.
                    interfaceLanguage.Name = Strings.Instance.GetString(interfaceLanguage.Name, interfaceLanguage.Id);
                }
                return interfaceLanguages;
            }
            catch (BusinessException) {
                throw;
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }
    }
}

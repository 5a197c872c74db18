/*
 * Builds, once for the application, the list of script references declared in the
 * SelvivikJavaScriptResource configuration section, sorted by each entry's loading order, and
 * keeps it in application state under the same key. Every page then copies that stored list into
 * its ScriptManager, so the scripts are emitted in the configured order without rereading
 * configuration. Nothing is registered until the initializer has run and stored a non-empty list.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Reflection;
using System.Web;
using System.Web.UI;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// This class exposes methods to load and register the configured java script resources.
    /// </summary>
    public static class JavaScriptResourceConfiguration
    {
        /// <summary>
        /// This key is used to get the configuration section and to save and get the script references
        /// </summary>
        public const string ScriptReferencesKey = "SelvivikJavaScriptResource";

        /// <summary>
        /// Initailize configuration setting
        /// </summary>
        public static void InitializeScriptReferences()
        {
            // A missing section, or one of another type, makes this a no-op and leaves application
            // state untouched.
            JavaScriptResourceSection configSection = ConfigurationManager.GetSection(ScriptReferencesKey) as JavaScriptResourceSection;
            if (configSection != null)
            {
                Collection<ScriptReference> references = new Collection<ScriptReference>();
                int currentLoadingSequence = 0;
                // Each outer pass collects the entries whose LoadingOrder equals the current
                // counter, keeping configuration order among ties, and the loop stops once every
                // entry has been collected. Example: orders 2, 0, 2 give pass 0 the second entry,
                // pass 1 nothing, and pass 2 the first then the third. The loop only ends if every
                // LoadingOrder is zero or greater.
                while (references.Count < configSection.Collection.Count)
                {
                    for (int i = 0; i < configSection.Collection.Count; i++)
                    {
                        JavaScriptResource resource = configSection.Collection[i];
                        if (resource.LoadingOrder == currentLoadingSequence)
                        {
                            references.Add(new ScriptReference(resource.ResourceName, resource.Assembly));
                        }
                    }

                    currentLoadingSequence++;
                }

                // Lock the application state while storing the script references.
                HttpContext.Current.Application.Lock();
                try
                {
                    HttpContext.Current.Application.Set(ScriptReferencesKey, references);
                }
                finally
                {
                    HttpContext.Current.Application.UnLock();
                }
            }
        }

        /// <summary>
        /// This method is used to register script resource based on loading order.
        /// 1. call InitializeScriptReferences in Application_Start first to get all values in configuration and save the values in Application state management,
        /// 2. Then we can call RegisterScriptResouceByOrder in page or master page to register all the configuration javascript resource in the order as provided.
        /// </summary>
        /// <param name="scriptManager">ScriptManager object</param>
        public static void RegisterScriptResourceByOrder(ScriptManager scriptManager)
        {
            // Reads the collection stored by InitializeScriptReferences; the same ScriptReference
            // instances are added, in list order, to every page's ScriptManager.
            Collection<ScriptReference> references =
                HttpContext.Current.Application[ScriptReferencesKey] as Collection<ScriptReference>;

            if (scriptManager == null || references == null || references.Count == 0)
            {
                return;
            }

            for (int i = 0; i < references.Count; i++)
            {
                scriptManager.Scripts.Add(references[i]);
            }
        }
    }
}

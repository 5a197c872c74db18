/*
 * Runs glossary caching for one discipline on a separate thread: StartThread stores the discipline
 * id in a new instance, whose Start launches Run on a fresh thread and returns that thread at
 * once, without waiting for caching to finish.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    using System.Threading;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;

    /// <summary>
    ///  Class used for creating a separate Thread and starting Caching Methods.
    /// </summary>
    public class StartGlossaryCachingThread
    {
        public SelvivikId DisciplineId { get; private set; }

        /// <summary>
        /// Protected, so outside callers reach this only through StartThread or a subclass.
        /// </summary>
        protected StartGlossaryCachingThread(SelvivikId disciplineId)
        {
            this.DisciplineId = disciplineId;
        }
        
        protected void Run()
        {
            ActivityCatalogue.StartGlossaryCaching(this.DisciplineId);
        }

        protected Thread Start()
        {
            // The delegate keeps this instance alive, so Run can read DisciplineId on the new
            // thread.
            var cacheThread = new Thread(Run);
            cacheThread.Start();
            return cacheThread;
        }

        public static Thread StartThread(SelvivikId disciplineId)
        {
            var thread = new StartGlossaryCachingThread(disciplineId);
            return thread.Start();
        }
    }
}

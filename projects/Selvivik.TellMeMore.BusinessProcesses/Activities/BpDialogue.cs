using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.DataAccess;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System;
using System.Security.Permissions;
using Selvivik.Tracing;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Business process relatifs aux activités de type dialogue.
    /// </summary>
    /// <typeparam name="TActivityDialogue">Type de l'activité.</typeparam>
    /// <typeparam name="TSubActivityDialogue">Type de la sous activité.</typeparam>
    public abstract class BpDialogue<TActivityDialogue, TSubActivityDialogue> : BpActivityExercise<TActivityDialogue, TSubActivityDialogue>
        where TActivityDialogue : ActivityDialogue
        where TSubActivityDialogue : SubActivityDialogue
    {
        /// <summary>
        /// Constructeur.
        /// </summary>
        protected BpDialogue()
        {
        }
    }
}

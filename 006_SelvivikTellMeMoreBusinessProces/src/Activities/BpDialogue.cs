using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Activities.Exposure;
using Selvivik.TellMeMore.BusinessData.Activities.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Scoring;
using Selvivik.TellMeMore.BusinessData.Activities.Tracking;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Administration;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Media;
using Selvivik.TellMeMore.BusinessData.Content.Presentation;
using Selvivik.TellMeMore.BusinessData.Content.Product;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.DataAccess;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessProcesses.Contexts;
using Selvivik.TellMeMore.BusinessProcesses.Services;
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

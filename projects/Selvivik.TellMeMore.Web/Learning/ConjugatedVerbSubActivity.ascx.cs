/*
 * Passes conjugation data into the embedded verb display control: the owner sets ConjugatedVerb,
 * Moods and Verb, then LoadControls copies them, the verb's name and two localized default labels
 * into tmmConjugatedVerbControl. All three properties must be set before LoadControls is called.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Selvivik.Log;
using Selvivik.Web;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The processor type and its assembly are named by string, so the compiler does not check them
    /// against the ConjugatedVerbsSubActivityProcessor class.
    /// </summary>
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.ConjugatedVerbsSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class ConjugatedVerbSubActivity : SubActivityControlBase<SubActivityConjugatedVerb>
    {
        #region Controls

        protected ConjugatedVerbControl tmmConjugatedVerbControl;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the conjugated verb.
        /// </summary>
        public ConjugatedVerb ConjugatedVerb { get; set; }

        /// <summary>
        /// Gets or sets a collection of Conjugation moods
        /// </summary>
        public Collection<ConjugationMood> Moods { get; set; }

        /// <summary>
        /// Gets or sets the verb
        /// </summary>
        public Verb Verb { get; set; }

        /// <summary>
        /// Gets or sets the current verb text
        /// </summary>
        public String CurrentVerbText { get; set; }

        #endregion

        /// <summary>
        /// Has no body; all setup of the child control happens in LoadControls.
        /// </summary>
        protected override void InitializeControlProperties()
        {

        }

        public override void LoadControls()
        {
            tmmConjugatedVerbControl.ConjugatedVerb = ConjugatedVerb;
            // Moods are appended one at a time to the child control's own collection instead of
            // replacing it; a null Moods or ConjugatedVerb throws a NullReferenceException here or
            // two lines below.
            foreach (ConjugationMood mood in Moods)
            {
                tmmConjugatedVerbControl.Moods.Add(mood);
            }
            tmmConjugatedVerbControl.Verb = Verb;
            // The displayed verb text comes from ConjugatedVerb.VerbName, not from the Verb
            // property.
            tmmConjugatedVerbControl.VerbText = ConjugatedVerb.VerbName;
            // The two default labels come from resource strings, not from the verb data.
            tmmConjugatedVerbControl.DefaultMoodAndTenseText = LocalizationUtility.GetResourceString("STR_ALL_MOODS_AND_TENSES");
            tmmConjugatedVerbControl.DefaultTenseText = LocalizationUtility.GetResourceString("STR_ALL_TENSES");
           
        }               
        
    }
}

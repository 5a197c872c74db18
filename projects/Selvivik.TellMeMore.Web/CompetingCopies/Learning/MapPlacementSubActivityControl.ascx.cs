/*
 * Builds a map-placement exercise where images on a map are paired by position with text or sound
 * items in a source panel. During pre-render, each image is created in the map panel and given its
 * own drag-and-drop extender; when the activity's media is text or sound, the matching source item
 * is created too. During load, the solution and correction buttons and the drag-and-drop extender
 * events are wired up. The Dragged handler then hides or restores source items by index.
 */
using System;
using System.Web.UI;

using Selvivik.TellMeMore.Business;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Drag and drop sub activity.
    /// </summary>
    public partial class MapPlacementSubActivityControl : BaseSubActivityControl
    {
        #region ╠══════════════════════╣ Overridden methods ├─────────────────────────

        /// <summary>
        /// Performs the pre-render processing for the sub-activity control.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // ChildObjects and ParentObjects are read at the same index, so for text or sound
            // media ParentObjects must hold at least as many entries as ChildObjects.
            for (int index = 0; index < Pair.ChildObjects.Count; index++)
            {
                // Create image
                ImageObject image = (ImageObject)Pair.ChildObjects[index];
                image.CreateImage(Page, pnlMap);

                // Create text
                TextObject text;

                // When the media is neither Text nor Sound, only the image and its extender are
                // created for this index.
                if (ParentActivity.MediaObject == LearningMediaObject.Text)
                {
                    text = (TextObject)Pair.ParentObjects[index];
                    text.CreateText(Page, pnlSource);
                }

                // Create sound
                SoundObject sound;

                if (ParentActivity.MediaObject == LearningMediaObject.Sound)
                {
                    sound = (SoundObject)Pair.ParentObjects[index];
                    sound.CreateSound(Page, pnlSource);
                }

                // Create extender
                DragAndDropExtender extender = new DragAndDropExtender();
                extender.SkinID               = Profile.Settings.Visualization.SkinId;
                // The index keeps each extender ID unique within this control, for example
                // extDragAndDrop0 and extDragAndDrop1 for two images.
                extender.ID                   = "extDragAndDrop" + index;
                // The target is the image control that CreateImage just set up, so the extender
                // must be built after that call.
                extender.TargetControlID      = image.ImageControl.ID;
                extender.ClientControl        = image.ImageControl;
                extender.ClientContainerID    = "";
                extender.ClientFinalContainer = "";
                extender.DropZoneElementID    = "";

                Controls.Add(extender);
            }
        }

        /// <summary>
        /// Performs the load processing for the sub-activity control.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Postback events fire after Load, so subscribing here on every request lets these
            // handlers run for the current postback.
            btnSolution.Click     += BtnSolution_Click;
            btnCorrection.Click   += BtnCorrection_Click;
            extDrapAndDrop.Drop   += BtnValidation_Click;
            extDrapAndDrop.Dragged+= ExtDrapAndDrop_Dragged;
        }


        void ExtDrapAndDrop_Dragged(object sender, DragEventArgs e)
        {
            // Actions other than found and init are ignored.
            switch (e.Action)
            {
                case "found":
                    // ItemIndex is used as a position in pnlSource's controls, so it relies on
                    // source items having been added in the same order as the pairs.
                    pnlSource.Controls[e.ItemIndex].Visible = false;
                    break;
                case "init":
                    pnlSource.Controls[e.ItemIndex].Visible = true;
                    extDrapAndDrop.ResetRecord(e.ItemIndex);
                    break;
            }
        }

        #endregion
    }
}

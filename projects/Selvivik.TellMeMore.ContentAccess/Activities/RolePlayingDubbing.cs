namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    #region Using Directives
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Selvivik.EditorialContent.Exploitation;
    using Selvivik.EditorialContent.Exploitation.Enumerations;
#if ADBYG
    using Selvivik.Log;
#endif
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
    using Selvivik.TellMeMore.BusinessData.Content.RolePlayingDubbing;
    using Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;
    using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
    using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
    using Link = Selvivik.EditorialContent.Exploitation.Link;
    #endregion

    #region Class RolePlayingDubbing

    /// <summary>
    /// Wraps an editorial content role-playing dubbing object.
    /// </summary>
    internal sealed class RolePlayingDubbing : Core, IRolePlayingDubbing
    {
        #region Variables

        /// <summary>
        /// Activity ID
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Translation languages
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// Role playing support2
        /// </summary>
        private RolePlayingVideoSupport _support;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RolePlayingDubbing class
        /// </summary>
        /// <param name="activityId">Activity ID</param>
        /// <param name="translationLanguages">Translation languages</param>
        /// <param name="sentenceId">Sentence ID</param>
        internal RolePlayingDubbing(
            SelvivikId activityId,
            Collection<string> translationLanguages,
            SelvivikId sentenceId)
        {
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;

            // Generating the AI object from server
           GenerateContentObject(_activityId);

            foreach (Link mappedLink in this.ContentObject.Links)
            {
                if (mappedLink.ActivityType == EditorialContent.Exploitation.Enumerations.ActivityType.RolePlayingVideoSupport)
                {
                    if (sentenceId == null)
                    {                        
                        this._support = (RolePlayingVideoSupport)ContentReaderFactory.GetActivityReader(new SelvivikId(mappedLink.ActivityId + Convert.ToInt32(TellMeMore.Types.ActivityType.RolePlayingVideoSupport).ToString(CultureInfo.InvariantCulture)), TellMeMore.Types.ActivityType.RolePlayingVideoSupport, this._translationLanguages);
                        break;
                    }
                    else
                    {                    
                        this._support = (RolePlayingVideoSupport)FormReaderFactory.GetFormReader(sentenceId, this._translationLanguages);
                        break;
                    }
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Injects editorial content object.
        /// </summary>
        /// <returns>An editorial content role-playing dubbing object.</returns>
        Activity IActivityReader.GetActivity()
        {
            try
            {
                // We create the activity
                ActivityRolePlayingDubbing act = new ActivityRolePlayingDubbing();

                
                    if (this._support != null)
                    {
                        // We get the content RolePlayingVideoSupport
                        ActivityRolePlayingVideoSupport rpvs = (ActivityRolePlayingVideoSupport)((IActivityReader)this._support).GetActivity();                                        

                        act.Characters = rpvs.Characters;
                        act.CourseLanguage = rpvs.CourseLanguage;
                        act.Image = rpvs.Image;
                        act.Links = rpvs.Links;
                        act.NumberOfItems = rpvs.NumberOfItems;
                        act.NumberOfSubActivities = rpvs.NumberOfSubActivities;
                        act.RecoLanguageId = rpvs.RecoLanguageId;
                        act.ScriptParagraphs = rpvs.ScriptParagraphs;
                        act.Title = rpvs.Title;
                        act.Video = rpvs.Video;

                        // We set the playable info for the chracters
                        int playableChar = this._support.GetCharacterIndex(((AIRolePlaying)this.ContentObject).CharacterIndex);
                        for (int index = 0; index < act.Characters.Count; index++)
                        {
                            if (index == playableChar)
                            {
                                act.Characters[index].Playable = true;
                            }
                            else
                            {
                                act.Characters[index].Playable = false;
                            }
                        }

                        foreach (Link mappedLink in this.ContentObject.Links)
                        {
                            if (mappedLink.ActivityType == EditorialContent.Exploitation.Enumerations.ActivityType.RolePlayingVideoSupport)
                            {
                                act.LinkToReferenceVideo = GetActivityLink(mappedLink.ActivityId, mappedLink.SubActivityItemId, TellMeMore.Types.ActivityType.RolePlayingVideoSupport);
                                break;
                            }
                        }

                        return act;                    
                    }

                    throw new ContentMappingException("Can't find the video associated to the RPG.");                
            }
            catch (InvalidCastException invalidCast)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", invalidCast);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
        }

        /// <summary>
        /// Gets the sub activity at the specified index.
        /// </summary>
        /// <param name="subActivityIndex">The sub activity index.</param>
        /// <returns>A sub activity object.</returns>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                SubActivityRolePlayingDubbing subAct = new SubActivityRolePlayingDubbing();
                
                    if (this._support != null)
                    {
                        SubActivityRolePlayingVideoSupport rpvs = (SubActivityRolePlayingVideoSupport)((IActivityReader)this._support).GetSubActivity(subActivityIndex);

                        subAct.ActivityId = this._activityId;
                        subAct.Index = subActivityIndex;
                        subAct.Links = rpvs.Links;
                        subAct.ScriptParagraphIndex = rpvs.ScriptParagraphIndex;
                        subAct.RecoItemIndex = rpvs.RecoItemIndex;

                        return subAct;                      
                    }
                    
                    throw new ContentMappingException("Can't find the video associated to the RPG.");                
            }
            catch (InvalidCastException invalidCast)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", invalidCast);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
        }

        /// <summary>
        /// Gets the list positions of contextual form in the sentence.
        /// </summary>
        /// <returns>A collection of position of the sentence's contextual forms.</returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            if (this._support != null)
            {
                return ((IContextualFormReader)this._support).GetPositionsOfContextualForms();
            }

            throw new ContentMappingException("Can't find the video associated to the RPG.");
        }

        /// <summary>
        /// Gets the glossarized form with the specified form ID.
        /// </summary>
        /// <param name="formId">The form ID.</param>
        /// <returns>The glossarized form with the specified form ID.</returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            if (this._support != null)
            {
                return ((IContextualFormReader)this._support).GetGlossarizedContextualForm(formId);
            }

            throw new ContentMappingException("Can't find the video associated to the RPG.");
        }

        /// <summary>
        /// Gets the glossary link.
        /// </summary>
        /// <param name="formId">The form ID.</param>
        /// <returns>The glossary link.</returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            if (this._support != null)
            {
                return ((IContextualFormReader)this._support).GetGlossaryLink(formId);
            }

            throw new ContentMappingException("Can't find the video associated to the RPG.");
        }

        /// <summary>
        /// Sentence method
        /// </summary>
        public Sentence GetContentSentence()
        {
            if (this._support != null)
            {
                return this._support.GetContentSentence();
            }

            throw new ContentMappingException("Can't find the video associated to the RPG.");
        }
        #endregion
    }
    #endregion
}

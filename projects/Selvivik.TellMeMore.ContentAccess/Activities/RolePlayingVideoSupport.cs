namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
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
    using Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;
    using Character = Selvivik.TellMeMore.BusinessData.Content.RolePlaying.Character;
    using CharacterInformation = Selvivik.EditorialContent.Exploitation.Enumerations.CharacterInformation;
    using MediumType = Selvivik.TellMeMore.Types.MediumType;
    using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
    using Link = Selvivik.EditorialContent.Exploitation.Link;
    #endregion

    /// <summary>
    /// Wraps an editorial content role-playing video support object.
    /// </summary>
    internal sealed class RolePlayingVideoSupport : Core, IRolePlayingVideoSupport
    {
        #region Variables

        /// <summary>
        /// Activity ID
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Collection of translation languages
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// Sentence ID
        /// </summary>
        private SelvivikId _sentenceId;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RolePlayingVideoSupport class
        /// </summary>
        /// <param name="activityId">Activity ID</param>
        /// <param name="translationLanguages">Translation languages</param>
        /// <param name="sentenceId">Sentence ID</param>
        internal RolePlayingVideoSupport(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            this._activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            this._translationLanguages = translationLanguages;
            this._sentenceId = sentenceId;

            // Generating the content - AIRolePlaying
            this.GenerateContentObject(this._activityId);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Injects editorial content object.
        /// </summary>
        /// <returns>An editorial content role-playing video support object.</returns>
        Activity IActivityReader.GetActivity()
        {
            try
            {
                // We create the activity
                ActivityRolePlayingVideoSupport act = new ActivityRolePlayingVideoSupport();

                // We set characteristics of the activity
                if (this._activityId != null && this._activityId.ToString() != null && this._activityId.ToString().Length == 20)
                {
                    act.RecoLanguageId = GetRecoLanguageId(this._activityId.ToString().Substring(0, 2));
                    act.CourseLanguage = GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2));
                }
                else
                {
                    if (this._activityId == null || this._activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid activity ID: " + this._activityId.ToString());
                    }
                }

                act.NumberOfSubActivities = 0;
                act.NumberOfItems = this.ContentObject.NumberOfItems;



                foreach (Link mappedLink in this.ContentObject.Links)
                {
                    if (mappedLink.ActivityType == EditorialContent.Exploitation.Enumerations.ActivityType.Grammar)
                    {
                        AddGrammarLink(act.Links, mappedLink.ActivityId, mappedLink.SubActivityItemId, this._translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(act.Links, mappedLink.ActivityId, mappedLink.SubActivityItemId, mappedLink.ActivityType);
                    }
                }

                // We build the characters of the activity
                Dictionary<int, int> charDictionary = new Dictionary<int, int>();
                foreach (int charId in ((AIAudioVideo)this.ContentObject).Characters.Keys)
                {
                    EditorialContent.Exploitation.Character exploitationChar =
                        (EditorialContent.Exploitation.Character)((AIAudioVideo)this.ContentObject).Characters[charId];

                    Character character = new Character();
                    character.Name = (string)exploitationChar.Information[CharacterInformation.Name];
                    character.Avatar.MediumType = MediumType.Image;
                    character.Avatar.Reference = GetMediumIdForPresentation(_activityId, exploitationChar.Image.Id, EditorialContent.Exploitation.Enumerations.ActivityType.RolePlayingVideoSupport, EditorialContent.Exploitation.Enumerations.MediumType.Image);
                    character.Playable = exploitationChar.IsPlayable;

                    charDictionary.Add(charId, act.Characters.Count);
                    act.Characters.Add(character);
                }

                // We build the script paragraphs
                int activityId = Convert.ToInt32(TellMeMore.Types.ActivityType.RolePlayingVideoSupport);
                int paragraphIndex = 0;
                foreach (Paragraph exploitationParagraph in ((AIAudioVideo)this.ContentObject).Script)
                {
                    ScriptParagraph paragraph = new ScriptParagraph();
                    paragraph.CharacterIndex = charDictionary[exploitationParagraph.CharacterId];
                    paragraph.ParagraphText = GetBusinessSentence(_activityId, exploitationParagraph.Text, this._activityId + "_" + activityId + "_" + paragraphIndex, false, this._translationLanguages);

                    int sliceIndex = 0;
                    foreach (Transcription exploitationSlice in ((SliceCollection)(exploitationParagraph.Text.Slices[SliceType.PhoneticTranscription])).Slices)
                    {
                        RecoItem item = new RecoItem();
                        item.StartIndex = exploitationSlice.IndexStart;
                        item.EndIndex = exploitationSlice.IndexEnd;
                        item.PhoneticTranscription = exploitationSlice.Text;
                        Zone time = (Zone)((SliceCollection)(exploitationParagraph.Text.Slices[SliceType.Codeset])).Slices[sliceIndex + 1];
                        item.StartTime = time.Values[0];
                        item.EndTime = item.StartTime + time.Values[1];
                        paragraph.RecoItems.Add(item);
                        act.NumberOfSubActivities++;
                        sliceIndex++;
                    }

                    act.ScriptParagraphs.Add(paragraph);
                    paragraphIndex++;
                }

                // We build the visual elements of the activity
                act.Video.MediumType = MediumType.Video;
                act.Video.Reference = GetMediumIdForPresentation(_activityId, ((AIAudioVideo)this.ContentObject).Support.Id, EditorialContent.Exploitation.Enumerations.ActivityType.RolePlayingVideoSupport, EditorialContent.Exploitation.Enumerations.MediumType.Video);
                act.Image.MediumType = MediumType.Image;
                act.Image.Reference = GetMediumIdForPresentation(_activityId, ((AIAudioVideo)this.ContentObject).Image.Id, EditorialContent.Exploitation.Enumerations.ActivityType.RolePlayingVideoSupport, EditorialContent.Exploitation.Enumerations.MediumType.Image);

                // We create the RolePlayingVideoSupport title
                act.Title = GetBusinessSentence(_activityId, ((AIAudioVideo)this.ContentObject).Title, this._activityId + "_" + activityId + "_T", false, this._translationLanguages);
                return act;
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
                int activityId = Convert.ToInt32(TellMeMore.Types.ActivityType.RolePlayingVideoSupport);

                // First we get prepared to fill the info
                SubActivityRolePlayingVideoSupport subAct = new SubActivityRolePlayingVideoSupport();
                SelvivikId id = new SelvivikId(this._activityId.ToString() + activityId);
                subAct.ActivityId = id;
                subAct.Index = subActivityIndex;

                // We fill the subActivity with info
                int curItem = 0;
                
                for (int index = 0; index < ((AIAudioVideo)this.ContentObject).Script.Count; index++)
                {
                    for (int j = 0; j < ((SliceCollection)(((AIAudioVideo)this.ContentObject).Script[index].Text.Slices[SliceType.PhoneticTranscription])).Slices.Count; j++)
                    {
                        if (curItem == subActivityIndex)
                        {
                            subAct.ScriptParagraphIndex = index;
                            subAct.RecoItemIndex = j;
                        }

                        curItem++;
                    }
                }

                return subAct;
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
            try
            {
                Collection<ContextualFormPosition> forms = new Collection<ContextualFormPosition>();
                Sentence sentence;
                if (this._sentenceId != null && this._sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(this._sentenceId);
                }
                else 
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int formId = 0;
                if (sentence.Slices.ContainsKey(SliceType.Glossary))
                {
                    foreach (GlossaryLink slice in ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices)
                    {
                        ContextualFormPosition form = new ContextualFormPosition();
                        form.BeginIndex = slice.IndexStart;
                        form.EndIndex = slice.IndexEnd;
                        form.FormId = new SelvivikId(formId.ToString(CultureInfo.InvariantCulture));
                        forms.Add(form);
                        formId++;
                    }
                }

                return forms;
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
        /// Gets the glossarized form with the specified form ID.
        /// </summary>
        /// <param name="formId">The form ID.</param>
        /// <returns>The glossarized form with the specified form ID.</returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Sentence sentence;
                if (this._sentenceId != null && this._sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(this._sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int glossaryId = 0;

                if (!int.TryParse(formId.ToString(), out glossaryId))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                return GetGlossarizedForm(this._activityId, this._sentenceId, formId, sentence, glossaryId, this._translationLanguages, TellMeMore.Types.ActivityType.RolePlayingVideoSupport);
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
        /// Gets the glossary link.
        /// </summary>
        /// <param name="formId">The form ID.</param>
        /// <returns>The glossary link.</returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            Sentence sentence;
            if (this._sentenceId != null && this._sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(this._sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int glossaryId = 0;

            if (!int.TryParse(formId.ToString(), out glossaryId))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            if (sentence.Slices.ContainsKey(SliceType.Glossary)
                && ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices != null
                && ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices.Count > glossaryId)
            {
                return (GlossaryLink)((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices[glossaryId];
            }
            
            throw new ContentMappingException("Can not find glossary link.");
        }

        /// <summary>
        /// Sentence method
        /// </summary>
        public Sentence GetContentSentence()
        {
            return this.GetSentenceFromId(this._sentenceId);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// GetCharacterIndex method
        /// </summary>
        /// <param name="charId">Character ID</param>
        /// <returns>The character index</returns>
        internal int GetCharacterIndex(int charId)
        {
            int count = 0;
            foreach (int charIndex in ((AIAudioVideo)(this.ContentObject)).Characters.Keys)
            {
                if (charIndex == charId)
                {
                    return count;
                }

                count++;
            }

            throw new ContentMappingException("Can not find character ID");
        }

        /// <summary>
        /// Gets the sentence from id.
        /// </summary>
        /// <param name="sentenceId">The sentence id.</param>
        /// <returns>The sentence from the specified sentence Id.</returns>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            if (sentenceId.ToString().StartsWith("T", StringComparison.OrdinalIgnoreCase))
            {
                return ((AIAudioVideo)this.ContentObject).Title;
            }
            else
            {
               int id = 0;
               if (int.TryParse(sentenceId.ToString(), out id))
               {
                   return ((AIAudioVideo)this.ContentObject).Script[id].Text;
               }             
            }

            throw new ContentMappingException("Error while mapping the RolePlayingVideoSupport: invalid sentence ID");
        }
        #endregion
    }
}

/*
 * Turns editorial map content into business objects for two kinds of activity: a single map, and a
 * library that lists many maps. The constructor keeps the first 20 characters of the activity id
 * and compares them with the library id that ContentReaderFactory gives for the course language.
 * Only a non-library id loads ContentObject, and every reader branches on that same comparison.
 * Single-map readers build one sub-activity from ContentObject, which holds slice layers,
 * pictogram icons, zooms and a canvas picture. Library readers list maps through CommonAccess and
 * load each map by its own id when asked. Most readers rethrow failures as
 * ContentMappingException.
 */
using System;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using ModelContentType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType;
using ModelMediumType = Selvivik.EditorialContent.Exploitation.Enumerations.MediumType;
using ModelSliceType = Selvivik.EditorialContent.Exploitation.Enumerations.SliceType;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using Link = Selvivik.EditorialContent.Exploitation.Link;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Maps activity adapter. <br />
    /// </summary>
    internal sealed class Maps : Core, IMaps, IActivityReader, ISubActivityReaderById, IContextualFormReader, ISentenceReader
    {
        #region fields

        /// <summary>
        /// Holds only the first 20 characters of the id given to the constructor. Its first two
        /// characters are the discipline id, from which the course culture and the recognition
        /// language are derived.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Passed unchanged to every business sentence and LAN string lookup, so all translations
        /// follow this list.
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// the id of the sentence to get contextual forms from
        /// </summary>
        private SelvivikId _sentenceId;

        /// <summary>
        /// content mode
        /// </summary>
        private Mode _mode;

        #endregion
        
        /// <summary>
        /// The activity id must be non-null and at least 20 characters long, or the Substring calls
        /// throw. The sentence id is only stored here; it is resolved lazily by the contextual-form
        /// and sentence readers.
        /// </summary>
        public Maps(SelvivikId activityId,
            Collection<string> translationLanguages,
            SelvivikId sentenceId,
            Mode mode)
        {
            // For a 24-character id, characters 0 to 19 are kept and the rest is dropped. The
            // sub-activity and sentence keys built later start from this trimmed value.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // The culture comes from the untrimmed id. Both ids share their first two characters,
            // so the result is the same.
            string course_language = GetCultureFromDisciplineId(activityId.ToString().Substring(0, 2));
            if (_activityId.ToString() != ContentReaderFactory.GetMapsActivityId(course_language).ToString())
            {
                // ContentObject exists only for a single map. GetSubActivity and the 'T' case of
                // GetSentenceFromId read it, so they depend on this branch having run.
                GenerateContentObject(_activityId);
            }

            _mode = mode;
        }

        #region IActivityReader Implementation

        /// <inheritdoc/>
        Activity IActivityReader.GetActivity()
        {
            // The concrete type depends only on _mode, while the content branch further down
            // depends on the id. The two choices are independent.
            ActivityMapsBase activity;

            try
            {
                #region mode management

                // management of the green maps activity
                if (_mode == Mode.Library)
                {
                    activity = new ActivityMaps();

                }
                // management of the blue maps activity
                else
                {
                    activity = new ActivityMap();
                }

                #endregion

                #region recoLanguageId & courseLanguage

                // The id must be exactly 20 characters so that its first two characters can be
                // read as the discipline id. The exceptions thrown in the else branch are caught
                // by the generic catch below, so callers receive them wrapped inside a second
                // ContentMappingException.
                if (_activityId != null &&
                    _activityId.ToString() != null &&
                    _activityId.ToString().Length == 20)
                {
                    // The recognition language id and the course culture are both derived from the
                    // same two-character discipline prefix.
                    activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                // throw an exception if the id matches no known cases
                else
                {
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                    }
                }

                #endregion

                #region treatment for activity map

                // This is the same library test as in the constructor, now using the
                // CourseLanguage set just above. The branch taken here therefore agrees with
                // whether ContentObject was loaded.
                if (_activityId.ToString() != ContentReaderFactory.GetMapsActivityId(activity.CourseLanguage).ToString())
                {
                    // A single map always exposes exactly one sub-activity, and its item count
                    // comes from the content.
                    activity.NumberOfItems = ContentObject.NumberOfItems;
                    activity.NumberOfSubActivities = 1;

                    #region handling links objects

                    // content
                    foreach (Link link in ContentObject.Links)
                    {
                        // The editorial link type is cast to the business enum. Grammar links also
                        // need the translation languages; all other links are added with their raw
                        // editorial type.
                        if ((ActivityType)link.ActivityType == ActivityType.Grammar)
                        {
                            // Grammar link
                            AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                        }
                        else
                        {
                            AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                        }

                    }

                    #endregion

                }

                #endregion

                #region treatment for activity book

                else
                {
                    // content library
                    Selvivik.EditorialContent.Exploitation.Indexing.Maps maps_del = CommonAccess.GetMaps(_activityId);

                    // In a library, each indexed map counts both as a sub-activity and as an item.
                    // For example, 12 maps give NumberOfSubActivities = 12 and NumberOfItems = 12.
                    int numberOfMaps = maps_del.MapList.Count;
                    activity.NumberOfSubActivities = numberOfMaps;
                    activity.NumberOfItems = numberOfMaps;
                }

                #endregion
            }
            catch (InvalidCastException ex)
            {
                // InvalidCastException is caught before the general case so that cast failures
                // keep their own message.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
            return activity;
        }

        /// <inheritdoc/>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            // Only valid for a single map. The result is built from the content loaded in the
            // constructor.
            try
            {
                string course_language = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                if (_activityId.ToString() == ContentReaderFactory.GetMapsActivityId(course_language).ToString())
                {
                    // This exception is raised inside the try block, so the generic catch wraps it
                    // and the caller sees it as the inner exception.
                    throw new ContentMappingException("This method should not be used in library mode.");
                }
                else
                {
                    // The trimmed activity id is passed as well. The sub-activity id, the sentence
                    // keys, the activity language and the canvas medium lookup are all built from
                    // it.
                    return GetSubActivity(ContentObject as AIMap, _activityId);
                }
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        #endregion

        #region ISubActivityReaderById Implementation

        /// <inheritdoc/>
        SubActivity ISubActivityReaderById.GetSubActivityById(SelvivikId subActivityId)
        {
            try
            {
                string course_language = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                // This is the reverse of GetSubActivity: only the library may open maps by id,
                // because the library itself has no ContentObject to read.
                if (_activityId.ToString() != ContentReaderFactory.GetMapsActivityId(course_language).ToString())
                {
                    throw new ContentMappingException("This method should not be used in free or guided mode, only library mode.");
                }
                else
                {
                    // The map is loaded on demand using the id that IMaps.GetListOfMaps exposes.
                    // That same id then serves as the activity id for every key and lookup inside
                    // GetSubActivity.
                    AIMap aiFile = ActivityAccess.GetActivityContent(subActivityId) as AIMap;
                    return GetSubActivity(aiFile, subActivityId);
                }
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        #endregion

        #region IContextualFormReader Implementation


        /// <inheritdoc/>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                // A sentence with no glossary-link slices yields an empty collection rather than
                // an error.
                Collection<ContextualFormPosition> contextualFormPositions = new Collection<ContextualFormPosition>();

                Sentence sentence;
                if (_sentenceId != null &&
                    _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // Form ids are the zero-based positions of the glossary links in slice order. For
                // example, the third link gets FormId "2". GetGlossarizedContextualForm and
                // GetGlossaryLink parse this number back to locate the link.
                int formIndex = 0;
                if (sentence.Slices.ContainsKey(ModelSliceType.GlossaryLink))
                {
                    foreach (GlossaryLink gloss_link in ((SliceCollection)sentence.Slices[ModelSliceType.GlossaryLink]).Slices)
                    {
                        ContextualFormPosition position = new ContextualFormPosition();
                        position.BeginIndex = gloss_link.IndexStart;
                        position.EndIndex = gloss_link.IndexEnd;
                        // The invariant culture keeps the digits in a form that int.TryParse reads
                        // back in the two lookup methods.
                        position.FormId = new SelvivikId(formIndex.ToString(CultureInfo.InvariantCulture));
                        contextualFormPositions.Add(position);
                        formIndex++;
                    }
                }

                return contextualFormPositions;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <inheritdoc/>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Sentence sentence;
                if (_sentenceId != null &&
                    _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int formIndex = 0;
                // A formId that is not an integer string, such as "T1", is rejected before any
                // glossary lookup happens.
                if (!int.TryParse(formId.ToString(), out formIndex))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // Both the string form id and its parsed index are handed to the shared Core
                // routine, together with the resolved sentence, the translation languages and
                // ActivityType.Casting.
                GlossarizedContextualForm contextualForm = Core.GetGlossarizedForm(
                _activityId,
                _sentenceId,
                formId,
                sentence,
                formIndex,
                _translationLanguages, ActivityType.Casting);

                return contextualForm;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>
        /// get modelGlossaryLink from id
        /// </summary>
        /// <param name="formId"> the id of the contextual form (index)</param>
        /// <returns>Return modelGlossaryLink</returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Unlike the readers above, this method has no try block. The exceptions it raises,
            // including those from GetSentenceFromId, reach the caller as they are.
            Sentence sentence;
            if (_sentenceId != null &&
                _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int formIndex = 0;
            if (!int.TryParse(formId.ToString(), out formIndex))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The index must be below the slice count. For example, with 3 glossary links, form
            // "3" fails the check and throws "Can not find glossary link."
            if (sentence.Slices.ContainsKey(ModelSliceType.GlossaryLink)
                && ((SliceCollection)sentence.Slices[ModelSliceType.GlossaryLink]).Slices != null
                && ((SliceCollection)sentence.Slices[ModelSliceType.GlossaryLink]).Slices.Count > formIndex)
            {
                return (GlossaryLink)((SliceCollection)sentence.Slices[ModelSliceType.GlossaryLink]).Slices[formIndex];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }
        #endregion

        #region ISentenceReader Implementation

        /// <inheritdoc/>
        Sentence ISentenceReader.GetContentSentence()
        {
            // No null check is made on _sentenceId here, so a missing id fails inside
            // GetSentenceFromId.
            return GetSentenceFromId(_sentenceId);
        }

        #endregion

        #region IMaps Implementation

        /// <inheritdoc/>
        Collection<ActivityMapTitle> IMaps.GetListOfMaps()
        {
            try
            {
                Collection<ActivityMapTitle> list_maps = new Collection<ActivityMapTitle>();
                // The index is read for the current activity id, which for the library is the
                // library id.
                Selvivik.EditorialContent.Exploitation.Indexing.Maps maps = CommonAccess.GetMaps(_activityId);

                foreach (Selvivik.EditorialContent.Exploitation.Indexing.Map map in maps.MapList)
                {
                    ActivityMapTitle map_title = new ActivityMapTitle();
                    // Each entry's Id is the map's own activity id, which is the value to pass to
                    // GetSubActivityById.
                    map_title.Id = new SelvivikId(map.ActivityId);
                    map_title.Name = GetBusinessSentence(_activityId, map.Title, string.Empty, false, _translationLanguages);
                    list_maps.Add(map_title);
                }

                return list_maps;
            }
            catch (CacheException ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The first character of the id selects the source. 'T' returns the title of the loaded
        /// map, so it needs the single-map case. 'S' and 'I' return a new, empty sentence. Any
        /// other character throws, and an empty id throws when the first character is read.
        /// </summary>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            switch (sentenceId.ToString()[0])
            {
                case 'T':
                    return ((AIMap)ContentObject).MapTitle;
                case 'S':
                    return new Sentence();
                case 'I':
                    return new Sentence();
                default:
                    throw new ContentMappingException("Error while mapping the CulturalCards: invalid sentence ID");
            }
        }

        /// <summary>
        /// Gets the sub activity containing resources for the slice viewer.
        /// </summary>
        /// <param name="aiFile">The AI exploitation object.</param>
        /// <param name="activityId">The activity id of the AI.</param>
        /// <returns>
        /// The resources to display a slice viewer with one layer set.
        /// </returns>
        private SubActivity GetSubActivity(AIMap aiFile, SelvivikId activityId)
        {
            try
            {
                #region Common

                // The fixed index 49 is appended to the ids and keys below. For example, for
                // activity id A the sub-activity id is A49 and the title key is A_49_T.
                int subActivityIndex = 49;
                SubActivityMaps subActivity = new SubActivityMaps();
                subActivity.ActivityId = new SelvivikId(activityId + subActivityIndex.ToString(CultureInfo.InvariantCulture));
                subActivity.Title = GetBusinessSentence(activityId, aiFile.MapTitle, activityId + "_" + subActivityIndex.ToString(CultureInfo.InvariantCulture) + "_T", true, _translationLanguages);

                // Gets the activity language
                string activityLanguage = GetCultureFromDisciplineId(activityId.ToString().Substring(0, 2));

                #endregion

                #region Treatment for layers

                // Slices
                for (int layerIndex = 0; layerIndex < aiFile.Layers.Count; layerIndex++)
                {
                    // Each editorial layer becomes one SliceLayer, kept in the same order, so
                    // layer N gets the sentence key A_49_SN.
                    SliceLayer sliceLayer = new SliceLayer();
                    Sentence parameter = new Sentence();
                    // The layer title is first mapped to a LAN id. Titles without a mapping come
                    // back upper-cased and are then looked up as LAN keys themselves.
                    String text = MapLayerName(aiFile.Layers[layerIndex].LayerTitle);
                    parameter.Text = GetLanString(text, activityLanguage);

                    sliceLayer.Name = GetBusinessSentence(
                        activityId,
                        parameter,
                        activityId + "_" + subActivityIndex.ToString(CultureInfo.InvariantCulture) + "_S" + layerIndex,
                        true,
                        _translationLanguages);

                    // The translation that GetBusinessSentence set is replaced by the LAN string
                    // in the translation languages.
                    sliceLayer.Name.Translation = GetLanString(text, _translationLanguages);

                    // Each key is a level in the layer's CalqueNumbers table, and its value holds
                    // that level's slice numbers. If a value is not a Collection<int>, the cast
                    // gives null and that null is stored.
                    foreach (int level in aiFile.Layers[layerIndex].CalqueNumbers.Keys)
                    {
                        LayerImage layerImage = new LayerImage();
                        layerImage.ImageSlices = aiFile.Layers[layerIndex].CalqueNumbers[level] as Collection<int>;
                        sliceLayer.ImageSlices.Add(level, layerImage);
                    }

                    subActivity.Layers.Add(sliceLayer);
                }

                #endregion

                #region Treatment for pictogram layer

                // Get Cultural cards
                Selvivik.EditorialContent.Exploitation.Indexing.CulturalThemes cartomania_themes = CommonAccess.GetCulturalThemes(activityId);

                // Pictograms become icons on a separate layer, which is added after all the slice
                // layers.
                IconLayer iconLayer = new IconLayer();
                for (int pictoIndex1 = 0; pictoIndex1 < aiFile.Pictograms.Count; pictoIndex1++)
                {
                    PositionText pictoPosition = aiFile.Pictograms[pictoIndex1];

                    // Creates icons
                    Icon icon = new Icon();
                    // The pictogram id is the first value of the first zone in the Pictogram
                    // slice. If the slice or the zone is missing, an exception is thrown and the
                    // catch below rewraps it.
                    int icon_id = ((pictoPosition.Text.Slices[ModelSliceType.Pictogram] as SliceCollection).Slices[0] as Zone).Values[0];

                    icon.IconPictogramId = icon_id;
                    // Each pictogram is expected to carry a Link slice. Its first link gives the
                    // cultural card reached from the icon.
                    Link link = (pictoPosition.Text.Slices[ModelSliceType.Link] as SliceCollection).Slices[0] as Selvivik.EditorialContent.Exploitation.Link;
                    icon.Link = GetActivityLink(link.ActivityId, link.SubActivityItemId, ActivityType.CulturalCards);

                    // Gets title Culturalcard
                    icon.Link.Title = GetLanString((cartomania_themes.Themes[icon_id] as Selvivik.EditorialContent.Exploitation.Indexing.Theme).LanId, _translationLanguages);

                    // One cultural card is loaded for each pictogram, so the number of content
                    // reads grows with the icon count.
                    AICulturalCard culturalCard = ActivityAccess.GetActivityContent(new SelvivikId(link.ActivityId)) as AICulturalCard;
                    icon.CulturalCardTitle = culturalCard.CardTitle.Text;

                    icon.Position.PositionX = pictoPosition.PosX;
                    icon.Position.PositionY = pictoPosition.PosY;

                    iconLayer.Icons.Add(icon);
                }

                // The layer name is filled in even when the layer ends up empty. It is read from
                // the LAN id in both the activity language and the translation languages.
                iconLayer.Name.Transcriptions.Add(TranscriptionType.None, GetLanString("STR_PICTOGRAMS", activityLanguage));
                iconLayer.Name.Translation = GetLanString("STR_PICTOGRAMS", _translationLanguages);

                // Adds the pictogram layer at the end of slices layers
                if (iconLayer.Icons.Count > 0)
                {
                    subActivity.Layers.Add(iconLayer);
                }

                #endregion

                #region Final

                // Gets the zoom information
                subActivity.Zooms = aiFile.Zooms;

                // Gets the png
                subActivity.Canvas.MediumType = MediumType.Picture;
                // The canvas is the map picture, looked up from aiFile.Map.Id as an Exercise19
                // picture medium.
                subActivity.Canvas.Reference = GetMediumIdForPresentation(activityId, aiFile.Map.Id, ModelContentType.Exercise19, ModelMediumType.Picture);

                #endregion

                return subActivity;

            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>Maps the layer name present in XML file to a LanId</summary>
        /// <param name="key">the key in XML file</param>
        /// <returns>Returns Lan id</returns>
        private string MapLayerName(string key)
        {
            // The match ignores case because the key is upper-cased first. For example, "Lakes"
            // maps to STR_CARTOMANIA_03, while an unmapped "Deserts" comes back as "DESERTS". A
            // null key throws here, and GetSubActivity's catch rewraps that exception.
            switch (key.ToUpperInvariant())
            {
                case "CONTINENTS":
                    return "STR_EXO_19_CONSIGNE_001";
                case "OCEANS":
                    return "STR_EXO_19_CONSIGNE_002";
                case "SEASLAKES":
                    return "STR_EXO_19_CONSIGNE_004";
                case "SEASOCEANS":
                    return "STR_EXO_19_CONSIGNE_006";
                case "SEASCANALS":
                    return "STR_CARTOMANIA_01";
                case "LAKESOCEANS":
                    return "STR_CARTOMANIA_02";
                case "LAKES":
                    return "STR_CARTOMANIA_03";
                case "SEAS":
                    return "STR_EXO_19_CONSIGNE_008";
                case "ISLANDS":
                    return "STR_EXO_19_CONSIGNE_007";
                case "RELIEFS":
                    return "STR_CARTOMANIA_04";
                case "RIVERS":
                    return "STR_EXO_19_CONSIGNE_003";
                case "RIVERSLAKES":
                    return "STR_EXO_19_CONSIGNE_005";
                case "OTHERS":
                    return "STR_CARTOMANIA_05";
                case "COUNTRIES":
                    return "STR_EXO_19_CONSIGNE_011";
                case "ENGLISH":
                    return "STR_EXO_19_CONSIGNE_014";
                case "SPANISH":
                    return "STR_EXO_19_CONSIGNE_016";
                case "FRENCH":
                    return "STR_CARTOMANIA_06";
                case "GERMAN":
                    return "STR_EXO_19_CONSIGNE_017";
                case "ITALIAN":
                    return "STR_EXO_19_CONSIGNE_018";
                case "CAPITALS":
                    return "STR_EXO_19_CONSIGNE_012";
                case "CITIES":
                    return "STR_SEMANTIC_FAMILY_226";
                case "COMMUNITYCAPITALS":
                    return "STR_EXO_19_CONSIGNE_025";
                case "COMMUNITY":
                    return "STR_EXO_19_CONSIGNE_024";
                case "STATES":
                    return "STR_EXO_19_CONSIGNE_029";
                case "STATECAPITALS":
                    return "STR_EXO_19_CONSIGNE_030";
                case "FEDERALSTATES":
                    return "STR_EXO_19_CONSIGNE_026";
                case "FEDERALSTATECAPITALS":
                    return "STR_EXO_19_CONSIGNE_027";
                case "REGIONS":
                    return "STR_EXO_19_CONSIGNE_023";
                case "COUNTY":
                    return "STR_EXO_19_CONSIGNE_022";
                case "COUNTYTOWN":
                    return "STR_EXO_19_CONSIGNE_028";
                case "BORDERLINES":
                    return "STR_CARTOMANIA_07";
                case "REGIONCAPITALS":
                    return "STR_CARTOMANIA_09";
                case "OTHERCITIES":
                    return "STR_CARTOMANIA_10";
                case "SPANISHCOOF":
                    return "STR_EXO_19_CONSIGNE_032";
                default:
                    return key.ToUpperInvariant();
            }
        }

        #endregion

        #region Public Enum
        /// <summary>Content mode</summary>
        public enum Mode
        {
            /// <summary>
            /// Guided creates an ActivityMap and Library creates an ActivityMaps. Whether the
            /// content is read as one map or as a library is decided by the activity id, not by
            /// this value.
            /// </summary>
            Guided,
            Library
        }
        #endregion
    }
}

/*
 * Maps grammar content, read through GrammarAccess, CommonAccess and Core, into business objects
 * for a grammar explanation activity. The constructor keeps a 20-character activity id and a list
 * of translation languages without the course culture. Each method that reads content gets the
 * course culture from the first two characters of that id. GetActivity builds the category tree
 * and counts the grammar points. GetSubActivityById assembles one grammar point with its parts,
 * subpoint titles and translation images, sorted by image reference. The two IGrammarExplanation
 * methods return lists of titled grammar points, and failures are rethrown as content exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using GrammarClasses = Selvivik.EditorialContent.Exploitation.GrammarClasses;
using Indexing = Selvivik.EditorialContent.Exploitation.Indexing;
using Enumerations = Selvivik.EditorialContent.Exploitation.Enumerations;


namespace Selvivik.TellMeMore.ContentAccess.Activities
{
  /// <summary>
  /// Grammar Explanation activity.
  /// </summary>
  sealed class GrammarExplanation :
    IGrammarExplanation,
    IActivityReader, ISubActivityReaderById
  {
    #region Members

    /// <summary>
    /// Always exactly the first 20 characters of the id given to the constructor. Its first two
    /// characters are the discipline id from which the course culture and recognition language are
    /// derived.
    /// </summary>
    private SelvivikId _activityId;
    /// <summary>
    /// Translation languages in caller order, minus the course culture. Where a single translation
    /// is needed, as for category titles, only the first entry is used.
    /// </summary>
    private Collection<string> _translationLanguages;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="GrammarExplanation"/> class.
    /// </summary>
    internal GrammarExplanation(
      SelvivikId activityId,
      Collection<string> translationLanguages
      )
    {
      //Only the activity part of the id is kept
      _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));

      // The constructor needs an id of at least 20 characters, or Substring throws before any
      // field but the id is set.
      string eicFromId = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
      _translationLanguages = new Collection<string>();
      foreach (string language in translationLanguages)
      {
        // Only entries equal to the course culture are dropped. For input A, B, A with course
        // culture B, the kept list is A, A.
        if (language != eicFromId)
          _translationLanguages.Add(language);
      }
    }

    #region IActivityReader Members

    /// <summary>
    /// Gets the parent activity without the subactivities.
    /// </summary>
    /// <returns>The activity which the sub-activity belongs to.</returns>
    Activity
    IActivityReader.GetActivity()
    {
      // Every failure below, including the ContentMappingException thrown for a bad id, reaches
      // the general catch and is wrapped in a new ContentMappingException.
      try
      {
        ActivityGrammarExplanation activity = new ActivityGrammarExplanation();

        // The id must be non-null and exactly 20 characters long before the discipline prefix is
        // used.
        if (
           (_activityId != null) &&
           (_activityId.ToString() != null) &&
           (_activityId.ToString().Length == 20)
           )
        {
          // The two-character discipline prefix selects both the recognition language and the
          // course culture.
          activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
          activity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
        }
        else if ((_activityId == null) || (_activityId.ToString() == null))
        {
          throw new ContentMappingException("Activity Id is null");
        }
        else
        {
          throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
        }

        //Get the number of sub activities.
        int numberOfSubActivities = GrammarAccess.GetGrammarPointList(_activityId).GrammarPoints.Count;
        // Each grammar point counts as one sub-activity and one item, so both counts are the same.
        activity.NumberOfSubActivities = numberOfSubActivities;
        activity.NumberOfItems = numberOfSubActivities;

        // Maps category ids to text ids, which are cast to int and resolved into titles through
        // GetLanString.
        Indexing.GrammarPointCategories categories = CommonAccess.GetGrammarPointCategories();

        GrammarPointCategory category = new GrammarPointCategory();
        bool first = true;
        string eic = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));

        // Ascending order puts each top-level id, a multiple of 1,000,000, ahead of its
        // subcategories. For example, 2000000, 1010000, 1000000 sorts to 1000000, 1010000,
        // 2000000, and 1010000 becomes a subcategory of 1000000.
        ArrayList sortedCategories = new ArrayList(categories.Categories.Keys);
        sortedCategories.Sort();

        foreach (int categoryId in sortedCategories)
        {
          // A multiple of 1,000,000 starts a new top-level category. Any other id is a subcategory
          // of the top-level category currently open.
          if (categoryId % 1000000 == 0)
          {
            // The first top-level id fills the category object created before the loop. Each later
            // one first stores the open category, then starts a new one.
            if (first)
              first = false;
            else
            {
              activity.GrammarPointCategories.Add(category);
              category = new GrammarPointCategory();
            }
            category.Id = new SelvivikId(categoryId.ToString(CultureInfo.InvariantCulture));
            // The title gets a Latin transcription in the course culture. A translation is set
            // only when at least one translation language is left.
            category.Title.Transcriptions.Add(TranscriptionType.Latin, Core.GetLanString((int)categories.Categories[categoryId], eic));
            if (_translationLanguages.Count > 0)
              category.Title.Translation = Core.GetLanString((int)categories.Categories[categoryId], _translationLanguages[0]);
          }
          else
          {
            // Subcategory titles follow the same rule as top-level titles: course culture plus an
            // optional first translation language.
            GrammarPointCategory subcategory = new GrammarPointCategory();
            subcategory.Id = new SelvivikId(categoryId.ToString(CultureInfo.InvariantCulture));
            subcategory.Title.Transcriptions.Add(TranscriptionType.Latin, Core.GetLanString((int)categories.Categories[categoryId], eic));
            if (_translationLanguages.Count > 0)
              subcategory.Title.Translation = Core.GetLanString((int)categories.Categories[categoryId], _translationLanguages[0]);
            category.GrammarPointSubcategories.Add(subcategory);
          }
        }
        //Add last category
        activity.GrammarPointCategories.Add(category);

        return activity;
      }

      catch (InvalidCastException icex)
      {
        throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
      }
      catch (Exception ex)
      {
        throw new ContentMappingException("Error while mapping the content to the business classes", ex);
      }
    }

    /// <summary>
    /// Gets a sub activity.
    /// </summary>
    /// <param name="subActivityIndex">The index of the sub activity.</param>
    /// <returns>The sub activity.</returns>
    SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
    {
      // Always throws. This reader serves sub-activities only through GetSubActivityById.
      throw new NotImplementedException("This method should not be used.");
    }

    #endregion

    #region ISubActivityReaderById Members

    SubActivity ISubActivityReaderById.GetSubActivityById(SelvivikId subActivityId)
    {
      try
      {
        string defaultTranslation = string.Empty;
        bool noTranslationValues = false;

        // The sub-activity's own id is the 20-character activity id with this model number
        // appended, making 22 characters.
        const int SUBACTIVITY_MODEL_ID = 29;

        SubActivityGrammarExplanation subActivity = new SubActivityGrammarExplanation();
        subActivity.ActivityId = new SelvivikId(_activityId.ToString() + SUBACTIVITY_MODEL_ID);
        // -1 marks the index as not applicable.
        subActivity.Index = -1;//NA value

        // The grammar point is loaded by the requested sub-activity id, not by the stored activity
        // id.
        GrammarClasses.GrammarPoint grammarPoint = GrammarAccess.GetGrammarPoint(subActivityId);
        string eic = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));

        subActivity.GrammarPoint = new BusinessData.Content.Global.GrammarPoint();
        // The title text is read from the Titles entry for the course culture and cast to string.
        // A wrong type surfaces as ContentMappingException.
        subActivity.GrammarPoint.PointTitle.Transcriptions.Add(TranscriptionType.Latin, (string)grammarPoint.Titles[eic]);
        subActivity.GrammarPoint.PointTitle.Translation = Core.GetTranslationsForGrammar(_translationLanguages, grammarPoint.Titles); ;

        // These three lists store ids already handled, so content shared by several grammar parts
        // appears only once. They track subpoint titles, course-culture media and translation
        // media.
        Collection<int> subTitlesProcesed = new Collection<int>();
        Collection<int> mediaProcessed = new Collection<int>();
        Collection<int> translationProcessed = new Collection<int>();

        // Begins as a copy of the translation languages and is narrowed to the languages that have
        // media in every grammar part.
        Collection<string> translationsAvailable = new Collection<string>();

        foreach (string translationLanguage in _translationLanguages)
        {
          translationsAvailable.Add(translationLanguage);
        }


        // First pass, computing the common translation languages. With languages A, B, where part
        // 1 has media in A and B and part 2 only in A, the result is A.
        foreach (string grammarPartId in grammarPoint.GrammarPartListId)
        {
          //Find if there are translations for this GrammarPart
          GrammarClasses.GrammarPart grammarPart = GrammarAccess.GetGrammarPart(new SelvivikId(grammarPartId));
          foreach (string translationLanguage in _translationLanguages)
          {
            if (!grammarPart.Media.ContainsKey(translationLanguage))
              translationsAvailable.Remove(translationLanguage);
          }

          // Once the list is empty it cannot grow again, so the flag means no language covers all
          // parts. It is also set when there are no translation languages but there is at least
          // one part.
          if (translationsAvailable.Count == 0)
            noTranslationValues = true;
        }

        // The default translation is the first common language in caller order. It stays empty
        // when there is none.
        if (translationsAvailable.Count > 0)
          defaultTranslation = translationsAvailable[0];

        //Grammar parts and subpoints
        foreach (string grammarPartId in grammarPoint.GrammarPartListId)
        {

          // Second pass over the same parts, building the displayed content.
          GrammarClasses.GrammarPart grammarPart =
            GrammarAccess.GetGrammarPart(new SelvivikId(grammarPartId));

          // Only the course-culture media of each part produce Parts entries.
          foreach (GrammarClasses.GrammarPartMedium medium in (Collection<GrammarClasses.GrammarPartMedium>)grammarPart.Media[eic])
          {

            // A part is created for each medium but is added only when the medium id has not been
            // seen before.
            GrammarPart part = new GrammarPart();

            // A medium id shared by several grammar parts is added to Parts just once.
            if (!mediaProcessed.Contains(medium.MediumId))
            {
              mediaProcessed.Add(medium.MediumId);
              //Add subpoints linked to the grammarpart
              foreach (string subPointId in medium.GrammarSubPointListId)
              {
                int subpointId = 0;

                // The subpoint number is characters 16 and 17 of the subpoint id; for example,
                // "03" there gives 3. A non-numeric value throws.
                if (int.TryParse(subPointId.Substring(16, 2), out subpointId))
                  part.SubPointList.Add(subpointId);
                else
                  throw new ContentMappingException("Invalid subpoint ID " + subPointId);

                // Each subpoint title is added once, in the order its number is first seen across
                // all media.
                if (!subTitlesProcesed.Contains(subpointId))
                {
                  // The subpoint is looked up by the requested sub-activity id together with its
                  // number.
                  GrammarClasses.GrammarSubPoint subPoint =
                    GrammarAccess.GetGrammarSubPoint(subActivityId, subpointId);

                  Sentence sentence = new Sentence();
                  sentence.Transcriptions.Add(TranscriptionType.Latin, (string)subPoint.Title[eic]);
                  sentence.Translation = Core.GetTranslationsForGrammar(_translationLanguages, subPoint.Title);

                  subActivity.GrammarPoint.SubPointTitles.Add(sentence);

                  subTitlesProcesed.Add(subpointId);
                }
              }

              part.Image.MediumType = MediumType.Image;
              // The image reference is built from the grammar part id with the course culture
              // appended. These references later decide the sort order.
              part.Image.Reference = Core.GetMediumIdForPresentation(new SelvivikId(grammarPartId + eic), medium.MediumId, Enumerations.ActivityType.GrammarExplanation, Enumerations.MediumType.Image);

              subActivity.GrammarPoint.Parts.Add(part);
            }
          }

          // Without a common translation language, Translations is reset to an empty collection on
          // each pass through a part.
          if (noTranslationValues)
          {
            subActivity.GrammarPoint.Translations = new Collection<GrammarPart>();
          }
          else
          {
            // Otherwise the default language's media are mapped with the same duplicate check and
            // subpoint parsing. No subpoint titles are added here.
            foreach (GrammarClasses.GrammarPartMedium medium in (Collection<GrammarClasses.GrammarPartMedium>)grammarPart.Media[defaultTranslation])
            {
              if (!translationProcessed.Contains(medium.MediumId))
              {
                translationProcessed.Add(medium.MediumId);
                GrammarPart part = new GrammarPart();

                // The reference uses the grammar part id with the default translation language
                // appended.
                part.Image.Reference = Core.GetMediumIdForPresentation(new SelvivikId(grammarPartId + defaultTranslation),
                  medium.MediumId, Enumerations.ActivityType.GrammarExplanation, Enumerations.MediumType.Image);
                part.Image.MediumType = MediumType.Image;

                foreach (string subPointId in medium.GrammarSubPointListId)
                {
                  int subpointId = 0;

                  if (int.TryParse(subPointId.Substring(16, 2), out subpointId))
                    part.SubPointList.Add(subpointId);
                  else
                    throw new ContentMappingException("Invalid subpoint ID " + subPointId);
                }

                subActivity.GrammarPoint.Translations.Add(part);
              }
            }
          }
        }

        //Sorting by reference name

        if (subActivity.GrammarPoint.Parts.Count > 1)
        {
          //Insertion sorting algorithm - good for sorted sets
          for (int i = 1; i < subActivity.GrammarPoint.Parts.Count; i++)
          {
            // This is an insertion sort on image references, ignoring case. A part moves only when
            // it is strictly less than its predecessor, and it is reinserted before the first
            // strictly greater entry, so equal references keep their order. For C, A, B: A moves
            // to the front, giving A, C, B; then B goes before C, giving A, B, C.
            if (string.Compare(
              subActivity.GrammarPoint.Parts[i - 1].Image.Reference,
              subActivity.GrammarPoint.Parts[i].Image.Reference,
              StringComparison.OrdinalIgnoreCase) > 0)
            {
              GrammarPart temporaryPart = subActivity.GrammarPoint.Parts[i];
              // Because the predecessor is greater than the removed part, the scan below always
              // finds a position at or before index i-1.
              subActivity.GrammarPoint.Parts.Remove(temporaryPart);
              for (int j = 0; j < subActivity.GrammarPoint.Parts.Count; j++)
              {
                if (string.Compare(
                  temporaryPart.Image.Reference,
                  subActivity.GrammarPoint.Parts[j].Image.Reference,
                  StringComparison.OrdinalIgnoreCase) < 0)
                {
                  subActivity.GrammarPoint.Parts.Insert(j, temporaryPart);
                  break;
                }
              }
            }
          }
        }

        // The translation images are sorted the same way, independently of the parts.
        if (subActivity.GrammarPoint.Translations.Count > 1)
        {
          //Insertion sorting algorithm - good for sorted sets
          for (int i = 1; i < subActivity.GrammarPoint.Translations.Count; i++)
          {
            if (string.Compare(
              subActivity.GrammarPoint.Translations[i - 1].Image.Reference,
              subActivity.GrammarPoint.Translations[i].Image.Reference,
              StringComparison.OrdinalIgnoreCase) > 0)
            {
              GrammarPart temporaryPart = subActivity.GrammarPoint.Translations[i];
              subActivity.GrammarPoint.Translations.Remove(temporaryPart);
              for (int j = 0; j < subActivity.GrammarPoint.Translations.Count; j++)
              {
                if (string.Compare(
                  temporaryPart.Image.Reference,
                  subActivity.GrammarPoint.Translations[j].Image.Reference,
                  StringComparison.OrdinalIgnoreCase) < 0)
                {
                  subActivity.GrammarPoint.Translations.Insert(j, temporaryPart);
                  break;
                }
              }
            }
          }
        }

        return subActivity;
      }

      catch (InvalidCastException icex)
      {
        // The specific catches come before the general one, so cache and deserialization errors
        // keep their own exception types.
        throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
      }
      catch (Cache.Exceptions.CacheException ex)
      {
        // Cache failures become access errors rather than mapping errors.
        throw new ContentAccessException("Error while accessing the grammar cache.", ex);
      }
      catch (EditorialContent.Exploitation.ContentDeserializationException ex)
      {
        // Deserialization failures become reading errors.
        throw new ContentReadingException("Error during the deserialization of the binary file", ex);
      }
      catch (Exception ex)
      {
        throw new ContentMappingException("Error while mapping the content to the business classes", ex);
      }
    }

    #endregion

    #region IGrammarExplanation Members

    /// <summary>
    /// Returns titles of the grammar points whose subpoints pass the level, section and category
    /// filters. Each point appears once, in the order of its first matching subpoint id.
    /// </summary>
    Collection<GrammarPointTitle> IGrammarExplanation.GetGrammarPointsFiltered(LibraryLevel level, GrammarSection section, SelvivikId catId)
    {
      try
      {
        Collection<GrammarPointTitle> grammarPointList = new Collection<GrammarPointTitle>();
        Collection<string> grammarIDsAdded = new Collection<string>();
        // The subpoints of the whole activity, keyed by subpoint id.
        GrammarClasses.GrammarSubPointList list = GrammarAccess.GetGrammarSubPointList(_activityId);
        string eic = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));

        // Sorting the keys makes the output follow subpoint id order.
        ArrayList sortedKeys = new ArrayList(list.GrammarSubPoints.Keys);
        sortedKeys.Sort();

        foreach (string subPointid in sortedKeys)
        {
          GrammarClasses.GrammarSubPoint subPoint = (GrammarClasses.GrammarSubPoint)list.GrammarSubPoints[subPointid];
          // A level of 0 turns the level filter off.
          if ((subPoint.LevelId == (int)level) || (level == 0))
          {
            if (IsSection(section, subPoint.Section))
            {
              int catIdFilter = 0;
              // An empty category id disables the filter. Otherwise, for a subpoint in category
              // 1020305, filter 1020305 matches exactly. Filter 1000000 matches because it is a
              // multiple of 1,000,000 equal to 1020305 rounded down to the million. Filter 1020000
              // matches because it equals the category rounded down to 10,000. Filter 2000000 does
              // not match, and a non-numeric filter matches nothing.
              if ((String.IsNullOrEmpty(catId.ToString())) || ((int.TryParse(catId.ToString(), out catIdFilter)) &&
                ((catIdFilter == subPoint.CategoryId) || (catIdFilter % 1000000 == 0 && catIdFilter == subPoint.CategoryId / 1000000 * 1000000 || catIdFilter == subPoint.CategoryId / 10000 * 10000))))
              {
                // The first 16 characters of a subpoint id identify its grammar point. Later
                // subpoints of the same point are skipped.
                string grammarId = subPointid.Substring(0, 16);
                if (!grammarIDsAdded.Contains(grammarId))
                {
                  GrammarPointTitle grammarPointTitle = new GrammarPointTitle();
                  // The 20-character grammar point id is the 16-character prefix followed by four
                  // zeros.
                  grammarPointTitle.Id = new SelvivikId(grammarId + "0000");
                  GrammarClasses.GrammarPoint grammarPoint = GrammarAccess.GetGrammarPoint(grammarPointTitle.Id);
                  // The title is taken from the course-culture entry, and translations come from
                  // the remaining languages.
                  grammarPointTitle.PointTitle.Transcriptions.Add(TranscriptionType.Latin, (string)grammarPoint.Titles[eic]);
                  grammarPointTitle.PointTitle.Translation = Core.GetTranslationsForGrammar(_translationLanguages, grammarPoint.Titles); ;
                  grammarIDsAdded.Add(grammarId);
                  grammarPointList.Add(grammarPointTitle);
                }
              }
            }
          }
        }

        return grammarPointList;
      }

      catch (InvalidCastException icex)
      {
        throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
      }
      catch (Cache.Exceptions.CacheException ex)
      {
        throw new ContentAccessException("Error while accessing the grammar cache.", ex);
      }
      catch (EditorialContent.Exploitation.ContentDeserializationException ex)
      {
        throw new ContentReadingException("Error during the deserialization of the binary file", ex);
      }
      catch (Exception ex)
      {
        throw new ContentMappingException("Error while mapping the content to the business classes", ex);
      }
    }

    /// <summary>
    /// Returns one title per requested id, in input order, without removing duplicates.
    /// </summary>
    Collection<GrammarPointTitle> IGrammarExplanation.GetGrammarPointsTitle(Collection<SelvivikId> grammarPoints)
    {
      try
      {
        Collection<GrammarPointTitle> grammarPointList = new Collection<GrammarPointTitle>();
        string eic = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));

        foreach (SelvivikId grammarPointId in grammarPoints)
        {
          GrammarPointTitle grammarPointTitle = new GrammarPointTitle();
          // Each id is cut to its first 20 characters, so any longer id must be at least that
          // long.
          grammarPointTitle.Id = new SelvivikId(grammarPointId.ToString().Substring(0, 20));
          GrammarClasses.GrammarPoint grammarPoint = GrammarAccess.GetGrammarPoint(grammarPointTitle.Id);
          grammarPointTitle.PointTitle.Transcriptions.Add(TranscriptionType.Latin, (string)grammarPoint.Titles[eic]);
          grammarPointTitle.PointTitle.Translation = Core.GetTranslationsForGrammar(_translationLanguages, grammarPoint.Titles);
          grammarPointList.Add(grammarPointTitle);
        }

        return grammarPointList;
      }

      catch (InvalidCastException icex)
      {
        throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
      }
      catch (Cache.Exceptions.CacheException ex)
      {
        throw new ContentAccessException("Error while accessing the grammar cache.", ex);
      }
      catch (EditorialContent.Exploitation.ContentDeserializationException ex)
      {
        throw new ContentReadingException("Error during the deserialization of the binary file", ex);
      }
      catch (Exception ex)
      {
        throw new ContentMappingException("Error while mapping the content to the business classes", ex);
      }
    }

    #endregion

    /// <summary>
    /// Checks if the subpoint section is included in section parameter filter
    /// </summary>
    /// <param name="neededSection">The filter section</param>
    /// <param name="subPointSection">The subpoint section</param>
    /// <returns>True if the subpoint has the section given</returns>
    private bool IsSection(GrammarSection neededSection, Enumerations.GrammarSectionType subPointSection)
    {
      // All accepts every section. Verbs accepts the general verbs section and all four mood
      // sections. Each other filter accepts only its matching section, and any unlisted value
      // accepts nothing.
      switch (neededSection)
      {
        case GrammarSection.All:
          return true;

        case GrammarSection.Nouns:
          if (subPointSection == Enumerations.GrammarSectionType.Nouns)
            return true;
          else
            return false;

        case GrammarSection.Verbs:
          if (subPointSection == Enumerations.GrammarSectionType.Verbs ||
            subPointSection == Enumerations.GrammarSectionType.VerbsIndicativeMood ||
            subPointSection == Enumerations.GrammarSectionType.VerbsConditionalAndSubjonctiveMoods ||
            subPointSection == Enumerations.GrammarSectionType.VerbsImperativeAndInfinitiveMoods ||
            subPointSection == Enumerations.GrammarSectionType.VerbsParticiples)
            return true;
          else
            return false;
        case GrammarSection.VerbsIndicative:
          if (subPointSection == Enumerations.GrammarSectionType.VerbsIndicativeMood)
            return true;
          else
            return false;
        case GrammarSection.VerbsParticiples:
          if (subPointSection == Enumerations.GrammarSectionType.VerbsParticiples)
            return true;
          else
            return false;
        case GrammarSection.VerbsImperativeInfinitive:
          if (subPointSection == Enumerations.GrammarSectionType.VerbsImperativeAndInfinitiveMoods)
            return true;
          else
            return false;
        case GrammarSection.VerbsConditionalSubjonctive:
          if (subPointSection == Enumerations.GrammarSectionType.VerbsConditionalAndSubjonctiveMoods)
            return true;
          else
            return false;
        case GrammarSection.Pronouns:
          if (subPointSection == Enumerations.GrammarSectionType.Pronouns)
            return true;
          else
            return false;
        case GrammarSection.Adjectves:
          if (subPointSection == Enumerations.GrammarSectionType.Adjectves)
            return true;
          else
            return false;
        case GrammarSection.Adverbs:
          if (subPointSection == Enumerations.GrammarSectionType.Adverbs)
            return true;
          else
            return false;
        default:
          return false;
      }
    }
  }
}

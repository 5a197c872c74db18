/*
 * Maps one right-word item of editorial content into business objects for a fill-in-the-blank
 * activity with speech recognition. The constructor loads the content into the ContentObject of
 * Core, and every reader method then casts it to ct::AIRightWord. GetActivity builds the activity
 * header and its links. GetSubActivity cuts the main sentence around its word zone into left,
 * middle and right sentences, shares out transcription and link slices with positions rebased to
 * each part, and then appends the bad candidates. The contextual-form and sentence readers pick a
 * sentence from _sentenceId: "B" plus an index selects a bad candidate, and anything else selects
 * the main sentence, with "L", "M" and "R" limiting glossary positions to one part.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;

using ct = Selvivik.EditorialContent.Exploitation;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.RightWordWithReco;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
  /// <summary>
  /// Class that implements the interface IRightWordWithReco for the RightWordWithReco activity.
  /// </summary>
  internal sealed class RightWordWithReco : Core, IRightWordWithReco
  {
    /// <summary>
    /// Holds only the first 20 characters of the id given to the constructor; sub-activity,
    /// sentence, pronunciation and conjugation ids are all built from it.
    /// </summary>
    private SelvivikId _activityId;
    /// <summary>
    /// Passed unchanged to grammar-link titles, bad-candidate conversion and neutral-form
    /// translations.
    /// </summary>
    private Collection< String > _translationLanguages;
    /// <summary>
    /// Selects the sentence for the contextual-form and sentence readers, matched
    /// case-insensitively. "B0", "B1" and so on select a bad candidate. A leading "L", "M" or "R"
    /// selects a part of the main sentence. Any other value selects the whole main sentence with no
    /// position shift.
    /// </summary>
    private SelvivikId _sentenceId;

    /// <summary>
    /// Constructor of RightWordWithReco class.
    /// </summary>
    /// <param name="activityId">
    /// Activity id.
    /// </param>
    /// <param name="translationLanguages">
    /// translationLanguages.
    /// </param>
    /// <param name="sentenceId">
    /// Sentence id.
    /// </param>
    internal RightWordWithReco( SelvivikId activityId, Collection< String > translationLanguages, SelvivikId sentenceId )
    {
      // Characters past the twentieth are dropped, so a sub-activity id (the activity id with "19"
      // appended, as built in GetSubActivity) maps back to the same activity content; an id
      // shorter than 20 characters makes Substring throw ArgumentOutOfRangeException.
      _activityId = new SelvivikId( activityId.ToString().Substring( 0, 20 ) );
      _translationLanguages = translationLanguages;
      _sentenceId = sentenceId;
      // Must run after _activityId is set, because it loads the content that every reader method
      // reads through ContentObject.
      GenerateContentObject( _activityId );
    }

    #region IActivityReader Members

    /// <summary>
    /// Return a Activity object.
    /// </summary>
    /// <returns>
    /// Activity class.
    /// </returns>
    Selvivik.TellMeMore.BusinessData.Content.Global.Activity IActivityReader.GetActivity()
    {
      // Any failure below is rethrown as ContentMappingException; an InvalidCastException, such as
      // content that is not a right-word item, gets its own message.
      try
      {
        ActivityRightWordWithReco rightWordWithReco = new ActivityRightWordWithReco();

        // The first two characters of the activity id select both the recognition language and the
        // course culture, so both are re-read from the id each time the method is called.
        if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
        {
          // Get RecoLanguageId from the first activity Id
          rightWordWithReco.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));

          // Get CourseLanguage (just in case that the course had been changed)
          rightWordWithReco.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
        }
        else
        {
          // These throws are inside the try, so the handlers below catch them and wrap them again;
          // callers see them as the inner exception of a mapping error.
          if (_activityId == null || _activityId.ToString() == null)
            throw new ContentMappingException("Activity Id is null");
          else
            throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
        }

        // There is exactly one sub-activity, and GetSubActivity ignores the index it is given.
        rightWordWithReco.NumberOfSubActivities = 1;
        rightWordWithReco.NumberOfItems = ContentObject.NumberOfItems;

        // Creates a Link for the general dictionary and add it to the activity links collection if the link is from the TMM dictionary.
        foreach (ct.Link link in ContentObject.Links)
        {
          // Links of type NEWDICTIONARY go through AddGrammarLink with the translation languages;
          // every other type goes through AddActivityLinks. Both append to the activity's Links
          // collection.
          if (link.ActivityType == ct.Enumerations.ActivityType.NEWDICTIONARY)
            AddGrammarLink(rightWordWithReco.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
          else
            AddActivityLinks(rightWordWithReco.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
        }

        return rightWordWithReco;
      }
      catch (System.InvalidCastException e)
      {
        throw new ContentMappingException( "Cast error while mapping the content to the business classes", e );
      }
      catch (Exception e)
      {
        throw new ContentMappingException( "Error while mapping the content to the business classes", e );
      }
    }

    /// <summary>
    /// Return the only sub activity of the activity.
    /// </summary>
    /// <param name="subActivityIndex">
    /// Index of subActivity (not used, there is only one).
    /// </param>
    /// <returns>
    /// SubActivityRightWordWithReco object.
    /// </returns>
    Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity IActivityReader.GetSubActivity( int subActivityIndex )
    {
      // Same error wrapping as GetActivity: cast failures and all other exceptions become
      // ContentMappingException.
      try
      {
        //SubActivityTypeNumber = 19 for the RecoRightWord,
        //Id format X_Y_19 (ActivityId_ItemID_SubActivityType)
        int idSubActivity = 19;
        // Slices is keyed by SliceType, and each value is cast to a SliceCollection below; a key
        // that is not present reads as null from the Hashtable.
        Hashtable slices = ( ( ct::AIRightWord )ContentObject ).Sentence.Slices;
        SubActivityRightWordWithReco subActivity = new SubActivityRightWordWithReco();
        // The sub-activity id appends "19" with no separator, so a 20-character activity id
        // becomes 22 characters; the constructor's truncation strips the suffix again.
        subActivity.ActivityId = new SelvivikId(_activityId.ToString() + idSubActivity);
        subActivity.Index = 0;

        // Without at least one word-zone slice the blank cannot be located, so the else branch
        // throws instead of building a sub-activity.
        if ( slices != null && slices.ContainsKey( ct::Enumerations.SliceType.SENTENCE_WORD_ZONE ) &&
         ( ( ct::SliceCollection )slices[ ct::Enumerations.SliceType.SENTENCE_WORD_ZONE ] ).Slices.Count > 0 )
        {
          // Only the first word-zone slice is used. IndexStart and IndexEnd are inclusive
          // character positions of the blank in Sentence.Text, as the IndexEnd + 1 arithmetic
          // below shows.
          ct::Zone wordZone = ( ct::Zone )( ( ct::SliceCollection )slices[ ct::Enumerations.SliceType.SENTENCE_WORD_ZONE ] ).Slices[ 0 ];

          // Creating the sentence and adding the not editable string.
          Sentence leftPart = new Sentence();
          // leftPart receives the text before the blank, rightPart the text after it, and right
          // the blank's own text.
          Sentence rightPart = new Sentence();
          Sentence right = new Sentence();

          // Remove context zone from slicing
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Text.Length >= wordZone.IndexStart )
            leftPart.Transcriptions.Add(TranscriptionType.Sentence, ( ( ct::AIRightWord ) ContentObject ).Sentence.Text.Substring( 0, wordZone.IndexStart) );

          // Worked example: for the text "the red car" with a word zone of 4..6, leftPart gets
          // "the ", rightPart gets Substring(7) = " car", and right gets Substring(4, 3) = "red".
          // If the zone ends on the last character, Length > IndexEnd + 1 is false and rightPart
          // gets no sentence text.
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Text.Length > wordZone.IndexEnd + 1 )
            rightPart.Transcriptions.Add(TranscriptionType.Sentence, ( ( ct::AIRightWord ) ContentObject ).Sentence.Text.Substring( wordZone.IndexEnd + 1) );

          // Length > IndexEnd keeps the middle Substring inside the text; its length is IndexEnd -
          // IndexStart + 1 because both ends are inclusive.
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Text.Length > wordZone.IndexEnd )
            right.Transcriptions.Add(TranscriptionType.Sentence, ( ( ct::AIRightWord ) ContentObject ).Sentence.Text.Substring( wordZone.IndexStart, wordZone.IndexEnd - wordZone.IndexStart + 1 ) );

          // The trailing L, R and M are the same letters that GetPositionsOfContextualForms checks
          // to choose which part of the main sentence to use.
          leftPart.Id = new SelvivikId(_activityId + "_" + idSubActivity + "_L");
          rightPart.Id = new SelvivikId(_activityId + "_" + idSubActivity + "_R");
          right.Id = new SelvivikId(_activityId + "_" + idSubActivity + "_M");

          // Each phonetic slice goes to the part that wholly contains it: ending before the zone
          // goes left, starting after it goes right, lying inside it goes to the middle. A slice
          // that crosses a zone edge, such as 2..5 against zone 4..6, is added to no part. Only
          // the slice text is copied, so no positions need rebasing.
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Slices.ContainsKey( ct::Enumerations.SliceType.PHONETIC_TRANSCRIPTION_ORTHOGRAPH ) )
            foreach ( ct::Transcription slice in ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.PHONETIC_TRANSCRIPTION_ORTHOGRAPH ] ).Slices )
            {
              if ( slice.IndexEnd < wordZone.IndexStart )
                leftPart.Transcriptions.Add(TranscriptionType.PhoneticOrthographic, slice.Text );
              else if ( slice.IndexStart > wordZone.IndexEnd )
                rightPart.Transcriptions.Add(TranscriptionType.PhoneticOrthographic, slice.Text );
              else if ( slice.IndexStart >= wordZone.IndexStart && slice.IndexEnd <= wordZone.IndexEnd )
                right.Transcriptions.Add(TranscriptionType.PhoneticOrthographic, slice.Text );
            }

          // Normal transcription slices are shared out by the same rule as the phonetic slices.
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Slices.ContainsKey( ct::Enumerations.SliceType.TRANSCRIPTION ) )
            foreach ( ct::Transcription slice in ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.TRANSCRIPTION ] ).Slices )
            {
              if ( slice.IndexEnd < wordZone.IndexStart )
                leftPart.Transcriptions.Add(TranscriptionType.Normal, slice.Text );
              else if ( slice.IndexStart > wordZone.IndexEnd )
                rightPart.Transcriptions.Add(TranscriptionType.Normal, slice.Text );
              else if ( slice.IndexStart >= wordZone.IndexStart && slice.IndexEnd <= wordZone.IndexEnd )
                right.Transcriptions.Add(TranscriptionType.Normal, slice.Text );
            }

          // Syllabic transcription slices are shared out by the same rule.
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Slices.ContainsKey( ct::Enumerations.SliceType.SYLLABIC_TRANSCRIPTION ) )
            foreach ( ct::Transcription slice in ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.SYLLABIC_TRANSCRIPTION ] ).Slices )
            {
              if ( slice.IndexEnd < wordZone.IndexStart )
                leftPart.Transcriptions.Add(TranscriptionType.Syllabic, slice.Text );
              else if ( slice.IndexStart > wordZone.IndexEnd )
                rightPart.Transcriptions.Add(TranscriptionType.Syllabic, slice.Text );
              else if ( slice.IndexStart >= wordZone.IndexStart && slice.IndexEnd <= wordZone.IndexEnd )
                right.Transcriptions.Add(TranscriptionType.Syllabic, slice.Text );
            }

          // Liaison slices are shared out by the same rule.
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Slices.ContainsKey( ct::Enumerations.SliceType.LIAISONS ) )
            foreach ( ct::Transcription slice in ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.LIAISONS ] ).Slices )
            {
              if ( slice.IndexEnd < wordZone.IndexStart )
                leftPart.Transcriptions.Add(TranscriptionType.Liaisons, slice.Text );
              else if ( slice.IndexStart > wordZone.IndexEnd )
                rightPart.Transcriptions.Add(TranscriptionType.Liaisons, slice.Text );
              else if ( slice.IndexStart >= wordZone.IndexStart && slice.IndexEnd <= wordZone.IndexEnd )
                right.Transcriptions.Add(TranscriptionType.Liaisons, slice.Text );
            }

          // Adding decomposition.
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Slices.ContainsKey( ct::Enumerations.SliceType.WORD_DECOMPOSITION ) )
            foreach ( ct::Transcription slice in ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.WORD_DECOMPOSITION ] ).Slices )
            {
              // Word-decomposition slices are shared out by the same rule and stored as WordSplit.
              if ( slice.IndexEnd < wordZone.IndexStart )
                leftPart.Transcriptions.Add(TranscriptionType.WordSplit, slice.Text );
              else if ( slice.IndexStart > wordZone.IndexEnd )
                rightPart.Transcriptions.Add(TranscriptionType.WordSplit, slice.Text );
              else if ( slice.IndexStart >= wordZone.IndexStart && slice.IndexEnd <= wordZone.IndexEnd )
                right.Transcriptions.Add(TranscriptionType.WordSplit, slice.Text );
            }

          // Adding links.
          if ( ( ( ct::AIRightWord ) ContentObject ).Sentence.Slices.ContainsKey( ct::Enumerations.SliceType.LINK ) )
            foreach ( ct::Link slice in ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.LINK ] ).Slices )
            {
              // Dictionary links are turned here into ReverseDictionary business links; every
              // other link type goes through AddActivityLinks in the else branch.
              if ( slice.ActivityType == ct::Enumerations.ActivityType.NEWDICTIONARY )
              {
                LinkPosition linkPosition = new LinkPosition();
                Link link = new Link();
                link.ActivityType = ActivityType.ReverseDictionary;
                // The id uses the numeric value of ActivityType.ReverseDictionary, because of the
                // int cast, not its name.
                link.ActivityId = new SelvivikId( slice.ActivityId + ( int )ActivityType.ReverseDictionary );

                // A negative SubActivityItemId leaves AdditionalLinkData unset; zero or more is
                // stored as the only sub-point of a GrammarLinkSubPoints.
                if ( slice.SubActivityItemId >= 0 )
                {
                  link.AdditionalLinkData = new BusinessData.Content.GrammarLink.GrammarLinkSubPoints();
                  ( ( BusinessData.Content.GrammarLink.GrammarLinkSubPoints )link.AdditionalLinkData ).SubPointList.Add( slice.SubActivityItemId );
                }

                // Section and title are looked up with the content link's own ActivityId, not with
                // the id built for the business link.
                link.ExtraData = GetGrammarLinkSection( new SelvivikId( slice.ActivityId ) );
                link.Title = GetGrammarLinkTitle( _translationLanguages, new SelvivikId( slice.ActivityId ) );
                linkPosition.Link = link;

                // Link positions are rebased to the part that receives them. Left positions stay
                // as they are, because the left part starts at 0. Right positions lose IndexEnd +
                // 1, and middle positions lose IndexStart. For zone 4..6, a link at 8..10 becomes
                // 1..3 in " car". A link crossing a zone edge is dropped.
                if ( slice.IndexEnd < wordZone.IndexStart )
                {
                  linkPosition.BeginIndex = slice.IndexStart;
                  linkPosition.EndIndex = slice.IndexEnd;
                  leftPart.Links.Add( linkPosition );
                }
                else if ( slice.IndexStart > wordZone.IndexEnd )
                {
                  linkPosition.BeginIndex = slice.IndexStart - wordZone.IndexEnd - 1;
                  linkPosition.EndIndex = slice.IndexEnd - wordZone.IndexEnd - 1;
                  rightPart.Links.Add( linkPosition );
                }
                else if ( slice.IndexStart >= wordZone.IndexStart && slice.IndexEnd <= wordZone.IndexEnd )
                {
                  linkPosition.BeginIndex = slice.IndexStart - wordZone.IndexStart;
                  linkPosition.EndIndex = slice.IndexEnd - wordZone.IndexStart;
                  right.Links.Add( linkPosition );
                }
              }
              else
              {
                // Get the links into a collection.
                Collection<Link> linksCollection = new Collection<Link>();
                // One content link can give several business links; each gets its own LinkPosition
                // with the same rebased range.
                AddActivityLinks(linksCollection, slice.ActivityId, slice.SubActivityItemId, slice.ActivityType);
                foreach (Link link in linksCollection)
                {
                    LinkPosition linkPosition = new LinkPosition();
                    linkPosition.Link = link;

                    // The rebasing is the same as for dictionary links above, so the left, middle
                    // and right parts each keep positions relative to their own text.
                    if ( slice.IndexEnd < wordZone.IndexStart )
                    {
                        linkPosition.BeginIndex = slice.IndexStart;
                        linkPosition.EndIndex = slice.IndexEnd;
                        leftPart.Links.Add( linkPosition );
                    }
                    else if ( slice.IndexStart > wordZone.IndexEnd )
                    {
                        linkPosition.BeginIndex = slice.IndexStart - wordZone.IndexEnd - 1;
                        linkPosition.EndIndex = slice.IndexEnd - wordZone.IndexEnd - 1;
                        rightPart.Links.Add( linkPosition );
                    }
                    else if ( slice.IndexStart >= wordZone.IndexStart && slice.IndexEnd <= wordZone.IndexEnd )
                    {
                        linkPosition.BeginIndex = slice.IndexStart - wordZone.IndexStart;
                        linkPosition.EndIndex = slice.IndexEnd - wordZone.IndexStart;
                        right.Links.Add( linkPosition );
                    }
                }
              }
            }
          // The blank's text is added to Words before any bad candidate, and its transcription is
          // added to Transcriptions first, so the two lists stay index-aligned.
          subActivity.LeftPart = leftPart;
          subActivity.RightPart = rightPart;
          subActivity.Words.Add( right );
          // Only the first GLOBAL_TRANSCRIPTION slice is read; if that key is missing, the null
          // lookup ends in a NullReferenceException that the generic handler wraps.
          subActivity.Transcriptions.Add( ( ( ct::Transcription )( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.GLOBAL_TRANSCRIPTION ] ).Slices[ 0 ] ).Text );

          // The counter gives each bad candidate its suffix (_B0, _B1, ...) and indexes
          // BadCandidatesTranscription, which must therefore have at least as many entries as
          // BadCandidates.
          int badCandidateId = 0;
          foreach ( ct::Sentence badCandidate in ( ( ct::AIRightWord ) ContentObject ).BadCandidates )
          {
            // Each bad candidate is converted through GetBusinessSentence with an id of the form
            // activityId_19_B{n}; the Hashtable key used for the blank is not involved.
            subActivity.Words.Add( GetBusinessSentence( _activityId, badCandidate, _activityId + "_" +
              idSubActivity + "_B" + badCandidateId, false, _translationLanguages ) );
            subActivity.Transcriptions.Add( ( ( ct::AIRightWord ) ContentObject ).BadCandidatesTranscription[ badCandidateId ] );
            ++badCandidateId;
          }

          return subActivity;
        }
        else
          throw new ContentMappingException( "There is no WordZone information in the content object to delimit the blank." );
      }
      catch ( System.InvalidCastException e )
      {
        throw new ContentMappingException( "Cast error while mapping the content to the business classes", e );
      }
      catch ( Exception e )
      {
        throw new ContentMappingException( "Error while mapping the content to the business classes", e );
      }
    }

    #endregion

    #region IContextualFormReader Members

    /// <summary>
    /// Returns the positions of all contextual forms on the editorial content sentences.
    /// </summary>
    Collection< ContextualFormPosition > IContextualFormReader.GetPositionsOfContextualForms()
    {
      // Failures are wrapped in ContentMappingException in the same way as in the other reader
      // methods.
      try
      {
        Collection< ContextualFormPosition > contextualFormPositionCollection = new Collection< ContextualFormPosition >();
        // id counts every glossary link in the sentence, including links skipped for lying outside
        // the range. FormId therefore equals the link's index in the GLOSSARY_LINK collection,
        // which the two readers below parse back and use directly as that index.
        int id = 0;

        // This variables are used to shift the slices because the user sees only the sub-string between >start< and >end<
        int start = -1;
        // start and end stay -1 for bad candidates and for main-sentence ids without L, M or R,
        // which means the positions are returned unshifted.
        int end = -1;

        Hashtable sentenceSlices = null;

        // A null id, or an id whose text is null, goes to the else branch and throws.
        if ( _sentenceId != null && _sentenceId.ToString() != null )
        {
          // Gets the sentences with the correct slices.
          if ( _sentenceId.ToString().StartsWith( "B", System.StringComparison.OrdinalIgnoreCase ) )
          {
            // The text after "B" must parse as a decimal integer; "B" alone or "Bx" throws, and an
            // index past the end of BadCandidates throws from the collection and is wrapped.
            int badCandidateIndex = 0;

            // If it's a bad candidate then Id have the format B0,B1,B2...
            if ( Int32.TryParse( _sentenceId.ToString().Remove(0, 1), out badCandidateIndex ) )
              sentenceSlices = ( ( ct::AIRightWord )ContentObject ).BadCandidates[ badCandidateIndex ].Slices;
            else
              throw new ContentMappingException( "Error while mapping the content to the business classes: sentence id is invalid." );
          }
          else
          {
            // The main sentence is used for "L", "M", "R" and for any other id that does not start
            // with B.
            sentenceSlices = ( ( ct::AIRightWord ) ContentObject ).Sentence.Slices;

            if ( _sentenceId.ToString().StartsWith( "L", System.StringComparison.OrdinalIgnoreCase ) )
            {
              // For "L", the range runs from 0 to the character before the blank.
              start = 0;
              end = ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.SENTENCE_WORD_ZONE ] ).Slices[ 0].IndexStart - 1;
            }
            else if ( _sentenceId.ToString().StartsWith( "M", System.StringComparison.OrdinalIgnoreCase ) )
            {
              // For "M", the range is exactly the word zone.
              start = ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.SENTENCE_WORD_ZONE ] ).Slices[ 0].IndexStart;
              end = ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.SENTENCE_WORD_ZONE ] ).Slices[ 0].IndexEnd;
            }
            else if ( _sentenceId.ToString().StartsWith( "R", System.StringComparison.OrdinalIgnoreCase ) )
            {
              // For "R", the range runs from just after the blank to the last character. For "the
              // red car" with zone 4..6, the three ranges are 0..3, 4..6 and 7..10.
              start = ( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.SENTENCE_WORD_ZONE ] ).Slices[ 0].IndexEnd + 1;
              end = ( ( ct::AIRightWord ) ContentObject ).Sentence.Text.Length - 1;
            }
          }
        }
        else
          throw new ContentMappingException( "Sentence ID is null" );

        // Only links wholly inside the range are kept, rebased by subtracting start. With range
        // 7..10, a link at 8..10 becomes 1..3, and a link at 2..3 is skipped.
        if ( sentenceSlices.ContainsKey( ct::Enumerations.SliceType.GLOSSARY_LINK ) )
          foreach ( ct::GlossaryLink glossaryLink in ( ( ct::SliceCollection )sentenceSlices[ ct::Enumerations.SliceType.GLOSSARY_LINK ] ).Slices )
          {
            ContextualFormPosition contextualFormPosition = new ContextualFormPosition();
            contextualFormPosition.FormId = new SelvivikId( id.ToString( System.Globalization.CultureInfo.InvariantCulture ) );

            // The Position.Begin and Position.End will identify the text between the > < tags.
            if ( start < 0 && end < 0 )
            {
              contextualFormPosition.BeginIndex = glossaryLink.IndexStart;
              contextualFormPosition.EndIndex = glossaryLink.IndexEnd;
              contextualFormPositionCollection.Add( contextualFormPosition );
            }
            else if ( start <= glossaryLink.IndexStart && end >= glossaryLink.IndexEnd )
            {
              contextualFormPosition.BeginIndex = glossaryLink.IndexStart - start;
              contextualFormPosition.EndIndex = glossaryLink.IndexEnd - start;
              contextualFormPositionCollection.Add( contextualFormPosition );
            }
            // The increment runs for skipped links too, so each FormId stays equal to the link's
            // slice index.
            ++id;
          }

        return contextualFormPositionCollection;
      }
      catch ( System.InvalidCastException e )
      {
        throw new ContentMappingException( "Cast error while mapping the content to the business classes", e );
      }
      catch ( Exception e )
      {
        throw new ContentMappingException( "Error while mapping the content to the business classes", e );
      }
    }

    /// <summary>
    /// The sub-activity should only show the <word> >pie< in its context </word> and its translation.
    /// </summary>
    /// <param name="formId">
    /// Identifies the contextual word you want to show. Use the same as the Id of the contextual word in IContextualFormReader.GetPositionsOfContextualForms().
    /// </param>
    /// <returns>
    /// GlossarizedContextualForm.
    /// </returns>
    Selvivik.TellMeMore.BusinessData.Content.Global.GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm( SelvivikId formId )
    {
      // Wraps failures in ContentMappingException like the other readers.
      try
      {
        int formIndex = 0;

        // formId must be the decimal index produced by GetPositionsOfContextualForms.
        if ( !Int32.TryParse( formId.ToString(), out formIndex ) )
          throw new ContentMappingException( "FormId is not valid" );

        ct::GlossaryLink glossaryLink;

        // L, M and R are not told apart here, because the form index refers to the main sentence's
        // whole GLOSSARY_LINK collection, not to one part of it.
        if ( _sentenceId != null && _sentenceId.ToString() != null )
        {
          if ( _sentenceId.ToString().StartsWith( "B", System.StringComparison.OrdinalIgnoreCase ) )
          {
            int badCandidateIndex = 0;

            // If it's a bad candidate then Id have the format B0,B1,B2...
            if ( Int32.TryParse( _sentenceId.ToString().Remove(0, 1), out badCandidateIndex ) )
              glossaryLink = ( ct::GlossaryLink )( ( ct::SliceCollection )( ( ct::AIRightWord )ContentObject ).BadCandidates[ badCandidateIndex ].Slices[ ct::Enumerations.SliceType.GLOSSARY_LINK ] ).Slices[ formIndex ];
            else
              throw new ContentMappingException( "Error while mapping the content to the business classes: sentence id is invalid." );
          }
          else
            glossaryLink = ( ct::GlossaryLink )( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.GLOSSARY_LINK ] ).Slices[ formIndex ];
        }
        else
          throw new ContentMappingException( "Sentence ID is null" );

        GlossarizedContextualForm glossarizedContextualForm = new GlossarizedContextualForm();

        // Both the written text and the phonetic text come straight from the glossary link.
        glossarizedContextualForm.Transcriptions.Add( TranscriptionType.WritingText, glossaryLink.WritingText );
        glossarizedContextualForm.Transcriptions.Add( TranscriptionType.Phonetic, glossaryLink.Transcription );

        glossarizedContextualForm.Audio.MediumType = MediumType.Sound;
        // The sound reference is resolved with the RIGHTWORD activity type and SOUND medium type,
        // using the link's IdSound.
        glossarizedContextualForm.Audio.Reference = GetMediumIdForPresentation(
                                                      _activityId,
                                                      glossaryLink.IdSound,
                                                      ct::Enumerations.ActivityType.RIGHTWORD,
                                                      ct::Enumerations.MediumType.SOUND );

        // Neutral Form translations
        glossarizedContextualForm.NeutralForm = new NeutralForm();
        // Translations are obtained through GetTranslations for the configured translation
        // languages.
        glossarizedContextualForm.NeutralForm.Translations = GetTranslations( _translationLanguages, glossaryLink.Translations );
        glossarizedContextualForm.NeutralForm.Transcriptions.Add( TranscriptionType.WritingText, glossaryLink.NFWritingText );

        // The id is built from the first 8 characters of the activity id, then "0000" and IdNF
        // padded to 8 digits, then 36. With IdNF = 123, the middle part is "000000000123".
        glossarizedContextualForm.NeutralForm.ConjugationId = new SelvivikId( _activityId.ToString().Substring( 0, 8 ) +
                                                                             String.Format( System.Globalization.CultureInfo.InvariantCulture, "0000{0:00000000}", glossaryLink.IdNF ) +
                                                                             36 );

        // This matches the sub-activity number used in GetSubActivity.
        int idSubActivity = 19;

        // For sentence "M" and form "2", this gives activityId_19_M%2.
        glossarizedContextualForm.WordPronunciationId = new SelvivikId(_activityId + "_" + idSubActivity + "_" + _sentenceId.ToString() + "%" + formId.ToString());

        // FillInGrammaticalCategories fills the neutral form's categories and returns whether the
        // form can be conjugated; when it cannot, the ConjugationId built above is replaced by
        // Empty.
        glossarizedContextualForm.NeutralForm.CanBeConjugated = FillInGrammaticalCategories(
                                                                  glossarizedContextualForm.NeutralForm.GrammaticalCategories,
                                                                  glossaryLink.GrammarCategories,
                                                                  GetCultureFromDisciplineId( _activityId.ToString().Substring( 0, 2 ) ),
                                                                  _activityId,
                                                                  glossaryLink.NFWritingText,
                                                                  glossaryLink.Comments );

        if ( !glossarizedContextualForm.NeutralForm.CanBeConjugated )
          glossarizedContextualForm.NeutralForm.ConjugationId = SelvivikId.Empty;

        // Copies the forms. In the EC we can save more than one comment for each comment type.
        // In the business we have a collection for comment type.
        foreach ( ct::Enumerations.CommentType commentType in glossaryLink.Comments.Keys )
          switch ( commentType )
          {
            // Each content comment type maps to one business CommentType, and types not listed are
            // skipped. A comment value that is not a String fails the cast and is reported as a
            // cast error.
            case ct::Enumerations.CommentType.COMMENT_GRAMMAR:
              glossarizedContextualForm.NeutralForm.Comments.Add( Selvivik.TellMeMore.Types.CommentType.Grammar, ( String )glossaryLink.Comments[ commentType ] );
              break;
            case ct::Enumerations.CommentType.COMMENT_USEFULNESS:
              glossarizedContextualForm.NeutralForm.Comments.Add( Selvivik.TellMeMore.Types.CommentType.Useful, ( String )glossaryLink.Comments[ commentType ] );
              break;
            case ct::Enumerations.CommentType.COMMENT_REGISTER:
              glossarizedContextualForm.NeutralForm.Comments.Add( Selvivik.TellMeMore.Types.CommentType.Register, ( String )glossaryLink.Comments[ commentType ] );
              break;
            case ct::Enumerations.CommentType.COMMENT_CULTURE:
              glossarizedContextualForm.NeutralForm.Comments.Add( Selvivik.TellMeMore.Types.CommentType.Culture, ( String )glossaryLink.Comments[ commentType ] );
              break;
            case ct::Enumerations.CommentType.COMMENT_EXPLANATION:
              glossarizedContextualForm.NeutralForm.Comments.Add( Selvivik.TellMeMore.Types.CommentType.Explanation, ( String )glossaryLink.Comments[ commentType ] );
              break;
            case ct::Enumerations.CommentType.COMMENT_ORIENTATION:
              glossarizedContextualForm.NeutralForm.Comments.Add( Selvivik.TellMeMore.Types.CommentType.Orientation, ( String )glossaryLink.Comments[ commentType ] );
              break;
          }

        return glossarizedContextualForm;
      }
      catch ( System.InvalidCastException e )
      {
        throw new ContentMappingException( "Cast error while mapping the content to the business classes", e );
      }
      catch ( Exception e )
      {
        throw new ContentMappingException( "Error while mapping the content to the business classes", e );
      }
    }

    /// <summary>
    /// Gets a glossarized contextual form.
    /// </summary>
    /// <param name="formId">
    /// Id of the form required.
    /// </param>
    Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink( Selvivik.Types.SelvivikId formId )
    {
      // This method has no try block, so an invalid index, a missing GLOSSARY_LINK key or an
      // out-of-range bad candidate surfaces as the original exception, not as
      // ContentMappingException. Only the two explicit throws produce ContentMappingException.
      int formIndex = 0;

      if ( !Int32.TryParse( formId.ToString(), out formIndex ) )
        throw new ContentMappingException( "FormId is not valid" );

      if ( _sentenceId != null && _sentenceId.ToString() != null )
      {
        if ( _sentenceId.ToString().StartsWith( "B", System.StringComparison.OrdinalIgnoreCase ) )
        {
          int badCandidateIndex = 0;

          // If it's a bad candidate then Id have the format B0,B1,B2...
          if ( Int32.TryParse( _sentenceId.ToString().Remove(0, 1), out badCandidateIndex ) )
            return ( ct::GlossaryLink )( ( ct::SliceCollection )( ( ct::AIRightWord )ContentObject ).BadCandidates[ badCandidateIndex ].Slices[ ct::Enumerations.SliceType.GLOSSARY_LINK ] ).Slices[ formIndex ];
          else
            throw new ContentMappingException( "Error while mapping the content to the business classes: sentence id is invalid." );
        }
        else
          return ( ct::GlossaryLink )( ( ct::SliceCollection )( ( ct::AIRightWord ) ContentObject ).Sentence.Slices[ ct::Enumerations.SliceType.GLOSSARY_LINK ] ).Slices[ formIndex ];
      }
      else
        throw new ContentMappingException( "Sentence ID is null" );
    }

    #endregion

    #region ISentenceReader Members

    /// <summary>
    /// Returns the content sentence itself, with no conversion, using the same B-prefix rule as the
    /// readers above; like GetGlossaryLink it does not wrap other exceptions.
    /// </summary>
    public ct::Sentence GetContentSentence()
    {
      if ( _sentenceId != null && _sentenceId.ToString() != null )
      {
        if ( _sentenceId.ToString().StartsWith( "B", System.StringComparison.OrdinalIgnoreCase ) )
        {
          int badCandidateIndex = 0;

          // If it's a bad candidate then Id have the format B0,B1,B2...
          if ( Int32.TryParse( _sentenceId.ToString().Remove(0, 1), out badCandidateIndex ) )
            return ( ( ct::AIRightWord )ContentObject ).BadCandidates[ badCandidateIndex ];
          else
            throw new ContentMappingException( "Error while mapping the content to the business classes: sentence id is invalid." );
        }
        else
          return ( ( ct::AIRightWord )ContentObject ).Sentence;
      }
      else
        throw new ContentMappingException( "Sentence ID is null" );
    }
    #endregion
  }
}

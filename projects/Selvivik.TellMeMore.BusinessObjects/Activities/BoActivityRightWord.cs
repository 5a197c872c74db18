/*
 * Grades a single-choice exercise in which the learner picks the right word among several; derived
 * classes supply the presentation and register their own settings. The presentation data is a
 * MixCollectionIndexes whose items give, for each displayed position, the original index of the
 * word shown there. The word with original index 0 counts as correct. GetMistake and GetSolution
 * both read that mapping, and each sub-activity counts as one item.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.RightWord;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;



namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	/// <summary>
	/// this BoActivity should only be instanciate through derived classes such as BoActivityRightWordWithoutReco
	/// </summary>
	public abstract class BoActivityRightWord<TActivityRightWord, TSubActivityRightWord> :
		BoActivityExercise<TActivityRightWord, TSubActivityRightWord>
		where TActivityRightWord : ActivityRightWord
		where TSubActivityRightWord : SubActivityRightWord
	{
		protected BoActivityRightWord( SelvivikId activityId, 
									   ActivityParameters activityParameters, 
									   PresentationActivityBehaviorDictionary presentationActivityBehavior, 
									   BusinessActivityBehaviorDictionary businessActivityBehavior,
										Collection<string> translationLanguages,
										IActivityReader activityReader
									 )
			:
			base( activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader )
		{
		}

		protected sealed override int GetNumberOfItemsForSubActivity( int subActivityIndex )
		{
			return 1;
		}


		protected override int ComputeChronometerDuration()
		{
			// The duration grows with the number of words in sub-activity 0: 3 for the first word
			// plus 2 for each extra word, so 4 words give 3 + 3 * 2 = 9.
			return 3 + ( ( GetSubActivityData( 0 ).Words.Count - 1 ) * 2 );
		}

		public override Mistake GetMistake( int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer )
		{
			CheckUserAnswer(userAnswer);

			ItemsDone = 1;
			// A missing answer yields a Mistake typed NoAnswer. ItemsDone is already 1, so the
			// item still counts as done.
			if (UserDidNotAnswer(userAnswer))
			{
				Mistake mistakeNoAnswer = new Mistake();
				mistakeNoAnswer.TypeOfMistake = MistakeType.NoAnswer;
				return mistakeNoAnswer;
			}
			else
			{
				AnswerIndex index = userAnswer.Answers[ 0 ] as AnswerIndex;
				MixCollectionIndexes wordsIndexes = (MixCollectionIndexes)presentationData;
				// An index greater than the item count raises InvalidUserAnswerException before
				// the lookup.
				if (index.Index > wordsIndexes.Items.Count)
				{
					throw new InvalidUserAnswerException( TypeOfActivity, "Bad answer index. Expected " + wordsIndexes.Items.Count + " max, but received " + index.Index );
				}
				// The chosen position maps to original index 0 only for the correct word. With
				// Items [2, 0, 1], choosing 1 is correct, while choosing 0 returns a MistakeChoice
				// whose WrongIndex is 0, the displayed position.
				if (wordsIndexes.Items[ index.Index ] == 0)
				{
					Mistake mistakeNoMistake = new Mistake();
					ItemsCorrect = 1;
					return mistakeNoMistake;
				}
				else
				{
					MistakeChoice mistakeChoice = new MistakeChoice();
					mistakeChoice.WrongIndex = index.Index;
					return mistakeChoice;
				}
			}
		}

		public override CorrectAnswer GetSolution( int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer )
		{
			CheckUserAnswer(userAnswer);
			CorrectAnswer correctAnswer = new CorrectAnswer();
			AnswerIndex index = new AnswerIndex();
			index.TypeOfAnswer = AnswerType.Index;
			MixCollectionIndexes indexes = (MixCollectionIndexes)presentationData;
			// The correct answer is the displayed position that holds 0; with Items [2, 0, 1] this
			// is 1.
			index.Index = indexes.Items.IndexOf(0);
			correctAnswer.Answers.Add(index);
			ItemsDone = 1;
			return correctAnswer;
		}

		/// <summary>
		/// Gathers the grammar links before the derived activity fills its instruction.
		/// </summary>
		protected override void ComputeActivityData()
		{
			// The returned dictionary is dropped, so only the effects of GetGrammarLinks on
			// Activity.Links remain.
			GetGrammarLinks();
		}

		/// <summary>
		/// Builds the origin for the grammar links from the words of the first sub-activity; the
		/// grammar links of the activity's own list are moved into the dictionary.
		/// </summary>
		protected GrammarDictionary GetGrammarLinks()
		{
			GrammarDictionary grammarLinks = new GrammarDictionary();
			TSubActivityRightWord subActivity = GetSubActivityData( 0 );
			foreach ( Sentence word in subActivity.Words )
			{
				grammarLinks.AddSentenceLinks( word, 0, GrammarSection.Question );
			}
			grammarLinks.AddV5LinksAndRemoveFromList( Activity.Links, GrammarSection.Question );
			return grammarLinks;
		}

		/// <summary>
		/// Tags the links of the words of the given sub-activity.
		/// </summary>
		protected void UpdateGrammarLinksOfSubActivityData( TSubActivityRightWord subActivity )
		{
			// The dictionary is always rebuilt from the words of sub-activity 0, while the tagging
			// runs over the words of the sub-activity passed in.
			GrammarDictionary grammarLinks = GetGrammarLinks();
			grammarLinks.FillPrimaryLinkList( Activity.Links, -1 );
			foreach ( Sentence word in subActivity.Words )
			{
				grammarLinks.TagLinksOfSentence( Activity.Links, word );
			}
		}
	}
}

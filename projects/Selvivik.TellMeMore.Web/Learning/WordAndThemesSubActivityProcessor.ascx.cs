namespace Selvivik.TellMeMore.Web.Learning
{
	using System;
	using System.Globalization;

	using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
	using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
	using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
	using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
	using Selvivik.TellMeMore.BusinessData.Content.WordAndThemes;
	using Selvivik.TellMeMore.BusinessProcesses.Activities;
	using Selvivik.TellMeMore.Web.Common;
	using Selvivik.TellMeMore.WebControls;
	using Selvivik.Types;
	using Selvivik.Web;
	using Selvivik.Web.WebControls;

	[Serializable]
	public class WordAndThemesSubActivityProcessor : SubActivityCallbackProcessor
	{
		/// <summary>
		/// These are the JSON property names returned to the client script, and they must match
		/// what that script reads.
		/// </summary>
		private const string JsonIsCorrectPropertyName = "isCorrect";
		private const string JsonContentPropertyName = "content";

		/// <summary>
		/// Splitters used to generate DataSet; IsCorrect tag format
		/// </summary>
		private char[] _separators = new char[] { ',', ';' };

		/// <summary>
		/// HeartBeat method of WordAndThemes sub activity
		/// </summary>
		public override void Heartbeat()
		{
			base.Heartbeat<BpWordAndThemes, ActivityWordAndThemes, SubActivityWordAndThemes>();
		}

		/// <summary>
		/// Corrects the user answer.
		/// </summary>
		/// <param name="environment">SubActivity environment argument.</param>
		/// <param name="eventArguments">Event arguments.</param>
		public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
		{
			// eventArguments[0] holds the sub-activity index and eventArguments[1] holds the
			// serialized placements.
			Mistake mistake = GetMistake(eventArguments[1], Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));
			MistakeSentencePlacement mistakeSentencePlacement = mistake as MistakeSentencePlacement;

			JsonInstanceDictionary jsonResult = new JsonInstanceDictionary();

			jsonResult.AddProperty(
				WordAndThemesSubActivityProcessor.JsonIsCorrectPropertyName,
				mistake.TypeOfMistake == MistakeType.None);
			jsonResult.AddProperty(
				WordAndThemesSubActivityProcessor.JsonContentPropertyName,
				this.GenerateCorrectionContent(mistakeSentencePlacement.CategoryBoxMistakes));

			((CallbackResponse)this.Response).Result = jsonResult;
		}

		/// <summary>
		/// Gets the solution of the w&t exercice.
		/// </summary>
		/// <param name="environment">Environment argument.</param>
		/// <param name="eventArguments">Event arguments.</param>
		public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
		{
			// eventArguments[0] holds the sub-activity index and eventArguments[1] holds the
			// serialized placements.
			string userInput = eventArguments[1];
			int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
			
			////Step1 Correct if there any mistake
			Mistake mistake = GetMistake(userInput, subActivityDataIndex);

			////Step2 Get correct answer
			CorrectAnswer correctAnswer =
				base.GetSolution<BpWordAndThemes, ActivityWordAndThemes, SubActivityWordAndThemes>(GetUserAnswer(userInput), subActivityDataIndex);

			JsonInstanceDictionary jsonResult = new JsonInstanceDictionary();

			jsonResult.AddProperty(
				WordAndThemesSubActivityProcessor.JsonContentPropertyName,
				this.GenerateSolutionContent(correctAnswer.Answers[0] as AnswerCategoryGroup));

			((CallbackResponse)this.Response).Result = jsonResult;
		}

		/// <summary>
		/// Gets user answer from category dataset
		/// </summary>
		/// <param name="userInput">The string description of user answer</param>
		/// <returns>User answer dataset.</returns>
		private UserAnswer GetUserAnswer(string userInput)
		{
			// Empty input yields a null answer, which is passed on unchanged to correction or to
			// the solution.
			if (string.IsNullOrEmpty(userInput))
			{
				return null;
			}

			////Get rid of the last comma and semi-colon if there are.
			userInput = userInput.TrimEnd(new char[] { _separators[1] }).TrimEnd(new char[] { _separators[0] });
			UserAnswer userAnswer = new UserAnswer();
			userAnswer.Answers = new AnswerCollection();
			AnswerCategoryGroup answerCategoryGroup = new AnswerCategoryGroup();
            AnswerCategoryGroupItem answerCategoryGroupItem = null;
			
			string[] categories = userInput.Split(_separators[1]);
			string[] uniqueItems = null;

			foreach (string category in categories)
			{
				// In each group the first token is the category id and the remaining tokens are
				// sentence ids. Empty tokens are skipped, so "categoryBoxA,,content-1" reads as A
				// with sentence 1.
				uniqueItems = category.Split(_separators[0]);
				answerCategoryGroupItem = new AnswerCategoryGroupItem();
				for(int i = 0; i < uniqueItems.Length; i++)
				{
					if (!string.IsNullOrEmpty(uniqueItems[i]))
					{
						if (i == 0)
						{
							answerCategoryGroupItem.CategoryId = new SelvivikId(uniqueItems[i].Replace("categoryBox", string.Empty));
						}
						else
						{
							// The "Categoried" suffix is also removed so that a placed word maps
							// back to its sentence id.
							answerCategoryGroupItem.SentenceIds.Add(new SelvivikId(uniqueItems[i].Replace("content-", string.Empty).Replace("Categoried", string.Empty)));
						}
					}
				}

				// A group is added even when every token in it was empty.
				answerCategoryGroup.Boxes.Add(answerCategoryGroupItem);
			}

			userAnswer.Answers.Add(new AnswerCategoryGroup{ TypeOfAnswer = Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.CategoryGroup, Boxes = answerCategoryGroup.Boxes});
			userAnswer.Date = DateTime.Now;
            return userAnswer;
		}

		/// <summary>
		/// Gets the mistake between user's answer and the correct answer
		/// </summary>
		/// <param name="userInput">String format user answer</param>
		/// <param name="subActivityDataIndex">SubActivity index</param>
		/// <returns>The mistake</returns>
		private Mistake GetMistake(string userInput, int subActivityDataIndex)
		{
			UserAnswer userAnswerDataSet = this.GetUserAnswer(userInput);

			return base.CorrectAnswer<BpWordAndThemes, ActivityWordAndThemes, SubActivityWordAndThemes>(userAnswerDataSet, subActivityDataIndex);
		}

		/// <summary>
		/// Generates the correction content.
		/// </summary>
		/// <param name="mistakeSentencePostions">A collection of mistake sentence position.</param>
		/// <returns>The correction content.</returns>
		private string GenerateCorrectionContent(System.Collections.ObjectModel.Collection<MistakeSentencePositions> mistakeSentencePostions)
		{
			if (mistakeSentencePostions == null || mistakeSentencePostions.Count == 0)
			{
				return string.Empty;
			}
            
			string correctionContent = string.Empty;

			foreach (MistakeSentencePositions mistakeSentencePostion in mistakeSentencePostions)
			{
                foreach (SelvivikId id in mistakeSentencePostion.AreCorrectSentences)
                {
					// The output is flat pairs of sentence id and 1 or 0. Example: "7,1,9,0" means
					// sentence 7 is correct and sentence 9 is wrong. Correct sentences come before
					// wrong ones within each box.
					correctionContent += id.Value + this._separators[0] + Convert.ToInt32(true) + this._separators[0];
                }

				foreach (SelvivikId id in mistakeSentencePostion.AreWrongSentences)
				{
					correctionContent += id.Value + this._separators[0] + Convert.ToInt32(false) + this._separators[0];
				}
			}

			return correctionContent.TrimEnd(_separators[0]);
		}
		
		/// <summary>
		/// Generates solution content.
		/// </summary>
		/// <param name="answerCategoryGroup">A collection of correct answers.</param>
		/// <returns>The solution string formatted.</returns>
		private string GenerateSolutionContent(AnswerCategoryGroup answerCategoryGroup)
		{
			if (answerCategoryGroup == null || answerCategoryGroup.Boxes.Count == 0)
			{
				return string.Empty;
			}
            
			string solutionContent = string.Empty;

			foreach (AnswerCategoryGroupItem category in answerCategoryGroup.Boxes)
			{
				// The format mirrors the client input: the category id first, then its sentence
				// ids, with groups joined by ';'. Example: "A,1,2;B,3". A category with a null or
				// empty id contributes only its sentences.
				solutionContent += (category.CategoryId != null && !string.IsNullOrEmpty(category.CategoryId.Value)) ? category.CategoryId.Value + _separators[0] : string.Empty;
				foreach(SelvivikId id in category.SentenceIds)
				{
					solutionContent += id.Value + this._separators[0];
				}

				////Get rid of last ','
				solutionContent = solutionContent.TrimEnd(new char[] { _separators[0] });

				////Split words belongs to differenct categories by ';'
				solutionContent += this._separators[1];
			}

			////Get rid of last ';'
			return solutionContent.TrimEnd(_separators[1]);
		}
	}
}

/*
 * Carries what the user produced for an activity: the presentation data, a user answer and a
 * behaviour dictionary.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Tracking
{
	/// <summary>
	/// Binary serialization writes all private fields, so the types of all three fields are
	/// serialized along with this object.
	/// </summary>
	[Serializable]
	public class UserProduction
	{
		private PresentationData _presentationData;
		private UserAnswer _userAnswer; // used when a service return a userAnswer (speech rec & predictive checking & speech eval)
		private BusinessActivityBehaviorDictionary _businessActivityBehavior;

		public PresentationData PresentationData
		{
			get { return _presentationData; }
			set { _presentationData = value; }
		}

		public UserAnswer UserAnswer
		{
			get { return _userAnswer; }
			set { _userAnswer = value; }
		}

		/// <summary>
		/// There is no setter, so callers can change the dictionary's contents but never replace
		/// it.
		/// </summary>
		public BusinessActivityBehaviorDictionary BusinessActivityBehavior { get { return _businessActivityBehavior; } }

		/// <summary>
		/// UserAnswer and the dictionary are created here; PresentationData stays null until it is
		/// set.
		/// </summary>
		public UserProduction()
		{
			_userAnswer = new UserAnswer();
			_businessActivityBehavior = new BusinessActivityBehaviorDictionary();
		}
	}
}

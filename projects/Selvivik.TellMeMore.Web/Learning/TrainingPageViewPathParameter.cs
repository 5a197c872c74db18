/*
 * Query-string keys for the view type, the sequence id and the learning path. It also holds the
 * view-type value "01", the code for the sequence dashboard.
 */
using System;

namespace Selvivik.TellMeMore.Web.Learning 
{
	/// <summary>
	/// Summary description for TrainingPageViewPathParameter.
	/// </summary>
	[Serializable]
	public struct TrainingPageViewPathParameter 
	{
		public const string TypeOfViewQueryKey = "type";
		public const string SequenceIdQueryKey = "sid";
		public const string LearningPathQueryKey = "lpId";

		public const string PageSequenceDashboard = "01";
	}
}

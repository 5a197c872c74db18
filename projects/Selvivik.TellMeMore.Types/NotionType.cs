/*
 * Numbers five notion kinds, with Undefined as the default 0.
 */
using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public enum NotionType
	{
		Undefined = 0,
		Explanation = 1,
		Thematic = 2,
		Activity = 3,
		MainActivity = 4,
	}
}

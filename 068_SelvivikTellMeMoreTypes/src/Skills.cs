using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	[Flags]
	public enum Skills
	{
		WrittenExpression = 1,
		OralExpression = 2,
		WrittenComprehension = 4,
		OralComprehension = 8,
		HearingOralComprehension = 16,
		HearingOralExpression = 32,
		OralUnderstanding = 64,
		ReadingWrittenComprehension = 128,
		ReadingWrittenExpression = 256,
		WrittenUnderstanding = 512,
	}
}

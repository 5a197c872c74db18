/*
 * Bit flags that combine into a set of skills, e.g. WrittenExpression | OralComprehension is 9; no
 * member stands for zero.
 */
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
		OralComprehension = 8
	}
}

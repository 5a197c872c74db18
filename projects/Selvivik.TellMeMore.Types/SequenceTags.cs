/*
 * Bit flags for a sequence, so values combine: Highlighted | TELC is 3.
 */
using System;

namespace Selvivik.TellMeMore.Types
{
	[Flags]
	public enum SequenceTags
	{
		None = 0,
        Highlighted = 1,
		TELC = 2
	}
}

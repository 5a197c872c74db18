/*
 * Bit flags for word modes; Composite sets all five non-zero flags, giving the value 31.
 */
using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [Flags]
    public enum WordModes
    {
        None = 0,
        Comment = 1,
        Listen = 2,
        Pronounce = 4,
        Conjugate = 8,
        Grammar = 16,
        Composite= Comment | Listen | Pronounce | Conjugate | Grammar
    }
}

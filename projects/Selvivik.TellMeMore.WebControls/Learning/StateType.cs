/*
 * Serializable general item states: initial, bad, good, normal, solution and finished.
 */
using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [Serializable]
    public enum StateType
    {
        Initial, 
        Bad, 
        Good, 
        Normal, 
        Solution,
        Finished
    }
}

/*
 * Carries one test result's score, maximum score and pass date to the result control.
 */
using System;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Tests
{
    public class TestScore
    {
        public float ActualScore
        {
            get;
            set;
        }

        public float FullScore
        {
            get;
            set;
        }

        public DateTime PassDate
        {
            get;
            set;
        }
    }
}

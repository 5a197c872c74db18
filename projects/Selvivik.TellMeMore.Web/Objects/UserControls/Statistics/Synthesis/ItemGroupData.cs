/*
 * Holds the title, description and item texts for one group in the synthesis display.
 */
using System.Collections.Generic;
using System.Web;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
    public class ItemGroupData
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public List<string> Items { get; set; }
    }
}

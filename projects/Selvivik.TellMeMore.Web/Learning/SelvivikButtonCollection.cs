/*
 * Ordered list of toolbar button types. Its type converter lets page markup give it as a comma- or
 * pipe-separated string of button names.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Selvivik.TellMeMore.Web.Learning
{
    [TypeConverter(typeof(SelvivikButtonCollectionConverter))]
    public class SelvivikButtonCollection : Collection<ToolbarButtonType>
    {
        public SelvivikButtonCollection()
        {
        }

        public SelvivikButtonCollection(params ToolbarButtonType[] buttons)
        {
            foreach (ToolbarButtonType button in buttons)
            {
                Add(button);
            }
        }
    }
}

/*
 * After each data binding, copies the bound items into view state when every item is serializable,
 * so Reload can bind to them again on a later postback. Reload either rebinds to that saved list
 * or binds one given object wrapped in a one-element array.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Control: SelvivikFormView,
    /// Responsibilities:   the PerformDataBinding set is overriden to automatically save the data source with the page so we 
    /// can rebind the data again after  the page has posted back and the control's view state has restored.
    /// </summary>
    public class SelvivikFormView : FormView
    {
        /// <summary>
        /// View state key under which the copied items are saved.
        /// </summary>
        private const string VIEWSTATE_SOURCE_DATA = "_dataSourceKey";

        /// <summary>
        /// Gets or sets the source data.
        /// </summary>
        /// <value>The source data.</value>
        public IEnumerable SourceData
        {
            // Returns null when nothing was saved or when the last binding found a
            // non-serializable item.
            get { return ViewState[VIEWSTATE_SOURCE_DATA] as IEnumerable; }
            set { ViewState[VIEWSTATE_SOURCE_DATA] = value; }
        }

        /// <summary>
        /// Performs the actual data-binding operation for the contained controls.
        /// </summary>
        /// <param name="data">An <see cref="T:System.Collections.IEnumerable"></see> that contains the 
        /// data source used to retrieve the actual data-binding 
        /// values.</param>
        protected override void PerformDataBinding(IEnumerable data)
        {
            // The base binding runs first; saving the items afterwards does not change what is
            // displayed.
            base.PerformDataBinding(data);

            // Binding with null data leaves the saved items unchanged.
            if (data != null)
            {
                ArrayList items = new ArrayList();
                foreach (object item in data)
                {
                    // One non-serializable item cancels the whole copy, so SourceData becomes null
                    // and replaces any earlier list. Null items are kept.
                    if (item != null && !item.GetType().IsSerializable)
                    {
                        items = null;
                        break;
                    }
                    items.Add(item);
                }
                SourceData = items;
            }
        }

        /// <summary>
        /// Forces a data-binding that will make the control re-bind with the same source it was bound to initially
        /// </summary>
        /// <param name="source">The data source</param>
        public void Reload(object source)
        {
            if (source == null)
            {
                // Rebinding to the saved list runs the save step again. When nothing was saved,
                // the base binding receives null and SourceData stays as it is.
                PerformDataBinding( this.SourceData );
            }
            else
            {
                // A single object is bound as a one-item sequence and, when serializable, replaces
                // the saved list.
                PerformDataBinding( new object[] {source} );
            }
        }
    }
}

using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.WebControls.Learning.GrammarLinks
{
    /// <summary>
    /// Define image uri entitites class.
    /// </summary>
    public class ImageEntities
    {
        /// <summary>
        /// Gets an image entity list.
        /// </summary>
        public Collection<ImageEntity> Items
        {
            get
            {
                // The live list is returned, so callers can change it directly as well as through
                // Add and Remove.
                return this.imageList;
            }
        }

        /// <summary>
        /// Add entity method.
        /// </summary>
        /// <param name="entity">An image entity.</param>
        public void Add(ImageEntity entity)
        {
            // Duplicates are not checked here; callers use Contains first when URLs must stay
            // unique.
            this.Items.Add(entity);
        }

        /// <summary>
        /// Remove the image entitiy.
        /// </summary>
        /// <param name="entity">An image entity.</param>
        public void Remove(ImageEntity entity)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (object.ReferenceEquals(this.Items[i], entity))
                {
                    this.Items.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Remove the image entitiy.
        /// </summary>
        /// <param name="value">Document value.</param>
        public void Remove(string value)
        {
            // Removes only the first entity whose ImageUrl matches value; nothing happens when
            // none matches.
            ImageEntity entity = Find(value);
            if (entity != null)
            {
                Remove(entity);
            }
        }

        /// <summary>
        /// Find image entity.
        /// </summary>
        /// <param name="value">Url value.</param>
        /// <returns>Image entity.</returns>
        public ImageEntity Find(string value)
        {
            ImageEntity entity = null;
            // Linear search in insertion order; the first match wins.
            foreach (ImageEntity item in this.imageList)
            {
                // Calls ImageEntity.Equals, which compares the URL against value.ToString(), so a
                // null value throws.
                if (item.Equals(value))
                {
                    entity = item;
                    break;
                }
            }

            return entity;
        }

        /// <summary>
        /// Contains item method.
        /// </summary>
        /// <param name="value">Url value.</param>
        /// <returns>True if the list is contains the document.</returns>
        public bool Contains(string value)
        {
            bool isContains = false;
            // Same URL match as Find, stopping at the first hit.
            foreach (ImageEntity item in this.imageList)
            {
                if (item.Equals(value))
                {
                    isContains = true;
                    break;
                }
            }

            return isContains;
        }

        /// <summary>
        /// List of image entity.
        /// </summary>
        private Collection<ImageEntity> imageList = new Collection<ImageEntity>();
    }
}

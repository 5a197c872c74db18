using System;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.WebControls.Learning.GrammarLinks
{
    /// <summary>
    /// Define the image information class.
    /// </summary>
    public class ImageEntity
    {
        /// <summary>
        /// Initializes a new instance of the ImageEntity class.
        /// </summary>
        public ImageEntity()
        {
            // A new entity starts visible; GetImageUrl later decides whether it is hidden for the
            // chosen subpoint.
            this.IsHiddenImage = false;
            // RelationPartIds starts empty so callers can add to it without a null check;
            // SubPointList is not set here and stays null until assigned.
            this.RelationPartIds = new Collection<string>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether image url.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it has before hidden image.
        /// </summary>
        public bool HasBeforeHiddenImage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it has next hidden image.
        /// </summary>
        public bool HasNextHiddenImage { get; set; }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the id list of image.
        /// </summary>
        public Collection<string> RelationPartIds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is a hidden image.
        /// </summary>
        public bool IsHiddenImage { get; set; }

        /// <summary>
        /// Gets or sets the subpoints which the image belongs to.
        /// </summary>
        public Collection<int> SubPointList { get; set; }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>True if the specified Object is equal to the current Object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Equality is by image URL only; the argument's ToString() is compared to ImageUrl, so
            // a plain URL string matches an entity with that URL.
            bool isEquals = false;
            // A null obj throws here. A null ImageUrl equals nothing but a null ToString() result.
            if (String.Compare(this.ImageUrl, obj.ToString(), System.StringComparison.CurrentCulture) == 0)
            {
                isEquals = true;
            }

            return isEquals;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            // The hash stays per instance, so two entities with the same URL can hash differently;
            // do not use them as keys in hash-based collections.
            return base.GetHashCode();
        }
    }
}

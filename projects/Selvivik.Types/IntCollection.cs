namespace Selvivik.Types
{
    using System;
    using System.Collections.ObjectModel;

    // You could either add the object to the ServiceKnownType()
    // or mark it as [Serializable]. This object is marked Serializable.
    [Serializable]
    public class IntCollection : Collection<int>
    {
        /// <summary>
        /// Copy local data from a foreign object.
        /// </summary>
        /// <param name="model">The object from which we want to copy data</param>
        public void CopyData(IntCollection model)
        {
            // Clearing first makes this a replace, not an append; copying from this same instance
            // leaves it empty.
            Clear();
            for (int i = 0; i < model.Count; i++)
            {
                Add(model[i]);
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IntCollection()
            : base()
        {
        }

        /// <summary>
        /// Constructor accepting a base collection object.
        /// </summary>
        /// <param name="model">The collection object to be taken.</param>
        public IntCollection(Collection<int> model)
            : base()
        {
            // Copies the elements one by one, so later changes to the model do not show up here.
            Clear();
            for (int i = 0; i < model.Count; i++)
            {
                Add(model[i]);
            }
        }
    }
}

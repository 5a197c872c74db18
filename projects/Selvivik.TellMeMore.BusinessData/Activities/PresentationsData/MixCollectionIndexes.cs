/*
 * Stores an IntCollection of item indexes as presentation data. Each constructor creates a fresh
 * IntCollection, either empty or built from a given Collection<int>, and the public setter lets
 * XML serialization replace it. Copying never reassigns the Items reference; it passes the
 * source's items to the existing collection's own CopyData.
 */
namespace Selvivik.TellMeMore.BusinessData.Activities.PresentationsData
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.Types;

    [Serializable]
    public class MixCollectionIndexes : PresentationData
    {
        #region Fields

        private IntCollection _items;

        #endregion

        #region Properties

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for XmlSerialization")]
        public IntCollection Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        public override PresentationDataType TypeOfPresentationData
        {
            get { return PresentationDataType.MixCollectionIndexes; }
        }

        #endregion

        #region Constructors

        public MixCollectionIndexes()
        {
            _items = new IntCollection();
        }

        public MixCollectionIndexes(Collection<int> listIndex)
        {
            _items = new IntCollection(listIndex);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The cast throws InvalidCastException for a different PresentationData subtype, while
        /// null passes the cast and then fails when Items is read.
        /// </summary>
        public override void CopyData(PresentationData presentationData)
        {
            var mixCollectionIndexes = (MixCollectionIndexes)presentationData;
            Items.CopyData(mixCollectionIndexes.Items);
        }

        public void CopyData(MixCollectionIndexes mixCollectionIndexes)
        {
            Items.CopyData(mixCollectionIndexes.Items);
        }

        #endregion
    }
}

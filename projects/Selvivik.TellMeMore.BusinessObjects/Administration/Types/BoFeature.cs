/*
 * Three abstract layers for business objects built around one record. BoFeature holds an id and
 * loads its record lazily through ReadDataWithBoCrud. BoListFeature adds a lazily loaded child
 * list, which ReadList must fill through InitListOfData, plus lookups by id.
 * BoAttachmentsListFeature adds attach and detach operations that persist through abstract
 * overloads and then mirror the change in the cached list only when that list is already loaded.
 */
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Types
{
    /// <summary>
    /// the BoFeature class implements a feature that be Created, Deleted, Read or Updated. 
    /// </summary>
    public abstract class BoFeature<TBusinessData> where TBusinessData:BusinessDataWithId
    {
        /// <summary>
        /// Null means the record is not loaded yet; the Data getter reads it on first access.
        /// </summary>
        private TBusinessData _data;
        /// <summary>
        /// Set from the record or from the constructor argument; the attach and detach overloads
        /// pass it as the parent id.
        /// </summary>
        private SelvivikId _dataId;
        /// <summary>
        /// Abstract class that read with child the data of the inherited class with a child BoCrud.
        /// This method must be called in the Data getter.
        /// </summary>
        /// <returns></returns>
        protected abstract TBusinessData ReadDataWithBoCrud();

        #region Accesors

        /// <summary>
        /// a getter and a setter for the Id. 
        /// </summary>
        protected SelvivikId Id
        {
            get { return _dataId; }
            set { _dataId = value; }
        }

        /// <summary>
        /// a getter to read the data. 
        /// </summary>
        protected TBusinessData Data
        {
            get
            {
                // A null result is not cached, so ReadDataWithBoCrud runs again on the next
                // access.
                if (_data == null)
                {
                    _data = this.ReadDataWithBoCrud();
                }
                return _data;
            }
        }

        /// <summary>
        /// method to reset the data. 
        /// </summary>
        protected void ResetData()
        {
            // Forces the next Data access to read the record again.
            _data = default(TBusinessData);
        }

        #endregion

        #region Constructors
        /// <summary>
        /// default Constructor. 
        /// </summary>
        protected BoFeature()
        {

        }
        /// <summary>
        /// constructor with a business Data param.
        /// </summary>
        /// <param name="data"></param>
        protected BoFeature(TBusinessData data)
        {
            // Rejects null, because the id is taken from the record on the next lines.
            if (data == null)
            {
                throw new BusinessException("null BusinessData given to BoFeature");
            }
            _data = data;
            this._dataId = data.Id;
        }
        /// <summary>
        /// constructor with an SelvivikId param.
        /// </summary>
        /// <param name="dataId"></param>
        protected BoFeature(SelvivikId dataId)
        {
            // Only the id is kept; the Data getter reads the record lazily.
            _dataId = dataId;
        }

        #endregion
    }

    /// <summary>
    /// the BoListFeature class is an abstract class that implements a feature that can read a list. 
    /// </summary>
    public abstract class BoListFeature<TBusinessData, TListedBusinessData> : BoFeature<TBusinessData>
        where TBusinessData : BusinessDataWithId
        where TListedBusinessData : BusinessDataWithId
    {
        /// <summary>
        /// Null means the list has not been loaded; ListOfDataDirectAccess exposes this state
        /// without starting a read.
        /// </summary>
        private Collection<TListedBusinessData> _listOfData;

        /// <summary>
        /// Implementations must fill the list through InitListOfData; otherwise ListOfData throws
        /// InvalidOperationException right after calling this.
        /// </summary>
        public abstract void ReadList();

        #region Constructors

        protected BoListFeature() : base() { }

        protected BoListFeature(TBusinessData businessData)
            : base(businessData) { }

        protected BoListFeature(SelvivikId id)
            : base(id) { }

        #endregion
        #region Accesors

        public virtual Int32 Count
        {
            // Reading Count loads the list if needed.
            get { return ListOfData.Count; }
        }

        public Collection<TListedBusinessData> ListOfData
        {
            get
            {
                if (_listOfData == null)
                {
                    this.ReadList();
                    if (_listOfData == null)
                    {
                        throw new System.InvalidOperationException(this.GetType().ToString()
                            + ".ReadList() has not been implemented properly. " +
                            "It needs to fill the ListOfData member.");
                    }
                }
                return _listOfData;
            }
        }

        /// <summary>
        /// Also the way to preload the list. Passing null puts the feature back in the not-loaded
        /// state, so the next ListOfData access calls ReadList again.
        /// </summary>
        public void InitListOfData(Collection<TListedBusinessData> listOfData)
        {
            _listOfData = listOfData;
        }

        /// <summary>
        /// Returns null when the list is not loaded, letting callers check this without starting a
        /// read.
        /// </summary>
        protected Collection<TListedBusinessData> ListOfDataDirectAccess
        {
            get { return _listOfData; }
        }

        #endregion

        #region Overridable methods

        public TListedBusinessData GetItemOfId(SelvivikId idToFind)
        {
            // Throws InvalidSelvivikIdException through GetIndexOfItemOfId when no item has the
            // id.
            return ListOfData[GetIndexOfItemOfId(idToFind)];
        }

        /// <summary>
        /// Returns the first index whose Id equals idToFind; throws InvalidSelvivikIdException when
        /// none matches.
        /// </summary>
        public Int32 GetIndexOfItemOfId(SelvivikId idToFind)
        {
            try
            {
                // A linear scan that loads the list if needed; when several items share the id,
                // the lowest index wins.
                Int32 nbItems = ListOfData.Count;
                for (Int32 i = 0; i < nbItems; i++)
                {
                    if (ListOfData[i].Id.Equals(idToFind))
                    {
                        return i;
                    }
                }
                throw new InvalidSelvivikIdException(idToFind, "Item not found in list.");
            }

            catch (System.NotSupportedException ex)
            {
                // Collection access errors become BusinessException with a context message.
                throw new BusinessException("Access to BoListFeature.ListOfData[]", ex);
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                throw new BusinessException("Access to BoListFeature.ListOfData[]", ex);
            }
        }

        /// <summary>
        /// Return true if the element is part of the collection
        /// </summary>
        public Boolean HasItemOfId(SelvivikId idToFind)
        {
            // The same linear scan as GetIndexOfItemOfId, but a missing id or an empty list gives
            // false instead of an exception.
            Int32 nbItems = ListOfData.Count;
            for (Int32 i = 0; i < nbItems; i++)
            {
                if (ListOfData[i].Id.Equals(idToFind))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// the BoAttachmentsListFeature class is an abstract class that implements a feature that contains a list and
    /// that can attach link or detach link with child. 
    /// </summary>
    public abstract class BoAttachmentsListFeature<TBusinessData, TListedBusinessData> :
            BoListFeature<TBusinessData, TListedBusinessData>
        where TBusinessData : BusinessDataWithId
        where TListedBusinessData : BusinessDataWithId
    {
        /// <summary>
        /// Persisting operations supplied by subclasses; the public overloads pass the feature's
        /// own Id as the parent.
        /// </summary>
        protected abstract void AttachItem(SelvivikId parent, TListedBusinessData child);
        protected abstract void DetachItem(SelvivikId parent, SelvivikId child);

        #region Constructors

        protected BoAttachmentsListFeature() : base() { }
        protected BoAttachmentsListFeature(TBusinessData businessData)
            : base(businessData) { }
        protected BoAttachmentsListFeature(SelvivikId id)
            : base(id) { }
        #endregion

        #region Overridable methods

        public void AttachItem(TListedBusinessData itemData)
        {
            // The null check comes before anything is persisted.
            if (itemData == null)
            {
                throw new BusinessException("BoAttachmentListFeature.AttachItem received a null item");
            }
            // The change is persisted first, so if the store call throws, the cached list stays
            // unchanged.
            AttachItem(Id, itemData);
            try
            {
                // The item is added to the cache only when the list is already loaded. An unloaded
                // list is not read just to add one item; it gets the item from the store on its
                // first read.
                if (ListOfDataDirectAccess != null)
                {
                    ListOfData.Add(itemData);
                }
            }

            catch (System.NotSupportedException ex)
            {
                throw new BusinessException("Access to BoAttachmentsListFeature.ListOfData.Add", ex);
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                throw new BusinessException("Access to BoAttachmentsListFeature.ListOfData.Add", ex);
            }
        }

        public void DetachItem(SelvivikId idItemToDetach)
        {
            // A value of -1 marks that the list was not loaded, so only the store is changed.
            Int32 itemIndex = -1;
            if (ListOfDataDirectAccess != null)
            {
                // The index is looked up before the store call. When the list is loaded but lacks
                // the id, InvalidSelvivikIdException is thrown and nothing is detached.
                itemIndex = GetIndexOfItemOfId(idItemToDetach);
            }
            DetachItem(Id, idItemToDetach);
            if (itemIndex >= 0)
            {
                try
                {
                    ListOfData.RemoveAt(itemIndex);
                }

                catch (System.NotSupportedException ex)
                {
                    throw new BusinessException("Access to BoAttachmentsListFeature.ListOfData[]", ex);
                }
                catch (System.ArgumentOutOfRangeException ex)
                {
                    throw new BusinessException(String.Format(CultureInfo.InvariantCulture, "Access to BoAttachmentsListFeature.ListOfData.RemoveAt({0})", itemIndex), ex);
                }

            }
        }

        public Collection<SelvivikId> DetachAllItems()
        {
            Collection<SelvivikId> detachedItems = new Collection<SelvivikId>();
            // Loads the list if needed and walks backwards so RemoveAt does not shift unvisited
            // items. Example: items A, B, C are detached as C, B, A and returned in that order.
            for (Int32 itemIndex = ListOfData.Count - 1; itemIndex >= 0; itemIndex--)
            {
                SelvivikId itemId = ListOfData[itemIndex].Id;
                detachedItems.Add(itemId);
                // Each item is persisted on its own. If one detach throws, the items already
                // handled stay detached and out of the cache, and the collected ids are not
                // returned.
                DetachItem(Id, itemId);
                ListOfDataDirectAccess.RemoveAt(itemIndex);
            }
            // Leaves the cached list empty but still loaded.
            ListOfData.Clear();
            return detachedItems;
        }
        #endregion
    }
}

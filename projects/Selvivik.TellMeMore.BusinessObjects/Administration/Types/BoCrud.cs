using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Types
{
    /// <summary>
    /// the class BoCrud contains a method to realize all the CRUD operation (Create - Read - Update - Delete).
    /// </summary>
    public abstract class BoCrud<TBusinessData>
        where TBusinessData : BusinessDataWithId
    {

        #region protected methods

        /// <summary>
        /// Creates a BoCrud instance by its id.
        /// the Id can be check on the Read() method, beeing defined by the BoCrud user.
        /// </summary>
        protected BoCrud(SelvivikId id)
        {
            // Data is left null and is loaded by Read on first access to Data.
            this.Id = id;
        }

        /// <summary>
        /// Creates a BoCrud instance by a BusinessData object.
        /// No further read are required later.
        /// </summary>
        protected BoCrud(TBusinessData businessData)
        {
            // Throws NullReferenceException when businessData is null.
            Data = businessData;
            Id = businessData.Id;
        }

        /// <summary>
        /// If no id is not given at construction time, the BoCrud user have to provide an instance of BusinessData
        /// and call this constructor.
        /// The use of BoCrud.Create() make sense only in these cases (as the Id is given with already created instances).
        /// </summary>
        protected BoCrud()
        {
        }

        /// <summary>
        /// Creates a BusinessData instance in database and set the Id field with the instance Id.
        /// </summary>
        /// <exception cref="BusinessException">BusinessException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        protected abstract void Create();

        /// <summary>
        /// Reads in database and fill the Data member with the instance peristed data.
        /// If there is no corresponding instance, this request will fail (DataAccessRecordNotFoundException).
        /// </summary>
        /// <exception cref="BusinessException">BusinessException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        protected abstract void Read();

        /// <summary>
        /// Updates the persitent instance with the values of the Data member.
        /// If there is no corresponding instance, this request will fail (DataAccessRecordNotFoundException).
        /// </summary>
        /// <exception cref="BusinessException">BusinessException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        protected abstract void Update();



        /// <summary>
        /// Get the value of the Data member.
        /// If this value have not been assigned, a Read processing is executed in order to get the value from the persistency layer.
        /// Use this method to get the instance value from database.
        /// </summary>
        /// <exception cref="BusinessException">BusinessException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        public TBusinessData Data
        {
            get
            {
                // Lazy load: Read must assign Data, otherwise an InvalidOperationException is
                // raised.
                if (_data == null)
                {
                    Read();

                    if (_data == null)
                    {
                        throw new System.InvalidOperationException(this.GetType().ToString() + ".Read() has not been implemented properly. It needs to fill the Data member.");
                    }
                }
                return _data;
            }
            // Setting null forces the next get to read again.
            protected set { _data = value; }
        }

        /// <summary>
        /// Get the value of the Id member corresponding to the corresponding persistent instance.
        /// </summary>
        public SelvivikId Id
        {
            get { return this._dataId; }
            protected set { this._dataId = value; }
        }

        /// <summary>
        /// Get the value of the ParentEntityDataId member.
        /// If this value have not been assigned, a ReadParentEntityId processing is executed in order to get the value from the persistency layer.
        /// </summary>
        /// <exception cref="BusinessException">BusinessException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        public SelvivikId ParentEntityDataId
        {
            get
            {
                // Lazy load through ReadParentEntityId; the base version returns null, so a
                // subclass that neither sets nor overrides it always throws here.
                if (_parentEntityDataId == null)
                {
                    _parentEntityDataId = ReadParentEntityId();
                    if (_parentEntityDataId == null)
                    {
                        throw new System.InvalidOperationException(this.GetType().ToString()
                            + ".ParentEntityDataId() has not been implemented properly. " +
                            "It needs to fill the ParentEntityDataId member.");
                    }
                }
                return _parentEntityDataId;
            }
            protected set { this._parentEntityDataId = value; }
        }

        #endregion

        #region private fields

        TBusinessData _data;
        /// <summary>
        /// Starts as Empty, not null, until a constructor or Create assigns the real id.
        /// </summary>
        SelvivikId _dataId = SelvivikId.Empty;
        SelvivikId _parentEntityDataId;

        #endregion

        #region overridable methods

        /// <summary>
        /// Deletes a BusinessData instance in database.
        /// No member value is set by this operation.
        /// </summary>
        /// <exception cref="BusinessException">BusinessException</exception>
        /// <exception cref="DataSourceAccessException">DataSourceAccessException</exception>
        public abstract void Delete();

        public abstract bool CanBeDeleted();

        protected virtual SelvivikId ReadParentEntityId()
        {
            return null;
        }

        #endregion
    }
}

namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// collection of product levels
    /// </summary>
    [Serializable()]
    public class ProductLevelCollection : Collection<ProductLevel>
    {
        #region Constructors
       
        /// <summary>
        /// empty constructo
        /// </summary>
        public ProductLevelCollection()
        {
        }
        
        #endregion
    }
}

using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.Product
{
    /// <summary>
    /// Interface of DaActivation: product activations stored in j_products_activation.
    /// </summary>
    public interface IDaActivation : IDaDataAccess<ProductActivation>, IDaDataReader<ProductActivation>, IDaTransaction
    {
    }
}

#region Using directives

using System;
using Selvivik.TellMeMore.BusinessData;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessObjects.Product;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessProcesses.Product
{
  /// <summary>
  /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Bridge for Product (the TellMeMore application) $ref $Business text$
  /// </summary>
  public class BpProduct
  {
    #region Singleton
    /// <summary>
    /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Singleton $ref $Business text$
    /// </summary>
    /// <reqref>$selfref$</reqref>
    public static BpProduct Instance
    {
      get
      {
        // Every member below is a direct pass-through to static methods of the product business
        // object; this class holds no state of its own.
        return Singleton<BpProduct>.Instance;
      }
    }
    
    /// <summary>
    /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Private constructor $ref $Business text$
    /// </summary>
    private BpProduct()
    {
    }
    #endregion

    /// <summary>
    /// CYRAREX:DBUIDEDEPARTMENT8 $ref $Business text$ Gets product settings $ref $Business text$
    /// </summary>
    /// <param name="interfaceLanguage">a <see cref="Selvivik.TellMeMore.BusinessData.LanguageCode"/> representing the chosen language.</param>
    /// <param name="disciplineId">chosen discipline</param>
    /// <returns>
    /// CYRAREX:DBUIDEDEPARTMENT8 $ref $Business text$ Returns the product settings object $ref $Business text$
    /// </returns>
    public ProductSettings GetProductSettings(string interfaceLanguage, SelvivikId disciplineId)
    {
      // The language is passed as a plain string and forwarded unchanged, so its format must be
      // what the product business object expects.
      return BoProduct.GetProductSettings(interfaceLanguage, disciplineId);
    }

    /// <summary>
    /// CYRAREX:DBUIDEDEPARTMENT8 $ref $Business text$ Gets product documentation $ref $Business text$
    /// </summary>
    /// <param name="interfaceLanguage">a <see cref="Selvivik.TellMeMore.BusinessData.LanguageCode"/> representing the chosen language.</param>
    /// <returns>
    /// CYRAREX:DBUIDEDEPARTMENT8 $ref $Business text$ Returns the product documentation object $ref $Business text$
    /// </returns>
    public ProductDocumentation GetProductDocumentation(string interfaceLanguage)
    {
      return BoProduct.GetProductDocumentation(interfaceLanguage);
    }

    /// <summary>
    /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Gets the url (with dynamic params) of web services $ref $Business text$
    /// </summary>
    /// <param name="serviceType">service requested</param>
    /// <param name="disciplineId">active discipline</param>
    /// <param name="interfaceLanguage">language selected</param>
    /// <returns>a <see cref="Uri"/></returns>
    public Uri GetUrl(ServiceType serviceType, SelvivikId disciplineId, string interfaceLanguage)
    {
      // The returned address already includes the parameters built from discipline and language;
      // callers should not append them again.
      return BoProduct.GetUrl(serviceType, disciplineId, interfaceLanguage);
    }

    /// <summary>
    /// CYRAREX:DBUIDEPARTMENT8 $ref $Business text$ Gets the url (with dynamic params) for the placement test plus log infos $ref $Business text$
    /// </summary>
    /// <param name="serviceType">service requested</param>
    /// <param name="disciplineId">active discipline</param>
    /// <param name="interfaceLanguage">language selected</param>
    /// <returns>A <see cref="UrlOfTest"/></returns>
    public UrlOfTest GetUrlOfTest(ServiceType serviceType, SelvivikId disciplineId, string interfaceLanguage)
    {
        // Same inputs as GetUrl, but the result also carries logging information along with the
        // placement-test address, so it is a separate type rather than a bare Uri.
        return BoProduct.GetUrlOfTest(serviceType, disciplineId, interfaceLanguage);
    }
  }
}

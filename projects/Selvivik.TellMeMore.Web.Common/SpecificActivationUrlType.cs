/*
 * Kinds of activation-related URLs, numbered 0 to 6 by position; OnlineStore here is not
 * SiteMapNodeKey.OnlineStore.
 */
using System;

namespace Selvivik.TellMeMore.Web.Common
{
    [Serializable]
    public enum SpecificActivationUrlType
    {
        OnlineStore,
        OnlineFaq,
        EditorSite,
        OnlineRegistration,
        // Keys read by RedirectHelp.GetActivationUrl (Selvivik.TellMeMore.Web).
        Renewal,
        Recovery,
        NonPermanent
    }
}

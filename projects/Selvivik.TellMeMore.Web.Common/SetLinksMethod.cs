/*
 * Callback that gives a link collection to the owner with the given id, plus an untyped tag
 * object.
 */
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.Web.Common
{
    public delegate void SetLinksMethod(SelvivikId linkOwnerId,
                                        Collection<Link> links,
                                        object tag);
}

using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Maps
{
    /// <summary>
    /// TMM ActivityMapsBase, base class for ActivityMap and ActivityMaps
    /// </summary>
    [DataContract]
    public class ActivityMapsBase: Activity
    {
    }
}

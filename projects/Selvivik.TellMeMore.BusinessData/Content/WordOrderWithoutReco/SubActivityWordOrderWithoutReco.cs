/*
 * The without-Reco word-order sub-activity; it only reuses SubActivityWordOrder's Words.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.WordOrder;

namespace Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco
{
	[DataContract]
	public class SubActivityWordOrderWithoutReco : SubActivityWordOrder
	{
		
	}
}

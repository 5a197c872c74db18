/*
 * The without-Reco word-order activity; it adds no members to ActivityWordOrder.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.WordOrder;

namespace Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco
{
	[DataContract]
	public class ActivityWordOrderWithoutReco: ActivityWordOrder
	{
		
	}
}

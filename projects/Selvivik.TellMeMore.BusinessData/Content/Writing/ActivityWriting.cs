/*
 * Activity type for the writing exercise; it adds nothing to Activity.
 */
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Writing
{
	[DataContract]
	public class ActivityWriting: Activity
	{
		
	}
}

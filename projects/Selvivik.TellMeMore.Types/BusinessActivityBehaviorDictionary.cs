/*
 * Maps each BusinessActivityBehaviorType to an integer; the protected constructor hands
 * deserialization state to the base dictionary.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	[DataContract]
	public class BusinessActivityBehaviorDictionary : SerializableDictionary<BusinessActivityBehaviorType, int>
	{
		public BusinessActivityBehaviorDictionary() {}

		protected BusinessActivityBehaviorDictionary(SerializationInfo info, StreamingContext context) :
			base(info, context) {}
	}
}

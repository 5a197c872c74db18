/*
 * Maps each PresentationActivityBehaviorType to an integer; the protected constructor hands
 * deserialization state to the base dictionary.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public class PresentationActivityBehaviorDictionary : SerializableDictionary<PresentationActivityBehaviorType, int>
	{
		public PresentationActivityBehaviorDictionary() {}

		protected PresentationActivityBehaviorDictionary(SerializationInfo info, StreamingContext context) :
			base(info, context) {}
	}
}

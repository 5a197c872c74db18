/*
 * The word-association sub-activity: the generic association sub-activity with Sentence on both
 * sides, adding no members of its own.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Association;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAssociation
{
	[DataContract]
	public class SubActivityWordAssociation : SubActivityAssociation<Sentence, Sentence> 
	{

	}
}

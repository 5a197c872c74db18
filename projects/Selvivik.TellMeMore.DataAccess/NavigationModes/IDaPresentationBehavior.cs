/*
 * Presentation activity behavior data access, shaped like IDaBusinessBehavior: adding, changing
 * and selecting behaviors all take a cell id.
 */
using System.Xml.Serialization;
using Selvivik.Log;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Resources;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes
{
	/// <summary>
	/// Interface of DaPresentationBehavior.
	/// </summary>
	public interface IDaPresentationBehavior : IDaDataAccess<PresentationActivityBehaviorDictionary> , IDaDataReader<PresentationActivityBehaviorDictionary>, IDaTransaction
	{
		void Add(PresentationActivityBehaviorDictionary presentationBehavior, SelvivikId cellId);
		void Change(PresentationActivityBehaviorDictionary presentationBehavior, SelvivikId cellId);
		/// <summary>
		/// Returns DaCellBehaviorsContainer, the type shared with the business behavior SelectAll.
		/// </summary>
		DaCellBehaviorsContainer SelectAll(SelvivikId cellId);
	}
}

/*
 * Data access for business activity behavior dictionaries tied to cells: adding, changing and
 * selecting all take a cell id, not the dictionary alone.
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
	/// Interface of DaBusinessBehavior.
	/// </summary>
	public interface IDaBusinessBehavior : IDaDataAccess<BusinessActivityBehaviorDictionary> , IDaDataReader<BusinessActivityBehaviorDictionary>, IDaTransaction
	{
		void Add(BusinessActivityBehaviorDictionary businessBehavior, SelvivikId cellId);
		void Change(BusinessActivityBehaviorDictionary businessBehavior, SelvivikId cellId);
		/// <summary>
		/// Returns a DaCellBehaviorsContainer, the same type IDaPresentationBehavior.SelectAll
		/// returns.
		/// </summary>
		DaCellBehaviorsContainer SelectAll(SelvivikId cellId);
		
	}
}

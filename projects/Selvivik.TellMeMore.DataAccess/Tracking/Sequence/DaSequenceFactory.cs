/*
 * Selvivik.TellMeMore.DataAccess.Tracking.Sequence.DaSequenceFactory.CreateFactory();
 * 
 * DaSequenceFactory Class allows to return a new Data object for IDaSequence
 * 
 */ 
namespace Selvivik.TellMeMore.DataAccess.Tracking.Sequence
{
	//*************************************************************/
	//	class DaSequenceFactory
	//*************************************************************/
	//
	// Summary : 
	//        Defines the DaSequenceFactory class
	// Remarks
	//
	//*************************************************************/
	public static class DaSequenceFactory
	{	
		public static IDaSequence CreateFactory()
		{		
			return new DaSequence();
		}

		/// <summary>
		/// Passing true asks the DaTool base connection to open its own central transaction, as the
		/// other factory overloads document.
		/// </summary>
		public static IDaSequence CreateFactory(bool needTransaction)
		{		
			return new DaSequence(needTransaction);
		}

		/// <summary>
		/// The given transaction is reused by the connection, so commit and rollback remain with
		/// the caller.
		/// </summary>
		public static IDaSequence CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
		{		
			return new DaSequence(reusableTransaction);
		}
	}
}

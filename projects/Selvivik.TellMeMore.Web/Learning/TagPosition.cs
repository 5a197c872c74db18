namespace Selvivik.TellMeMore.Web.Learning 
{
	/// <summary>
	/// Summary description for TagPosition.
	/// </summary>
	public enum TagPosition  
	{ 
		/// <summary>
		/// The numbers are set explicitly, so stored or compared integer values keep their meaning
		/// if members are reordered.
		/// </summary>
		RightHigh=0, 
		RightLow=1, 
		LeftHigh=2, 
		LeftLow=3, 
		Unknown=4 
	}
}

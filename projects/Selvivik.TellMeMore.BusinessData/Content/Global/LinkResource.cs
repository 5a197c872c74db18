using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
	/// <summary>
	/// Type of linking resource.
	/// </summary>
	[Serializable]
	public enum LinkType
	{
		/// <summary>
		/// Link to unknown resource. Reserved.
		/// </summary>
		Undefined,
 
		/// <summary>
		/// Link to glossary.
		/// </summary>
		Glossary,

		/// <summary>
		/// Link to grammar.
		/// </summary>
		Grammar,

		/// <summary>
		/// Link to activity.
		/// </summary>
		Activity,
	}

	/// <summary>
	/// Level within a link element. 
	/// </summary>
	[Serializable]
	public enum LinkLevel
	{
		/// <summary>
		/// Unknown type. Reserved.
		/// </summary>
		Undefined,

		/// <summary>
		/// Primary link used to match a specific text chunk.
		/// </summary>
		PrimaryLink,

		/// <summary>
		/// Seconday link type to match other related text chunk.
		/// </summary>
		SecondaryLink,
		Actual,
		Internal,
		None,
		OutOfBookLink,

		/// <summary>
		/// Other names of the primary link, as the activity controls and the grammar dictionary read and set it.
		/// </summary>
		ChainPrimary = PrimaryLink,
		Main = PrimaryLink,
		Primary = PrimaryLink,
		PrimaryLevel = PrimaryLink,
		ReferencedLink = PrimaryLink,
	}
}

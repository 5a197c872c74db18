using System;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Semantic family.
    /// </summary>
    [Serializable]
    public class SemanticFamily
    {
        // Fields
        private int _id;
        private int _idLan;

        /// <summary>
        /// Id of the family.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Language id of the name.
        /// </summary>
        public int IdLan
        {
            get { return _idLan; }
            set { _idLan = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SemanticFamily()
        {
        }
    }
}
#endregion

namespace Selvivik.Types
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    // You could either add the object to the ServiceKnownType()
    // or mark it as [Serializable]. This object is marked Serializable.
    [Serializable]
    public class DoubleKeyDictionaryTree
    {
        // Inner serializable dictionary
        [Serializable]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design", 
            "CA1034:NestedTypesShouldNotBeVisible", Justification="Requested to make the XmlSerialization working.")]
        public class SubDictionary : SerializableDictionary<int, int>
        {
            /// <summary>
            /// Default constructor
            /// </summary>
            public SubDictionary() :
                base() { }

            /// <summary>
            /// Deserialization constructor.
            /// </summary>
            /// <param name="info">SerializationInfo Default</param>
            /// <param name="context">StreamingContext Default</param>
            protected SubDictionary(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }
        }

        #region Private Fields
        /// <summary>
        /// Two-level map: outer key to a SubDictionary of int to int.
        /// </summary>
        SerializableDictionary<int, SubDictionary> _tree;
        #endregion

        #region Public Properties
        /// <summary>
        /// The structure for the tree.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Usage", 
            "CA2227:CollectionPropertiesShouldBeReadOnly", Justification="Design required for service exposition")]
        public SerializableDictionary<int, SubDictionary> Tree
        {
            get { return _tree; }
            set { _tree = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DoubleKeyDictionaryTree()
            : base()
        {
            // Starts empty; Tree can still be set to null by a caller.
            _tree = new SerializableDictionary<int, SubDictionary>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Copy data from model object to the local instance of the object.
        /// </summary>
        /// <param name="model">The instance of the object to copy data from.</param>
        public void CopyData(DoubleKeyDictionaryTree model)
        {                                                
            // Clears before copying so the result is a deep copy of model, not a merge.
            Tree.Clear();

            foreach (KeyValuePair<int, SubDictionary> val in model.Tree)
            {
                // A new SubDictionary per key keeps later edits to model from reaching this tree.
                SubDictionary dic = new SubDictionary();
                foreach (KeyValuePair<int, int> val2 in val.Value)
                {
                    dic.Add(val2.Key, val2.Value);
                }

                Tree.Add(val.Key, dic);
            }
        }

        /// <summary>
        /// Set a value for a subDictionary.
        /// </summary>
        /// <param name="rootDictionaryKey">Key for the top level dictionary.</param>
        /// <param name="subDictionaryKey">Key for the dictionary to add / replace a value in.</param>
        /// <param name="value">The value assigned to the key (subDictionaryKey).</param>
        public void SetValueAt(int rootDictionaryKey, int subDictionaryKey, int value)
        {
            SubDictionary subDic = null;

            if (Tree.TryGetValue(rootDictionaryKey, out subDic) == false)
            {
                subDic = new SubDictionary();
                // A missing root key creates its sub-dictionary, so setting a value never fails on
                // an absent first key.
                Tree.Add(rootDictionaryKey, subDic);
            }

            int temp;
            if (subDic.TryGetValue(subDictionaryKey, out temp) == true)
            {
                // Removing first lets Add act as an overwrite, since Add throws on an existing
                // key.
                subDic.Remove(subDictionaryKey);
            }
            subDic.Add(subDictionaryKey, value);
        }

        /// <summary>
        /// Try to get the value at key : rootDictionaryKey, subDictionaryKey
        /// </summary>
        /// <param name="rootDictionaryKey">Key for the top level dictionary.</param>
        /// <param name="subDictionaryKey">Key for the dictionary.</param>
        /// <param name="value">The value assigned to the key (subDictionaryKey) or 0 if not found.</param>
        /// <returns>true or false depending if found or not.</returns>
        public bool TryGetValueAt(int rootDictionaryKey, int subDictionaryKey, out int value)
        {
            // value is 0 on every failure path, so callers must use the return value to tell 0
            // from not found.
            value = 0;

            SubDictionary subDic = null;

            if (Tree.TryGetValue(rootDictionaryKey, out subDic) == false)
            {
                return (false);
            }

            // Return false if there is no match
            if (subDic.TryGetValue(subDictionaryKey, out value) == false)
            {
                return (false);
            }
            return (true);
        }
        #endregion
    }
}

/*
 * Keyed set of subordinate objects under one superior. Add and Update link each child to the
 * superior, give it a unique id that the superior generates from the child's Id, and key it by
 * that Id. The indexer setter stores a value under any key without that linking.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selvivik.Web
{
    /// <summary>
    /// 层级对象的下级对象集合
    /// </summary>
    [Serializable]
    public class HierarchyObjectCollection : IEnumerable<KeyValuePair<string, IHierarchyObject>>
    {
        /// <summary>
        /// Initial dictionary capacity when none is given; the dictionary still grows as children
        /// are added.
        /// </summary>
        private const int DEFAULT_SUBORDINATE_OBJECT_QUANTITY = 1;
        private IHierarchyObject _superiorObject;
        private Dictionary<string, IHierarchyObject> _hierarchyObjectDictionary;

        public HierarchyObjectCollection(IHierarchyObject superiorObject)
            : this(superiorObject, DEFAULT_SUBORDINATE_OBJECT_QUANTITY)
        {
        }

        public HierarchyObjectCollection(IHierarchyObject superiorObject, int capacity)
        {
            _superiorObject = superiorObject;
            _hierarchyObjectDictionary = new Dictionary<string, IHierarchyObject>(capacity);
        }

        public IHierarchyObject this[string key]
        {
            get { return Get(key); }
            set { Save(key, value); }
        }

        public int Count { get { return _hierarchyObjectDictionary.Count; } }

        public ICollection<string> Keys { get { return _hierarchyObjectDictionary.Keys; } }

        public void Add(IHierarchyObject hierarchyObject)
        {
            // The unique id and the superior are set before insertion, so they have already
            // changed on the child even when the Add below throws for a duplicate Id.
            hierarchyObject.UniqueObjectId = _superiorObject.GenerateUniqueObjectId(hierarchyObject.Id);
            hierarchyObject.Superior = _superiorObject;
            _hierarchyObjectDictionary.Add(hierarchyObject.Id, hierarchyObject);
        }

        /// <summary>
        /// Replaces any entry with the same Id and then runs Add again, so the unique id is
        /// regenerated and the superior reassigned.
        /// </summary>
        public void Update(IHierarchyObject hierarchyObject)
        {
            if (_hierarchyObjectDictionary.ContainsKey(hierarchyObject.Id))
            {
                _hierarchyObjectDictionary.Remove(hierarchyObject.Id);
            }
            Add(hierarchyObject);
        }

        public bool ContainsKey(string key)
        {
            return _hierarchyObjectDictionary.ContainsKey(key);
        }

        public bool TryGetValue(string key, out IHierarchyObject value)
        {
            return _hierarchyObjectDictionary.TryGetValue(key, out value);
        }

        private IHierarchyObject Get(string key)
        {
            return _hierarchyObjectDictionary[key];
        }

        /// <summary>
        /// Unlike Add, the key need not match value.Id, and the object's UniqueObjectId and
        /// Superior are left untouched.
        /// </summary>
        private void Save(string key, IHierarchyObject value)
        {
            if (_hierarchyObjectDictionary.ContainsKey(key))
            {
                _hierarchyObjectDictionary.Remove(key);
            }
            _hierarchyObjectDictionary.Add(key, value);
        }

        public IEnumerator<KeyValuePair<string, IHierarchyObject>> GetEnumerator()
        {
            return _hierarchyObjectDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_hierarchyObjectDictionary).GetEnumerator();
        }
    }
}

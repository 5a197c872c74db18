/*
 * Immutable key and value pair passed to data cache and depository events. Either may be null, as
 * for Clear or a key change.
 */
using System;

namespace Selvivik.Web
{
    /// <summary>
    /// 数据缓存事件参数
    /// </summary>
    [Serializable]
    public class DataCacheEventArgs : EventArgs
    {
        private object _key;
        private object _value;

        public DataCacheEventArgs(object key, object value)
        {
            _key = key;
            _value = value;
        }

        public object Key { get { return _key; } }

        public object Value { get { return _value; } }
    }
}

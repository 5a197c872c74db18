/*
 * Turns object graphs into bytes and back with the binary or SOAP formatter, using memory streams,
 * files, Base64 strings or ASP.NET view-state strings, and deep-copies objects by a binary round
 * trip. Partial serialization copies only the properties marked with PartialSerializableAttribute
 * into a PartialSerializationStorage that also records the type and assembly names, then
 * serializes that storage. On reading, it rebuilds a new instance and sets the stored properties
 * by name. Storage is read through PartialSerializationBinder, which admits only the storage and
 * its dictionary types, and the named type must carry the attribute before it is created. The
 * stream readers rewind to the start first, so a stream just returned by Serialize can be passed
 * straight back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Web.UI;
using System.Collections.Generic;

namespace Selvivik.Utility
{
    [Serializable]
    public enum SerializationFormatType
    {
        Binary,
        Soap
    }
    [Serializable]
    public static class Serializer
    {
        /// <summary>
        /// Each call returns a new formatter. Any value other than the two named members falls
        /// through to null, and callers that use the result without a check would then throw on
        /// their first formatter call.
        /// </summary>
        public static IFormatter GetSerializationFormatter(SerializationFormatType type)
        {
            switch (type)
            {
                case SerializationFormatType.Binary:
                    return new BinaryFormatter();
                case SerializationFormatType.Soap:
                    return new SoapFormatter();
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// The returned stream is left positioned at its end after writing. The stream-based
        /// Deserialize overloads seek back to 0 themselves, but other readers must rewind it first.
        /// </summary>
        public static MemoryStream Serialize(object instance, SerializationFormatType type)
        {
            IFormatter formatter = GetSerializationFormatter(type);
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, instance);
            return stream;
        }
        public static void Serialize(object instance, SerializationFormatType type, string filePath, bool isAppend)
        {
            // When not appending, an existing file is deleted so that FileMode.Append below starts
            // from an empty file. When appending, each call adds one more serialized graph after
            // the bytes already there.
            if (!isAppend && System.IO.File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            using (FileStream stream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.None))
            {
                IFormatter formatter = GetSerializationFormatter(type);
                formatter.Serialize(stream, instance);
                stream.Close();
            }
        }
        /// <summary>
        /// Always uses the binary formatter. ToArray copies the whole buffer whatever the stream
        /// position, so the Base64 text covers every written byte.
        /// </summary>
        public static string SerializeToBase64(object instance)
        {
            MemoryStream stream = Serialize(instance, SerializationFormatType.Binary);
            byte[] dataByteArray = stream.ToArray();
            return Convert.ToBase64String(dataByteArray);
        }
        /// <summary>
        /// The string is expected to come from SerializeToBase64, because it is decoded with the
        /// binary formatter. Text that is not valid Base64 makes Convert.FromBase64String throw.
        /// </summary>
        public static object DeserializeFromBase64(string base64)
        {
            byte[] dataByteArray = Convert.FromBase64String(base64);
            if (dataByteArray == null)
                return null;
            MemoryStream stream = new MemoryStream(dataByteArray);
            return Deserialize(stream, SerializationFormatType.Binary);
        }
        /// <summary>
        /// A null or zero-length stream yields nullValue instead of throwing. So does a graph that
        /// deserializes to null. The stream must be seekable, because reading always restarts at
        /// position 0. A stored object of another type makes the final cast throw
        /// InvalidCastException.
        /// </summary>
        public static TValue Deserialize<TValue>(Stream stream, SerializationFormatType type, TValue nullValue)
        {
            if (stream == null || stream.Length == 0)
            {
                return nullValue;
            }
            IFormatter formatter = Serializer.GetSerializationFormatter(type);
            stream.Seek(0, SeekOrigin.Begin);
            object instance = formatter.Deserialize(stream);
            if (instance == null)
            {
                return nullValue;
            }
            return (TValue)instance;
        }
        /// <summary>
        /// A missing file returns nullValue. Only the first graph in the file is read, so later
        /// graphs added by appending Serialize calls are not returned.
        /// </summary>
        public static TValue Deserialize<TValue>(string filePath, SerializationFormatType type, TValue nullValue)
        {
            if (!File.Exists(filePath))
                return nullValue;
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                IFormatter formatter = GetSerializationFormatter(type);
                Object instace = formatter.Deserialize(stream);
                stream.Close();
                if (instace == null)
                    return nullValue;
                return (TValue)instace;
            }
        }
        /// <summary>
        /// Makes a deep copy: every object reachable from instance must be serializable by the
        /// binary formatter. The result is a new graph that shares no references with the original.
        /// </summary>
        public static object Clone(object instance)
        {
            MemoryStream stream = Serializer.Serialize(instance, SerializationFormatType.Binary);
            return Serializer.Deserialize(stream, SerializationFormatType.Binary);
        }

        /// <summary>
        /// Untyped form of the file reader. A missing file returns null, and only the first graph
        /// in the file is read.
        /// </summary>
        public static object Deserialize(string filePath, SerializationFormatType type)
        {
            if (!File.Exists(filePath))
                return null;
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                IFormatter formatter = GetSerializationFormatter(type);
                Object instace = formatter.Deserialize(stream);
                stream.Close();
                return instace;
            }
        }
        /// <summary>
        /// Untyped form of the stream reader. It returns null for a null or empty stream and
        /// rewinds to the start before reading.
        /// </summary>
        public static object Deserialize(Stream stream, SerializationFormatType type)
        {
            if (stream == null || stream.Length == 0)
            {
                return null;
            }
            IFormatter formatter = GetSerializationFormatter(type);
            stream.Seek(0, SeekOrigin.Begin);
            return formatter.Deserialize(stream);
        }
        /// <summary>
        /// 反序列化ViewState字符串
        /// </summary>
        /// <param name="value">ViewState值，不包含"__VIEWSTATE"KEY值</param>
        /// <returns>返回被反序列化后的对象</returns>
        public static object ViewStateDeserialize(string value)
        {
            LosFormatter formatter = new LosFormatter();
            return formatter.Deserialize(value);
        }
        /// <summary>
        /// 序列化ViewState
        /// </summary>
        /// <param name="value">要序列化的对象</param>
        /// <returns>序列化后字符串</returns>
        public static string ViewStateSerialize(object value)
        {
            LosFormatter formatter = new LosFormatter();
            // The writer collects the LosFormatter output, so the returned text is exactly what
            // Serialize wrote for value.
            StringWriter writer = new StringWriter(System.Globalization.CultureInfo.CurrentUICulture);
            formatter.Serialize(writer,value);
            return writer.ToString();
        }

        /// <summary>
        /// Throws when the object's type lacks the attribute. Properties are gathered whether they
        /// are public or not and whether they are instance or static. Each marked property must
        /// have both a getter and a setter, otherwise the method throws. Its value is stored under
        /// the property name and must itself be serializable by the chosen formatter.
        /// </summary>
        public static MemoryStream PartialSerialize(object value, SerializationFormatType format)
        {
            Type type = value.GetType();
            Attribute attr = Attribute.GetCustomAttribute(type, typeof(PartialSerializableAttribute));
            PartialSerializableAttribute serializableAttribute = attr as PartialSerializableAttribute;
            if (serializableAttribute == null)
                throw NoPartialSerializableAttributeException.CreateException(type.ToString());
            //获取属性
            PartialSerializationStorage storage = new PartialSerializationStorage();
            storage.TypeName = type.ToString();
            // An attribute without an assembly name leaves AssemblyName empty, so the type's own
            // assembly full name is recorded. PartialDeserialize later loads this name to find the
            // type.
            storage.AssemblyName = string.IsNullOrEmpty(serializableAttribute.AssemblyName) ? type.Assembly.FullName : serializableAttribute.AssemblyName;
            System.Reflection.PropertyInfo[] props = type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static);
            foreach (System.Reflection.PropertyInfo prop in props)
            {
                attr = Attribute.GetCustomAttribute(prop, typeof(PartialSerializableAttribute));
                serializableAttribute = attr as PartialSerializableAttribute;
                if (serializableAttribute != null)
                {
                    if (!prop.CanRead || !prop.CanWrite)
                        throw PartialSerializablePropertyException.CreateException(prop.Name);
                    object c = prop.GetValue(value, System.Reflection.BindingFlags.GetProperty, null, null, System.Globalization.CultureInfo.CurrentUICulture);
                    storage.Values.Add(prop.Name, c);
                }
            }
            return Serialize(storage, format);
        }
        /// <summary>
        /// Reverses PartialSerialize. The binder refuses any type it is asked to bind that is not
        /// in its list. The named type is loaded with throwOnError set, so an unknown name throws,
        /// and creation uses the type's public parameterless constructor.
        /// </summary>
        public static object PartialDeserialize(Stream stream, SerializationFormatType format)
        {
            if (stream == null || stream.Length == 0)
                return null;
            IFormatter formatter = GetSerializationFormatter(format);
            formatter.Binder = new PartialSerializationBinder();
            stream.Seek(0, SeekOrigin.Begin);
            PartialSerializationStorage storage = (PartialSerializationStorage)formatter.Deserialize(stream);
            if (storage == null)
                return null;
            // Only a type that PartialSerialize accepts, one marked PartialSerializable, is created.
            Type type = System.Reflection.Assembly.Load(storage.AssemblyName).GetType(storage.TypeName, true);
            if (Attribute.GetCustomAttribute(type, typeof(PartialSerializableAttribute)) == null)
                throw NoPartialSerializableAttributeException.CreateException(storage.TypeName);
            //创建对象
            Object obj = AppDomain.CurrentDomain.CreateInstance(storage.AssemblyName, storage.TypeName).Unwrap();
            // With no stored values, the freshly constructed object is returned as is.
            if (storage.Values.Count == 0)
                return obj;
            ////设置属性
            System.Reflection.PropertyInfo[] props = obj.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static);
            // Every property is compared with every stored key. With properties A, B and C and
            // keys A and C, only A and C are set, and B keeps the value the constructor gave it.
            // Keys that name no property are ignored.
            foreach (System.Reflection.PropertyInfo prop in props)
            {
                foreach (string key in storage.Values.Keys)
                {
                    if(key == prop.Name)
                        prop.SetValue(obj, storage.Values[key], System.Reflection.BindingFlags.GetProperty, null, null, System.Globalization.CultureInfo.CurrentUICulture);
                }
            }
            return obj;
        }
    }
    ///<summary>
    ///PartialSerialization Atrribute;
    ///</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property)]
    public sealed class PartialSerializableAttribute : Attribute
    {
        private string _name = string.Empty;
        /// <summary>
        /// Empty when the parameterless constructor is used. The shown code reads this value only
        /// from the attribute on a type, not from one on a property.
        /// </summary>
        public string AssemblyName
        {
            get
            {
                return _name;
            }
        }
        public PartialSerializableAttribute(string assemblyName)
        {
            _name = assemblyName;
        }
        public PartialSerializableAttribute()
        {

        }
    }
    ///<summary>
    ///暂存类
    ///</summary>
    [Serializable]
    public class PartialSerializationStorage
    {
        /// <summary>
        /// Maps a property name to its value. The getter returns this same dictionary, so
        /// PartialSerialize fills it directly.
        /// </summary>
        private Dictionary<string, object> _values = new Dictionary<string, object>();
        private string _assemblyName = string.Empty;
        private string _typeName = string.Empty;
        public Dictionary<string, object> Values
        {
            get
            {
                return _values;
            }
        }
        public PartialSerializationStorage()
        {

        }
        public string AssemblyName
        {
            get { return _assemblyName; }
            set { _assemblyName = value; }
        }

        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }
    }
    ///<summary>
    ///Binds only the types PartialSerialize writes: the storage and the dictionary of its values.
    ///</summary>
    internal sealed class PartialSerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Besides the storage, these are the types a Dictionary&lt;string, object&gt; writes: the
        /// dictionary itself, its key-value pairs and the runtime type of the default string
        /// comparer it holds.
        /// </summary>
        private static readonly Type[] _types = new Type[] { typeof(PartialSerializationStorage), typeof(Dictionary<string, object>),
            typeof(KeyValuePair<string, object>), EqualityComparer<string>.Default.GetType() };
        /// <summary>
        /// A type is accepted only when both its full type name and its full assembly name match
        /// one listed type exactly. Anything else throws SerializationException, which stops the
        /// deserialization.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in _types)
            {
                if (type.FullName == typeName && type.Assembly.FullName == assemblyName)
                    return type;
            }
            throw new SerializationException("Unexpected type in a partial serialization: " + typeName);
        }
    }
    ///<summary>
    ///无可序列化特性异常
    ///</summary>
    [Serializable]
    public class NoPartialSerializableAttributeException : Exception
    {
        private const string _messageFormat = "This type don't have PartialSerializableAttribute : {0}";
        public NoPartialSerializableAttributeException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Formats the type name into the fixed message using the current UI culture. The public
        /// constructor instead takes an already finished message.
        /// </summary>
        public static NoPartialSerializableAttributeException CreateException(string typeName)
        {
            string msg = String.Format(System.Globalization.CultureInfo.CurrentUICulture, _messageFormat, typeName);
            return new NoPartialSerializableAttributeException(msg);
        }
    }
    ///<summary>
    ///属性可序列化特性异常
    ///</summary>
    [Serializable]
    public class PartialSerializablePropertyException : Exception
    {
        private const string _messageFormat = "A serializable property ought to be able to get and set : {0}";
        public PartialSerializablePropertyException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Builds the message from the name of a marked property that lacks a getter or a setter,
        /// as PartialSerialize requires both.
        /// </summary>
        public static PartialSerializablePropertyException CreateException(string propertyName)
        {
            string msg = String.Format(System.Globalization.CultureInfo.CurrentUICulture, _messageFormat, propertyName);
            return new PartialSerializablePropertyException(msg);
        }
    }
}

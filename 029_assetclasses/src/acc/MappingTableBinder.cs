using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Restricts the types that can be read from a mapping table.
    /// </summary>
    internal sealed class MappingTableBinder : SerializationBinder
    {
        /// <summary>
        /// Return the allowed type matching the serialized type name.
        /// </summary>
        /// <param name="assemblyName">Assembly name of the serialized type.</param>
        /// <param name="typeName">Name of the serialized type.</param>
        /// <returns>The allowed type.</returns>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Types are matched by full name only and the assembly name is ignored. Any other type
            // makes deserialization fail with SerializationException.
            if (typeName == typeof(Hashtable).FullName)
            {
                return typeof(Hashtable);
            }
            if (typeName == typeof(CompactedFile).FullName)
            {
                return typeof(CompactedFile);
            }
            throw new SerializationException("Unexpected type in the mapping table: " + typeName);
        }
    }
}

/*
 * Estimates the memory footprint of an object graph in bytes by reflecting over its instance
 * fields. GetSizeOf starts the recursion with an empty list of visited objects. GetSizeOfInternal
 * adds a fixed size for each primitive field and a length-based size for each string; for every
 * other reference it adds 4 bytes plus the recursive size of the referenced object.
 * ContainsReference checks the visited list by identity, so each object is sized once and cycles
 * end.
 */
using System;

namespace Selvivik.TellMeMore.Cache
{
    /// <summary>
    /// This class provides functions to dump the size of an object.
    /// </summary>
    public static class CacheDumpFunctions
    {
        /// <summary>
        /// Every reference, whether in a field or an array slot, counts as 4 bytes regardless of
        /// process bitness.
        /// </summary>
        private const int ReferenceSize = 4;

        /// <summary>
        /// value must not be null, because value.GetType() would throw NullReferenceException.
        /// Example: an object with an int field and a string field holding "ab" gives 4 for the
        /// int, 4 for the string reference and 4 + 2*2 = 8 for the string itself, so 16 in total.
        /// </summary>
        public static int GetSizeOf(object value)
        {
            // Each call gets a fresh visited list, so separate calls never share counted objects.
            return GetSizeOfInternal(value, new System.Collections.ObjectModel.Collection<object>());
        }

        private static int GetSizeOfInternal(object value, System.Collections.ObjectModel.Collection<object> references)
        {
            int size = 0;

            // Strings are sized without reflection: a 4-byte length plus 2 bytes per char. So
            // "abc" gives 4 + 6 = 10, and an empty string gives 4.
            string text = value as string;
            if (text != null)
            {
                return sizeof(int) + (text.Length * sizeof(char));
            }

            // Walks from the runtime type up through every base type so that fields declared in
            // base classes are counted; the loop ends after object, whose BaseType is null.
            for (Type type = value.GetType(); type != null; type = type.BaseType)
            {
                System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField);
                foreach (System.Reflection.FieldInfo field in fields)
                {
                    Type fieldType = field.FieldType;
                    if (fieldType.IsArray)
                    {
                        Array array = (Array)field.GetValue(value);
                        if (array != null && !references.Contains(array))
                        {
                            foreach (object element in array)
                            {
                                size += ReferenceSize; // reference in array
                                // A null slot costs only its reference, and an element that has
                                // already been visited is not sized again.
                                if ((element != null) && !ContainsReference(references, element))
                                {
                                    // Recording the element before recursing stops a cycle that
                                    // leads back to it.
                                    references.Add(element);
                                    size += GetSizeOfInternal(element, references);
                                }
                            }
                        }
                        else
                        {
                            // Couting referene of the array only
                            size += ReferenceSize;
                        }
                    }

                    if (fieldType.IsPrimitive)
                    {
                        // Each listed primitive adds its sizeof; Boolean is counted as a single
                        // byte.
                        switch (fieldType.Name.ToUpperInvariant())
                        {
                            case "UINT16":
                                {
                                    size += sizeof(UInt16);
                                    break;
                                }

                            case "UINT32":
                                {
                                    size += sizeof(UInt32);
                                    break;
                                }

                            case "UINT64":
                                {
                                    size += sizeof(UInt64);
                                    break;
                                }

                            case "INT16":
                                {
                                    size += sizeof(Int16);
                                    break;
                                }

                            case "INT32":
                                {
                                    size += sizeof(Int32);
                                    break;
                                }

                            case "INT64":
                                {
                                    size += sizeof(Int64);
                                    break;
                                }

                            case "BOOLEAN":
                                {
                                    size++;
                                    break;
                                }

                            case "CHAR":
                                {
                                    size += sizeof(char);
                                    break;
                                }

                            case "BYTE":
                                {
                                    size += sizeof(byte);
                                    break;
                                }

                            case "SINGLE":
                                {
                                    size += sizeof(Single);
                                    break;
                                }

                            case "DOUBLE":
                                {
                                    size += sizeof(Double);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Not prymitive
                        size += ReferenceSize;
                        // Every non-primitive field, value types included, is read through
                        // GetValue and sized recursively unless it is null or already visited.
                        object o = field.GetValue(value);
                        if (o != null && !ContainsReference(references, o))
                        {
                            references.Add(o);
                            size += GetSizeOfInternal(o, references);
                        }
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// Linear identity scan using ReferenceEquals, so two equal but distinct objects are both
        /// counted, and the cost grows with the number of visited objects.
        /// </summary>
        private static bool ContainsReference(System.Collections.ObjectModel.Collection<object> references, object item)
        {
            foreach (object reference in references)
            {
                if (object.ReferenceEquals(reference, item))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

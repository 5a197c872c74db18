/*
 * Operation attribute that swaps WCF's DataContractSerializer for NetDataContractSerializer on
 * both the client and the dispatch side. When WCF applies the behavior,
 * ReplaceDataContractSerializerOperationBehavior finds the operation's
 * DataContractSerializerOperationBehavior and replaces it with a subclass. That subclass's
 * CreateSerializer always returns a NetDataContractSerializer, which writes CLR type information
 * into messages, so both ends need the same types.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Selvivik.TellMeMore.Cache
{
    /// <summary>
    /// This class is used by the WCF Service, to support data serialization both by date contract and net serializer.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public sealed class NetDataContractFormatAttribute : Attribute, IOperationBehavior
    {
        #region IOperationBehavior Members

        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
        {
            // No implementation necessary
        }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            ReplaceDataContractSerializerOperationBehavior(description);
        }

        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            ReplaceDataContractSerializerOperationBehavior(description);
        }

        public void Validate(OperationDescription description)
        {
            // No validation necessary
        }

        #endregion

        private static void ReplaceDataContractSerializerOperationBehavior(OperationDescription description)
        {
            DataContractSerializerOperationBehavior dcsOperationBehavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            // Operations without a DataContractSerializerOperationBehavior are left unchanged.
            if (dcsOperationBehavior != null)
            {
                // Removing before adding leaves only one serializer behavior on the operation.
                description.Behaviors.Remove(dcsOperationBehavior);
                description.Behaviors.Add(new NetDataContractSerializerOperationBehavior(description));
            }
        }

        internal class NetDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
        {
            public NetDataContractSerializerOperationBehavior(OperationDescription operationDescription) : base(operationDescription) { }

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                // The name, namespace and known types are ignored; the serializer takes type
                // information from the serialized objects themselves.
                return new NetDataContractSerializer();
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer();
            }
        }
    }
}

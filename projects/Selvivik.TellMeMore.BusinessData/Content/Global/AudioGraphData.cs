/*
 * Carries audio graph data as a single string member; no constructor is declared, so GraphData
 * starts null.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;

    using Selvivik.Types;

    [DataContract]
    public class AudioGraphData
    {
        private string _graphData;
        
        [DataMember]
        public string GraphData
        {
            get { return _graphData; }
            set { _graphData = value; }
        }

    }
}

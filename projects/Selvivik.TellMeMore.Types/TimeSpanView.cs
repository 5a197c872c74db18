/*
 * Pairs a TimeSpan with its display text, both serialized as DataContract members. The text is
 * empty until set and is not derived from Value, and ToString and the debugger display show only
 * that text.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
    [DataContract]
    [DebuggerDisplay("{_text}")]
	public class TimeSpanView
	{
		#region Members

		private System.TimeSpan _value;
		private string _text;

		#endregion Members

		#region Properties

		[DataMember]
		public System.TimeSpan Value
		{
			get { return _value; }
			set { _value = value; }
		}
		
		[DataMember]
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		#endregion Properties

        #region Constructors

        public TimeSpanView()
        {
            _text = string.Empty;
        }

        #endregion Constructors

        #region Methods

        public override string ToString()
		{
			return _text;
		}

		#endregion Methods
	}
}

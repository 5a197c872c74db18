/*
 * Holds a percent result as the fraction Value, its display Text and a composite Format string,
 * all filled by MathRules.GetRoundedPercent. Nothing here ties the three together, and ToString
 * and the debugger display both show Text, which is empty until set.
 */
using System.Diagnostics;

namespace Selvivik.TellMeMore.Types
{
    [DebuggerDisplay("{_text}")]
	public class PercentView
	{
		#region Members

		private double _value;
		private string _text;
		private string _format;

		#endregion Members

		#region Properties

		public double Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public string Format
		{
			get { return _format; }
			set { _format = value; }
		}

		#endregion Properties

        #region Constructors

        public PercentView()
        {
            _text = string.Empty;
            _format = string.Empty;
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

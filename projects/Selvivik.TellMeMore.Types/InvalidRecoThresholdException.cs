/*
 * Exception that carries an out-of-range recognition threshold value and keeps it through
 * construction, serialization and its Message text.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public class InvalidRecoThresholdException : SelvivikException
	{
		#region Members

		private int _badRecoThreshold;

		#endregion Members

		#region Constructors

		public InvalidRecoThresholdException(int badRecoThreshold)
		{
			_badRecoThreshold = badRecoThreshold;
		}

		public InvalidRecoThresholdException(int badRecoThreshold, string message) : base(message)
		{
			_badRecoThreshold = badRecoThreshold;
		}

		public InvalidRecoThresholdException(int badRecoThreshold, string message, Exception innerException) :
			base(message, innerException)
		{
			_badRecoThreshold = badRecoThreshold;
		}

		/// <summary>
		/// Reads back the value that GetObjectData stored; the key must match the one written
		/// there, or GetInt32 throws during deserialization.
		/// </summary>
		protected InvalidRecoThresholdException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			_badRecoThreshold = info.GetInt32("BadRecoThreshold");
		}

		#endregion Constructors

		#region Methods

		#region Public methods

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("BadRecoThreshold", BadRecoThreshold);
		}

		#endregion Public methods

		#endregion Methods

		#region Properties

		/// <summary>
		/// Appends the bad value and the Easy-to-VeryHard range to the base message, with enum
		/// names printed as text and numbers through the invariant culture. For example, a value of
		/// 9 adds " [Value is out of range: 9. Expected value is from Easy (3) to VeryHard (6).]".
		/// </summary>
		public override string Message
		{
			get
			{
				return base.Message + " [Value is out of range: " +
				       BadRecoThreshold.ToString(NumberFormatInfo.InvariantInfo) + ". Expected value is from " +
				       RecoThreshold.Easy + " (" + ((int) RecoThreshold.Easy).ToString(NumberFormatInfo.InvariantInfo) +
				       ") to " + RecoThreshold.VeryHard + " (" +
				       ((int) RecoThreshold.VeryHard).ToString(NumberFormatInfo.InvariantInfo) + ").]";
			}
		}

		public int BadRecoThreshold
		{
			get { return _badRecoThreshold; }
			set { _badRecoThreshold = value; }
		}

		#endregion Properties
	}
}

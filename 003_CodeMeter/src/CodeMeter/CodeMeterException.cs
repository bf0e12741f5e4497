/*
 * Exception type that carries an ErrorCodes2 value with an optional message; the code can be set
 * only through the constructors.
 */
using System;

namespace CodeMeter
{
	internal class CodeMeterException : Exception
	{
		private ErrorCodes2 errorCode;

		internal ErrorCodes2 ErrorCode
		{
			get
			{
				return this.errorCode;
			}
			private set
			{
				this.errorCode = value;
			}
		}

		public CodeMeterException()
			: this(ErrorCodes2.NoError)
		{
		}

		/// <summary>
		/// Leaves ErrorCode at the enum's default value.
		/// </summary>
		public CodeMeterException(string message)
			: base(message)
		{
		}

		public CodeMeterException(ErrorCodes2 errorCode)
		{
			this.ErrorCode = errorCode;
		}

		public CodeMeterException(string message, ErrorCodes2 errorCode)
			: base(message)
		{
			this.ErrorCode = errorCode;
		}
	}
}

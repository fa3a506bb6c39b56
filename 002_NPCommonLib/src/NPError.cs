/*
 * Carries an integer error code and its message, set through the two-argument constructor or the
 * properties, and renders both as one line of text.
 */
using System;

namespace NPCommonLib
{
    public class NPError
    {
        private int errorCode;
        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        private String errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        /// <summary>
        /// Leaves the code at 0 and the message null until the properties are set.
        /// </summary>
        public NPError()
        {
        }

        public NPError(int errorCode, String errorMessage)
        {
            this.ErrorCode = errorCode;
            this.ErrorMessage = errorMessage;
        }

        public override String ToString()
        {
            // A null message is formatted as empty text, e.g. "Code:0, Message:".
            return String.Format("Code:{0}, Message:{1}", this.ErrorCode, this.ErrorMessage);
        }
    }
}

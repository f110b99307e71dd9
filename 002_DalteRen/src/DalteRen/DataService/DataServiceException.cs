/*
 * An exception that carries a numeric error code and also appends it to the message, so "Failed"
 * with code 5 reads "Failed (5)".
 */
using System;

namespace DalteRen.DataService
{
    public sealed class DataServiceException : Exception
    {
        public int ErrorCode
        {
            get;
            private set;
        }

        public DataServiceException(int errorCode, string message)
            : base(message + " (" + errorCode + ")")
        {
            ErrorCode = errorCode;
        }
    }
}

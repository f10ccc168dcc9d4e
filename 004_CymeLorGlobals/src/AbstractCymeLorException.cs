/*
 * Base exception that passes the technical message to Exception and adds a user-facing message, a
 * location string and a cause kept in KokHata rather than InnerException; each constructor falls
 * back to message when endUserMessage is null.
 */
using System;

namespace CymeLor.Globals
{
    [Serializable]
    public abstract class AbstractCymeLorException : Exception
    {
        readonly Exception _kokHata;
        readonly string _endUserMessage,_hataYeri=global::Platform.StringTable.GetText0();
        protected AbstractCymeLorException(string message, string endUserMessage = null) : base(message)
        {
            _endUserMessage = endUserMessage ?? message;
          
        }

        /// <summary>
        /// Chaining to this(message) runs first, so these assignments overwrite what it and the
        /// field initializer already set.
        /// </summary>
        protected AbstractCymeLorException(string hataYeri, string message, Exception kokHata, string endUserMessage = null) : this(message)
        {
            _kokHata = kokHata;
            _hataYeri = hataYeri;
            _endUserMessage = endUserMessage ?? message;
          
        }

        protected AbstractCymeLorException(string hataYeri, string message, string endUserMessage) : this(message)
        {
            _hataYeri = hataYeri;
            _endUserMessage = endUserMessage ?? message;
          
        }
        public Exception KokHata => _kokHata;

        public string HataYeri => _hataYeri;

        public string EndUserMessage => _endUserMessage;
    }
}

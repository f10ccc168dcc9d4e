using System;

namespace PelriVio
{
    /// <summary>
    /// Base Excepiton class for CymeLor project 
    /// Excepiton container a brief string which indicate where exception raised
    /// </summary>
    [Serializable]
    public abstract class AbstractCymeLorException : Exception
    {
        public string HataYeri { get; } = "";

        protected AbstractCymeLorException(string message, string endUserMessage = null) : base(message)
        {
            EndUserMessage = endUserMessage ?? message;
        }



        protected AbstractCymeLorException(string hataYeri, string message, Exception kokHata,
            string endUserMessage = null) : this(message)
        {
            KokHata = kokHata;
            HataYeri = hataYeri;
            EndUserMessage = endUserMessage ?? message;
        }

        protected AbstractCymeLorException(string hataYeri, string message, string endUserMessage) : this(message)
        {
            HataYeri = hataYeri;
            EndUserMessage = endUserMessage ?? message;
        }

        /// <summary>
        /// kök hata 
        /// </summary>
        public Exception KokHata { get; }

        /// <summary>
        /// Son kullanıcıya gösterilecek
        /// </summary>
        public string EndUserMessage { get; }
    }
}

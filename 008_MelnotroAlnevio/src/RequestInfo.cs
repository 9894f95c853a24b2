using System;

namespace Melnotro.Alnevio
{
    public class RequestInfo
    {
        public string EndPoint { get; set; }
        public string Request { get; set; }
        public string Response { get; set; }
        public DateTime SrartDateTime { get; set; }
        public TimeSpan OverallElapsed { get; set; }
        /// <summary>
        /// Lets records from concurrent requests be told apart by the thread that made them.
        /// </summary>
        public int ManagedThreadId { get; set; }
    }
}

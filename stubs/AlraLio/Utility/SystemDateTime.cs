// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System;

namespace AlraLio.Utility
{
    /// <summary>
    /// The system clock, as the program hands it to the classes that take an IDateTime.
    /// </summary>
    public class SystemDateTime : IDateTime
    {
        public DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}

// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System;

namespace AlraLio.Utility
{
    /// <summary>
    /// The clock, so that a caller can be handed another one.
    /// </summary>
    public interface IDateTime
    {
        DateTime Now { get; }
    }
}

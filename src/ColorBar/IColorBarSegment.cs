/*
 * A segment's patches as an untyped ArrayList, with a read-only Count.
 */
using System.Collections;

namespace ColorBar
{
    public interface IColorBarSegment
    {
        ArrayList Patches { get; set;}

        int Count { get;}
    }
}

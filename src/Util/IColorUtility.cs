/*
 * Maps a ColorData value to a System.Drawing Color for display.
 */
using System.Drawing;
using ATSIICore;

namespace Util
{
   public interface IColorUtility
   {
      Color GetDisplayColor(ColorData colorData);
   }
}

/*
 * View contract that takes a set-only maximum key string and a colorbar location, and raises
 * gripper and tail click events.
 */
using AlraLio.Utility;
using ATSIICore.Jobs;

namespace ATSIICore.UI.ColorBars
{
   public interface IGripperTailView
   {
      string MaximumKey { set; }

      void SetColorbarLocation(EColorbarLocation colorbarLocation);

      event GenericEventHandler GripperButtonClicked;
      event GenericEventHandler TailButtonClicked;
   }
}

/*
 * Exposes one read-only flag saying whether removing a job is permitted.
 */
namespace ATSIICore.Util
{
   public interface IJobRemoveOptions
   {
      bool OkToRemoveJob{get;}
   }
}

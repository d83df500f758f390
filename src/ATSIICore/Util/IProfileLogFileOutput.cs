/*
 * Accepts one string spec for profile log file output.
 */
using System;

namespace ATSIICore.Util
{
   public interface IProfileLogFileOutput
   {
      void SetProfileLogFileOutputSpec(String strProfileLogFileOutputSpec);
   }
}

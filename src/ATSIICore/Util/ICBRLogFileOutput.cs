/*
 * Lets callers hand over a single string spec for CBR log output.
 */
using System;

namespace ATSIICore.Util
{
   public interface ICBRLogFileOutput
   {
      void SetCBRLogFileOutputSpec(String strCBRLogFileOutputSpec);
   }
}

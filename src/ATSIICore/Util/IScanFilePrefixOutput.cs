/*
 * Same shape as the scan file output contract, but the spec it takes is a prefix spec.
 */
using System;

namespace ATSIICore.Util
{
   public interface IScanFilePrefixOutput
   {
      void SetScanFilePrefixOutputSpec(String strScanFilePrefixOutputSpec);
      bool ShouldCreateScanFile();
   }
}

/*
 * Takes a scan file output spec and reports whether to create scan files.
 */
using System;

namespace ATSIICore.Util
{
   public interface IScanFileOutput
   {
      void SetScanFileOutputSpec(String strScanFileOutputSpec);
      bool ShouldCreateScanFile();
   }
}

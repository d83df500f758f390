using System;

namespace ATSIICore.Util
{
   /// <summary>
   /// Inbox folder, library names and error handling used for Belrero jobs.
   /// </summary>
   public interface IBelreroJobOptions
   {
      String GetBelreroInboxDirectory();
      String GetBelreroSTDLibraryName();
      String GetBelreroUSRLibraryName();
      String GetBelreroOTHERLibraryName();
      bool GetBelreroFailOnError();
      /// <summary>
      /// Whether the user may pick inks that are missing instead of the job failing.
      /// </summary>
      bool AllowUserSelectionOfMissingInks();
   }
}

using System.Collections;
using JobData;
using AlraLio.XdsIII;

namespace ProjectLibrary
{
   /// <summary>
   /// DataSource for getting/saving to JobTemplate XML files
   /// </summary>
   public interface ITemplateProjectDataSource
   {
      /// <summary>
      /// Gets list of all job names
      /// </summary>
      /// <returns>list of job names.</returns>
      /// <qref></qref>
      ArrayList ListProjectNames();
      /// <summary>
      /// Saves a project to the template store whose names ListProjectNames returns.
      /// </summary>
      void StoreProject(Project project);
   }
}

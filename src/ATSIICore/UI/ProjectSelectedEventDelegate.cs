using System;

namespace ATSIICore.UI
{
   // delegate used for events w/ project selected
   public delegate void ProjectSelected(String strProject);
}

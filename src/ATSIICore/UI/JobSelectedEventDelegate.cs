using System;

namespace ATSIICore.UI
{
   // delegate used for events w/ job selected
   public delegate void JobSelected(String strJob);
}

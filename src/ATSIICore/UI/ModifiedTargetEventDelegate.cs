namespace ATSIICore.UI
{
   // delegate used for events w/ modified targets
   public delegate void ModifiedTarget(ATSIICore.Targets.Target target);

   // delegate used for events that modify the current target
   public delegate void ModifyTarget();
}

namespace Handheld
{
   // handheld events w/ measurements
   public delegate bool HandheldDelegate(EventHandheld e);
}

// Stands in for the outside ObjectContainer library's ActualDifferenceStatusContainer: whether the program shows
// measurements as actual values (true) or as differences from target; JobUploaderToDB stores it with a new job.
// Nothing in the program switches it, so it keeps the actual mode it starts in.
namespace ObjectContainer
{
    public static class ActualDifferenceStatusContainer
    {
        private static bool s_bActual = true;

        public static bool IsActual()
        {
            return s_bActual;
        }
    }
}

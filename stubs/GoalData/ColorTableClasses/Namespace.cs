// Stand-in for an outside library: only the namespace GoalData.ColorTableClasses, which
// JobUploaderToDB imports without using a type from it.
namespace GoalData.ColorTableClasses
{
}

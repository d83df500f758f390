// Stand-in for an outside library: the namespace AlraLio.Utility.ModelObject, which JobUploaderToDB imports.
namespace AlraLio.Utility.ModelObject
{
}

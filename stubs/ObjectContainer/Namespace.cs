// Stand-in for an outside library: the namespace ObjectContainer, which JobUploaderToDB imports.
namespace ObjectContainer
{
}

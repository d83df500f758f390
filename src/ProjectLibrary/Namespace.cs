// The namespace of the project stores, which JobToProjectConverter imports; its data sources come
// into the build with the database.
namespace ProjectLibrary
{
}

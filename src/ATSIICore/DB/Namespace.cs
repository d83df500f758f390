// The namespace DBTemplateTargetDataSource imports; nothing in it is used.
namespace ATSIICore.DB
{
}

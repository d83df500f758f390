// Stand-in for an outside library: only the namespace ProofColor, which JobUploaderToDB imports
// without using a type from it.
namespace ProofColor
{
}

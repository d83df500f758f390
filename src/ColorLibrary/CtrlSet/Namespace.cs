// The namespace that ColorLibrary/UI/InkColorChangerConstructor.cs imports; nothing in it is used.
namespace ColorLibrary.CtrlSet
{
}

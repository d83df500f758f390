// Stand-in for the maker's colour library AlraLio.ColorContainer, which can't be had; written from
// this project's calls: TargetColor implements it and nothing calls a member through it.
namespace AlraLio.ColorContainer
{
    /// <summary>
    /// Marks a type that holds a colour.
    /// </summary>
    public interface IColorContainer
    {
    }
}

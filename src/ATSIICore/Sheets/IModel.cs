namespace ATSIICore.Sheets
{
    /// <summary>
    /// The elements an IteratorLoaderController walks: numbered from 0, with an imported element
    /// at index -1 when HasImported is true.
    /// </summary>
    public interface IModel
    {
        int GetNumOfElement();
        object GetElement(int iIndexElement);
        bool Load(int iIndexElement);
        void LoadEmptyElement();
        void DeleteElement(int iIndexElement);
        bool HasImported();
        bool IsEmpty();
        bool IsAnySideEmpty();
    }
}

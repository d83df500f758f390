using System.Collections;
using PressInterface;

namespace PressLibrary.Data
{
    /// <summary>
    /// A store of presses, by name.
    /// </summary>
    public abstract class PressDataSource
    {
        public abstract ArrayList ListPressNames();
        /// <summary>
        /// Presses are found by name, so a rename changes the key that LoadPress and RemovePress
        /// take.
        /// </summary>
        public abstract int RenamePress(string strCurrentName, string strNewName);
        public abstract bool CanRemovePress(string strName);
        public abstract Press LoadPress(string strName);
        public abstract void RemovePress(string strName);
        public abstract int StorePress(Press press);
    }
}

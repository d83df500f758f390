// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// A button that shows a value to edit, touched to edit it.
    /// </summary>
    public class BtnEditBox : ScalableButton
    {
        private char m_passwordChar;

        public char PasswordChar
        {
            get { return m_passwordChar; }
            set { m_passwordChar = value; Invalidate(); }
        }
    }
}

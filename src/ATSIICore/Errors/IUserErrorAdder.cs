namespace ATSIICore.Errors
{
    /// <summary>
    /// Takes errors to report to the user.
    /// </summary>
    public interface IUserErrorAdder
    {
        void AddUserError(UserError error);
        void AddUserError(string message, string details);
    }
}

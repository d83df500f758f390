using System.Collections.Generic;
using AlraLio.Utility.Logging;

namespace ATSIICore.Errors
{
    /// <summary>
    /// The instrument errors reported to the user. Each one is logged and kept; while broadcasting
    /// is on, each also goes to the ErrorAdded listeners.
    /// </summary>
    public class UserErrors : IErrorBroadcaster, IUserErrorAdder
    {
        private readonly List<UserError> m_errors = new List<UserError>();
        private bool m_bBroadcast = true;

        public delegate void UserErrorHandler(UserError error);

        public event UserErrorHandler ErrorAdded;

        public void BroadcastErrors(bool bBroadcast)
        {
            m_bBroadcast = bBroadcast;
        }

        public void ClearErrors()
        {
            lock (m_errors)
            {
                m_errors.Clear();
            }
        }

        public void AddUserError(string message, string details)
        {
            AddUserError(new UserError(message, details));
        }

        public void AddUserError(UserError error)
        {
            ATSIIScanLogger.LogWarning(error.Message + " " + error.Details);
            lock (m_errors)
            {
                m_errors.Add(error);
            }
            UserErrorHandler handler = ErrorAdded;
            if (m_bBroadcast && handler != null)
            {
                handler(error);
            }
        }

        public UserError[] GetErrors()
        {
            lock (m_errors)
            {
                return m_errors.ToArray();
            }
        }
    }
}

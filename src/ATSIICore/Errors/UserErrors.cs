using System.Collections.Generic;
using AlraLio.Utility.Logging;
using GenericGUI;

namespace ATSIICore.Errors
{
    /// <summary>
    /// The instrument errors for the user. Each one is logged and kept until ClearErrors; while
    /// broadcasting is on, its message is also shown to the user.
    /// </summary>
    public class UserErrors : IErrorBroadcaster, IUserErrorAdder
    {
        private readonly Shower m_shower;
        private readonly List<UserError> m_errors = new List<UserError>();
        private volatile bool m_bBroadcast = true;

        public UserErrors(Shower shower)
        {
            m_shower = shower;
        }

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
            if (m_bBroadcast)
            {
                m_shower.PopupErrorMessageBox(error.Message, ResourceBundleATSIICore.GetResourceBundle().GetString("Instrument Connection"));
            }
        }
    }
}

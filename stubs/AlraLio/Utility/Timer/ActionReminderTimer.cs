// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System;

namespace AlraLio.Utility.Timer
{
    /// <summary>
    /// Says when an action done every so many minutes is due again. Snoozing puts the reminder
    /// off for the snooze time from the moment it was asked for.
    /// </summary>
    public class ActionReminderTimer
    {
        private readonly int m_iIntervalMinutes;
        private readonly int m_iSnoozeMinutes;
        private DateTime? m_snoozeStart;

        public ActionReminderTimer(int intervalMinutes, int snoozeMinutes)
        {
            m_iIntervalMinutes = intervalMinutes;
            m_iSnoozeMinutes = snoozeMinutes;
        }

        public bool IsItTimeForAction(DateTime now, DateTime lastActionTime)
        {
            if (m_snoozeStart.HasValue && now < m_snoozeStart.Value.AddMinutes(m_iSnoozeMinutes))
            {
                return false;
            }
            return now >= lastActionTime.AddMinutes(m_iIntervalMinutes);
        }

        public void SetSnooze(DateTime now)
        {
            m_snoozeStart = now;
        }

        public void TurnOffSnooze()
        {
            m_snoozeStart = null;
        }
    }
}

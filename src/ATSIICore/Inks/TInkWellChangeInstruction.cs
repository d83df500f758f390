namespace ATSIICore.Inks
{
    /// <summary>
    /// One change to the ink wells of a job.
    /// </summary>
    public struct TInkWellChangeInstruction
    {
        private EInkWellAction m_eInkWellAction;

        public TInkWellChangeInstruction(EInkWellAction eInkWellAction)
        {
            m_eInkWellAction = eInkWellAction;
        }

        public EInkWellAction InkWellAction
        {
            get { return m_eInkWellAction; }
        }
    }
}

using AlririoLib.ENUM;

namespace NorlaRia
{
    /// <summary>
    /// Wraps the current STATE and groups it into flows, so callers test a flow rather than listing
    /// every state.
    /// </summary>
    class StateMachine
    {
        private STATE m_curState;

        public STATE curState
        {
            get { return m_curState; }
            set { m_curState = value; }
        }
        public StateMachine(STATE state)
        {
            m_curState = state;
        }

        public bool bIsBackupFlow()
        {
            // BACKUPTORAW and SAVEHDAUDIO count as backup flow as well.
            if (m_curState == STATE.BACKUP || m_curState == STATE.BACKUPTORAW || m_curState == STATE.SAVEHDAUDIO)
                return true;
            return false;
        }

        public bool bIsRestoreFlow()
        {
            // RESTORETOFD counts as restore flow. A state outside every group makes all four
            // checks return false.
            if (m_curState==STATE.RESTORE || m_curState ==STATE.RESTORETOFD)
                return true;
            return false;
        }

        public bool bIsSettingsFlow()
        {
            if (m_curState == STATE.SETTINGS)
                return true;
            return false;
        }

        public bool bIsTestingFlow()
        {
            if (m_curState == STATE.SYSTEM_TESTING)
                return true;
            return false;
        }
    }
}

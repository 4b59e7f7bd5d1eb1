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
            // BACKUP_SELECT_ODD and BURN_DISC_PROCESSING count as backup flow as well.
            if (m_curState == STATE.STATE_BACKUP_DVD || m_curState == STATE.BACKUP_SELECT_ODD || m_curState == STATE.BURN_DISC_PROCESSING)
                return true;
            return false;
        }

        public bool bIsRestoreFlow()
        {
            // STATE_RESTORE_EXTRACT counts as restore flow. A state outside every group makes all four
            // checks return false.
            if (m_curState==STATE.STATE_RESTORE_DVD || m_curState ==STATE.STATE_RESTORE_EXTRACT)
                return true;
            return false;
        }

        public bool bIsSettingsFlow()
        {
            if (m_curState == STATE.STATE_SETTINGS)
                return true;
            return false;
        }

        public bool bIsTestingFlow()
        {
            if (m_curState == STATE.STATE_WINRE_FUNC)
                return true;
            return false;
        }
    }
}

namespace eRecoveryKernel
{
    /// <summary>
    /// Result of a disc check, as the form reads it. The values are the ones in eRyConstants and
    /// equal BURN_RETURN_ENUM value for value, since BurnClass.GetDiscInfo returns that enum.
    /// </summary>
    public enum DISC_ERROR
    {
        NO_ERROR = eRyConstants.NO_ERROR,
        DISC_ERROR_NOT_BLANK = eRyConstants.DISC_ERROR_NOT_BLANK,
        DISC_ERROR_UNBURNABLE = eRyConstants.DISC_ERROR_UNBURNABLE,
        DISC_ERROR_GET_DISC_MEDIA = eRyConstants.DISC_ERROR_GET_DISC_MEDIA,
        DISC_ERROR_UNSUPPORT = eRyConstants.DISC_ERROR_UNSUPPORT,
        DISC_ERROR_ODD_NOT_READY = eRyConstants.DISC_ERROR_ODD_NOT_READY
    }
}

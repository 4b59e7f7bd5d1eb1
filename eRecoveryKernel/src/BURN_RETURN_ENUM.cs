namespace eRecoveryKernel
{
    /// <summary>
    /// Result of BurnClass.GetDiscInfo. The same codes as DISC_ERROR under BurnClass's names,
    /// because the form casts the returned int to DISC_ERROR.
    /// </summary>
    public enum BURN_RETURN_ENUM
    {
        SUCCESS = eRyConstants.NO_ERROR,
        DISC_ERROR_NOT_BLANK = eRyConstants.DISC_ERROR_NOT_BLANK,
        DISC_ERROR_UNBURNABLE = eRyConstants.DISC_ERROR_UNBURNABLE,
        DISC_ERROR_GET_DISC_MEDIA = eRyConstants.DISC_ERROR_GET_DISC_MEDIA,
        DISC_ERROR_NOT_SUPPORT = eRyConstants.DISC_ERROR_UNSUPPORT,
        IMAPI_ODD_NOT_READY = eRyConstants.DISC_ERROR_ODD_NOT_READY
    }
}

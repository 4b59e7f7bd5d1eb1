namespace MSBurningEngine
{
    /// <summary>
    /// Results of the BM_ calls and lParam of WP_DISC_BURN_ERROR; 0 is success. Verify errors use
    /// the verifier's own codes instead.
    /// </summary>
    public enum BM_ERROR_CODE_ENUM
    {
        S_BM_OK = 0,
        E_BM_INIT_FAIL = 0xC1,
        E_BM_NOT_SUPPORT_ENVIRONMENT = 0xC2,
        E_BM_INVALID_ODD_ID = 0xC3,
        E_BM_GET_ODD_INFO = 0xC4,
        E_BM_GET_DISC_INFO = 0xC5,
        E_BM_DISC_NOT_BLANK = 0xC6,
        E_BM_MEDIA_NOT_SUPPORTED = 0xC7,
        E_BM_CREATE_IMAGE = 0xC9,
        E_BM_BOOT_IMAGE = 0xCA,
        E_BM_WRITE = 0xCB,
        E_BM_EJECT = 0xCC,
        E_IMAPI_ODD_NOT_READY = 0xCD,
        E_BM_BURN_EXCEPTION = 0xCE
    }
}

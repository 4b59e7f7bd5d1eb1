/*
 * Builds the brand settings of the UI. GetBrandFnObj turns a brand number, or for 0 the registry's
 * Brand value read by ReadBrand, into a new CBrandBase whose private constructor fills the title,
 * brand name and three colours. Each call builds a separate object, so windows share one only when
 * the caller keeps it. The DPI properties hold values the windows set, and the rate properties
 * divide them by 96. ReplaceAcereRecoveryWording swaps the default product title for the brand's,
 * and each image getter returns a new blank bitmap of a fixed size.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using AlririoLib.ENUM;

namespace AlririoLib.Brand_Class
{
    /// <summary>
    /// The brand of the machine: its product title and name, colours, DPI values and images. One
    /// instance is shared by every window; each window writes the OS DPI it measures.
    /// </summary>
    public class CBrandBase
    {
        private const string REG_PATH_FRAMEWORK = "SOFTWARE\\OEM\\Recovery Management\\Framework";
        // The product title the UI texts are written with; ReplaceAcereRecoveryWording puts the
        // brand's own title in its place.
        private const string DEFAULT_PRODUCT_TITLE = "Alririo eRecovery Management";

        private PLATFORM_BRAND m_BrandValue;
        /// <summary>
        /// Both DPI fields start at 96, so until a window writes a value each rate property returns
        /// 1.
        /// </summary>
        private int m_nOS_DPIValue = 96;
        private int m_nDPIValue = 96;

        /// <summary>
        /// These public fields are filled by the constructor in every case of its switch, so none
        /// is left at its default for any brand number.
        /// </summary>
        public string m_szTitle;
        public string m_szBrandName;
        public Color m_colorBrand;
        public Color m_colorButton_H;
        public Color m_colorButton_P;

        private CBrandBase(PLATFORM_BRAND brand)
        {
            m_BrandValue = brand;
            switch (brand)
            {
                case PLATFORM_BRAND.quadeLio:
                    m_szTitle = "pelraVo Recovery Management";
                    m_szBrandName = "pelraVo";
                    m_colorBrand = Color.FromArgb(0, 102, 153);
                    m_colorButton_H = Color.FromArgb(224, 238, 246);
                    m_colorButton_P = Color.FromArgb(194, 222, 237);
                    break;
                case PLATFORM_BRAND.Gateway:
                    m_szTitle = "Gateway Recovery Management";
                    m_szBrandName = "Gateway";
                    m_colorBrand = Color.FromArgb(0, 0, 0);
                    m_colorButton_H = Color.FromArgb(235, 235, 235);
                    m_colorButton_P = Color.FromArgb(215, 215, 215);
                    break;
                case PLATFORM_BRAND.CalmelixBell:
                    m_szTitle = "Calmelix Bell Recovery Management";
                    m_szBrandName = "Calmelix Bell";
                    m_colorBrand = Color.FromArgb(102, 51, 153);
                    m_colorButton_H = Color.FromArgb(238, 230, 246);
                    m_colorButton_P = Color.FromArgb(222, 208, 237);
                    break;
                // Any number other than the three named brands ends here, including values outside
                // the enum that GetBrandFnObj casts without a check. m_BrandValue is rewritten to
                // Alririo so GetBrandValue always reports a defined brand.
                default:
                    m_BrandValue = PLATFORM_BRAND.Alririo;
                    // With this title, ReplaceAcereRecoveryWording replaces the default title with
                    // itself, so texts stay unchanged for this brand.
                    m_szTitle = DEFAULT_PRODUCT_TITLE;
                    m_szBrandName = "TelmeTix";
                    m_colorBrand = Color.FromArgb(0, 128, 64);
                    m_colorButton_H = Color.FromArgb(226, 242, 232);
                    m_colorButton_P = Color.FromArgb(196, 228, 208);
                    break;
            }
        }

        /// <summary>
        /// The brand object of the given brand; 0 means the brand the machine names in the
        /// registry (ReadBrand).
        /// </summary>
        public static CBrandBase GetBrandFnObj(int nBrand)
        {
            // A nonzero number is cast without a range check, and the constructor's default case
            // absorbs unknown values. For example, 0 with no Brand value in the registry gives
            // Alririo.
            PLATFORM_BRAND brand = (nBrand == 0) ? ReadBrand() : (PLATFORM_BRAND)nBrand;
            return new CBrandBase(brand);
        }

        /// <summary>
        /// Maps the Framework\Brand registry value, compared case-insensitively, to the brand:
        /// ALRIRIO, QUADELIOS or the engine's name PELRAVO, GATEWAY or CALMELIXBELL. A missing key, a
        /// missing, empty or unknown value gives Alririo.
        /// </summary>
        public static PLATFORM_BRAND ReadBrand()
        {
            // Because this starts as an empty string, a missing key, a missing value or a
            // swallowed registry error all fall through every comparison to Alririo.
            string szRegBrand = "";
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(REG_PATH_FRAMEWORK, false);
                if (key != null)
                {
                    object obj = key.GetValue("Brand");
                    key.Close();
                    // GetValue returns null for a missing value, and a non-string value is
                    // compared by its ToString text.
                    if (obj != null)
                        szRegBrand = obj.ToString();
                }
            }
            catch
            {
            }

            // Both the literal and the engine's constant select quadeLio. The comparisons are
            // ordinal and ignore case, so "quadelios" matches too.
            if (String.Compare(szRegBrand, "QUADELIOS", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(szRegBrand, eRecoveryKernel.eRyConstants.BRAND_NAME_PELRAVO, StringComparison.OrdinalIgnoreCase) == 0)
                return PLATFORM_BRAND.quadeLio;
            if (String.Compare(szRegBrand, "GATEWAY", StringComparison.OrdinalIgnoreCase) == 0)
                return PLATFORM_BRAND.Gateway;
            if (String.Compare(szRegBrand, "CALMELIXBELL", StringComparison.OrdinalIgnoreCase) == 0)
                return PLATFORM_BRAND.CalmelixBell;
            return PLATFORM_BRAND.Alririo;
        }

        public PLATFORM_BRAND GetBrandValue
        {
            get { return m_BrandValue; }
        }

        /// <summary>
        /// DPI of the screen, as the windows measure it.
        /// </summary>
        public int OS_DPIValue
        {
            get { return m_nOS_DPIValue; }
            set { m_nOS_DPIValue = value; }
        }

        /// <summary>
        /// OS_DPIValue / 96, e.g. 120 / 96 = 1.25.
        /// </summary>
        public float fOS_DPIRateValue
        {
            // Dividing by 96f keeps the fraction: integer division would turn 120 / 96 into 1
            // instead of 1.25, and 144 gives 1.5.
            get { return m_nOS_DPIValue / 96f; }
        }

        /// <summary>
        /// DPI the layout is scaled to; 96 when the window falls back to font scaling.
        /// </summary>
        public int DPIValue
        {
            get { return m_nDPIValue; }
            set { m_nDPIValue = value; }
        }

        /// <summary>
        /// DPIValue / 96.
        /// </summary>
        public float DPIRateValue
        {
            // This is computed from DPIValue at each read, so it changes as soon as a window sets
            // DPIValue; a value of 120 gives 1.25.
            get { return m_nDPIValue / 96f; }
        }

        /// <summary>
        /// Puts the brand's product title in place of the product title the texts are written
        /// with.
        /// </summary>
        public string ReplaceAcereRecoveryWording(string szText)
        {
            // A null text is passed back as null instead of throwing on Replace.
            if (szText == null)
                return null;
            // Replace is ordinal and case-sensitive and changes every occurrence. With the Gateway
            // brand, "Open Alririo eRecovery Management" becomes "Open Gateway Recovery
            // Management", and text without the exact title comes back unchanged.
            return szText.Replace(DEFAULT_PRODUCT_TITLE, m_szTitle);
        }

        #region Images (no brand art is installed: each is a blank, transparent placeholder)

        /// <summary>
        /// Each getter allocates a new Bitmap on every call, which the caller owns and should
        /// dispose; the getters differ only in size.
        /// </summary>
        public Image GetBackgroundImg()
        {
            return BlankImage(776, 492);
        }

        public Image GetBackupLabel_Img()
        {
            return BlankImage(24, 24);
        }

        public Image GetRestoreLabel_Img()
        {
            return BlankImage(24, 24);
        }

        public Image GetSettingsLabel_Img()
        {
            return BlankImage(24, 24);
        }

        public Image GetHelpLabel_Img()
        {
            return BlankImage(24, 24);
        }

        public Image GetTipBackup_Img()
        {
            return BlankImage(16, 16);
        }

        public Image GetTipProtected_Img()
        {
            return BlankImage(16, 16);
        }

        public Image GetBackupFD_N_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetBackupFD_H_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetBackupFD_P_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetBackupApp_N_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetBackupApp_H_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetBackupApp_P_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetRestoreFull_N_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetRestoreFull_H_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetRestoreFull_P_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetRestoreFull_D_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetRestorePartially_N_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetRestorePartially_H_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetRestorePartially_P_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetRestorePartially_D_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetReinstallDrv_N_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetReinstallDrv_H_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetReinstallDrv_P_Img()
        {
            return BlankImage(64, 64);
        }

        public Image GetInfoIconEx_Img()
        {
            return BlankImage(48, 48);
        }

        public Image GetInfoIconOK_Img()
        {
            return BlankImage(48, 48);
        }

        public Image GetInfoIconH_Img()
        {
            return BlankImage(48, 48);
        }

        private static Image BlankImage(int nWidth, int nHeight)
        {
            // The Bitmap is not disposed here because it is returned; only the Graphics used to
            // clear it is disposed.
            Bitmap bmp = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Clearing to Transparent sets the alpha of every pixel to 0, so the placeholder
                // shows whatever lies behind it.
                g.Clear(Color.Transparent);
            }
            return bmp;
        }

        #endregion
    }
}

/*
 * Asks for the password before a restore may go on. The constructor reads the screen DPI, checks
 * whether the 776x492 layout fits the primary monitor at that DPI, and picks the auto-scale mode
 * from the result before it builds the controls and applies brand color, localized text and scaled
 * fonts. OK checks the typed password through PasswordManager. A wrong password shows an error
 * box, clears the box and reveals any stored hint. A right one posts a message to the main window,
 * and Cancel posts the same message with a back id, so the main window's handler decides what
 * happens next.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using AlririoLib;
using AlririoLib.Struct;
using AlririoLib.ENUM;
using AlririoLib.TextResource;
using PasswordCenter;

namespace NorlaRia
{
    public partial class UserControl_ConfirmRestore : UserControl
    {
        /// <summary>
        /// These message numbers and ids are the only link back to the main window, so its message
        /// handler must use the same values.
        /// </summary>
        private const int WM_USER_UPDATE_CONTENT = 1529;
        private const int UpdateClickedBtnId_NonCloseWinBtn = 70000;
        private const int UpdateClickedBtnId_ContinueToRestore = 70003;
        private const int ClickedBtnId_Back = 6;

        private IntPtr m_MainUIHandle = IntPtr.Zero;
        private AlririoLib.Brand_Class.CBrandBase m_BrandFn = null;
        /// <summary>
        /// Starts true and is set only by the OK handler, which is also the only place it is read.
        /// </summary>
        bool bPasswordIsCorrect = true;

        public UserControl_ConfirmRestore(IntPtr uiHandle, bool bTestUIMode, AlririoLib.Brand_Class.CBrandBase brandFn)
        {
            // The DPI is measured before InitializeComponent and stored on the shared brandFn
            // object, which the caller passed in.
            Graphics g = this.CreateGraphics();
            brandFn.OS_DPIValue = (int)g.DpiX;
            bool bIsSupport = CheckResolutionSupported(brandFn.OS_DPIValue);

            // Set both before and after InitializeComponent because InitializeComponent assigns
            // AutoScaleMode.Dpi itself; the second assignment puts Font back when the layout does
            // not fit.
            this.AutoScaleMode = bIsSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            InitializeComponent();

            this.AutoScaleMode = bIsSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            g.Dispose();

            m_MainUIHandle = uiHandle;
            m_BrandFn = brandFn;
            // Must come after m_BrandFn is assigned, since the styling reads its brand color and
            // DPI rate.
            SetUIInitStyle(bTestUIMode);
        }

        private void SetUIInitStyle(bool bTestUIMode)
        {
            label_Title.ForeColor = m_BrandFn.m_colorBrand;

            label_HintTitle.Text = MyTextResource.PasswordHint + ": ";

            label_Password.Text = MyTextResource.Password;
            Btn_OK.Text = MyTextResource.OK;
            Btn_Cancel.Text = MyTextResource.Cancel;

            // In test mode the hint title shows a long fixed text whether or not a hint is stored.
            if (bTestUIMode == true)
            {
                label_HintTitle.Visible = true;
                label_Hint.Text = "@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789 @123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789@123456789";
                label_HintTitle.Text += label_Hint.Text;
            }

            // Every control's font is rescaled by the same brand DPI rate.
            label_Title.Font = CommonFuncs.ChangeFontSize(label_Title.Font, m_BrandFn.fOS_DPIRateValue);
            pictureBox_TitleLine.Font = CommonFuncs.ChangeFontSize(pictureBox_TitleLine.Font, m_BrandFn.fOS_DPIRateValue);
            label_Password.Font = CommonFuncs.ChangeFontSize(label_Password.Font, m_BrandFn.fOS_DPIRateValue);
            Btn_OK.Font = CommonFuncs.ChangeFontSize(Btn_OK.Font, m_BrandFn.fOS_DPIRateValue);
            Btn_Cancel.Font = CommonFuncs.ChangeFontSize(Btn_Cancel.Font, m_BrandFn.fOS_DPIRateValue);
            textBox_Password.Font = CommonFuncs.ChangeFontSize(textBox_Password.Font, m_BrandFn.fOS_DPIRateValue);
            label_HintTitle.Font = CommonFuncs.ChangeFontSize(label_HintTitle.Font, m_BrandFn.fOS_DPIRateValue);
            label_Hint.Font = CommonFuncs.ChangeFontSize(label_Hint.Font, m_BrandFn.fOS_DPIRateValue);

            textBox_Password.Focus();
        }

        public bool CheckResolutionSupported(int currentOSDPI)
        {
            RECT rect = new RECT();
            int taskbarHandle = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(taskbarHandle, out rect);
            // Taskbar height, subtracted from the usable screen height below; a taskbar docked at
            // the left or right edge is taller than wide and takes no height.
            int taskbarHeight = rect.right - rect.left > rect.bottom - rect.top ? rect.bottom - rect.top : 0;

            int nMonitorWidth, nMonitorHeight, nUIWidth, nUIHeight;
            nMonitorWidth = SystemInformation.PrimaryMonitorSize.Width;
            nMonitorHeight = SystemInformation.PrimaryMonitorSize.Height - taskbarHeight;
            // Integer division truncates. At 144 DPI the layout needs 1164x738; on a 1366x768
            // screen with a 40-pixel bottom taskbar only 728 rows are usable, so the method
            // returns false and Font scaling is used.
            nUIWidth = (776 * currentOSDPI) / 96;
            nUIHeight = (492 * currentOSDPI) / 96;

            if (nUIWidth > nMonitorWidth || nUIHeight > nMonitorHeight)
                return false;

            return true;
        }

        private void SetHintVisible()
        {
            // Called only after a wrong password. The hint text goes into label_HintTitle, while
            // label_Hint is only ever hidden here; an empty hint hides both labels.
            String strHint = PasswordManager.ReadPasswordHint(PasswordManager.Target.Password);
            if (strHint != "")
            {
                label_HintTitle.Visible = true;
                label_HintTitle.Text = MyTextResource.PasswordHint + ": " + strHint;
            }
            else
            {
                label_HintTitle.Visible = false;
                label_Hint.Visible = false;
            }
        }


        /// <summary>
        /// Wired to Btn_OK's Click in the designer, despite its name.
        /// </summary>
        private void Btn_Start_Click(object sender, EventArgs e)
        {
            string sPassword = textBox_Password.Text;
            bPasswordIsCorrect = PasswordManager.IsPasswordCorrect(sPassword);

            if (bPasswordIsCorrect == false)
            {
                string msgTitle = MyTextResource.WrongPassword;
                string msgContent = MyTextResource.PasswordIsIncorrect;
                eRYMessageBox retMsgBox = new eRYMessageBox(m_BrandFn);
                retMsgBox.ShowMessage(msgContent, msgTitle, MESSAGEBOX_ICON.Error, MESSAGEBOX_BUTTON.OK);
                // Clearing and refocusing lets the user retype at once after the error box closes.
                textBox_Password.Clear();
                textBox_Password.Focus();
                SetHintVisible();
                return;
            }

            // PASSWORD IS CORRECT
            // Allow to continue
            eRyImport.PostMessage(m_MainUIHandle.ToInt32(), WM_USER_UPDATE_CONTENT, UpdateClickedBtnId_ContinueToRestore, 0);

        }

        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            // The back id goes in the last parameter, where the continue path sends 0.
            eRyImport.PostMessage(m_MainUIHandle.ToInt32(), WM_USER_UPDATE_CONTENT, UpdateClickedBtnId_NonCloseWinBtn, ClickedBtnId_Back);
        }

        private void UserControl_ConfirmRestore_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on every visibility change, whether the control is shown or hidden, so the
            // password box gets focus each time the control is shown again.
            textBox_Password.Focus();
        }
    }
}

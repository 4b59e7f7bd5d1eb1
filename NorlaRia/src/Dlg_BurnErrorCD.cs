/*
 * Shows a modal error dialog after a burn or verify step fails and returns the user's choice to
 * the caller. The caller passes message lines for the detail box, a flag choosing burn or verify
 * wording, and a brand object that supplies the icon, the font scale rate and the confirmation
 * message box; SetErrorCodeValue can then put a hex code on the form. Before the designer layout
 * is built, CheckResolutionSupported tests whether the window, scaled to the screen DPI, fits the
 * primary monitor above the taskbar, and the result picks DPI or font auto-scaling. Yes closes the
 * dialog at once, No closes only after a confirmation, and the detail link doubles or halves the
 * window height to show or hide the message lines.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using PasswordCenter;
using AlririoLib.ENUM;

namespace NorlaRia
{
    /// <summary>
    /// The form holds its controls and the brand object reference, and keeps one piece of runtime
    /// state, bShowDescription, which tracks whether the window is at its expanded height.
    /// </summary>
    public class Dlg_BurnErrorCD : Form
    {

        private IContainer components;

        /// <summary>
        /// This constructor sets no brand object, so SetUIStyle is not run and the icon and detail
        /// lines keep their designer values.
        /// </summary>
        public Dlg_BurnErrorCD()
        {
            // Only the horizontal DPI is read, and that one value scales both the required width
            // and the required height in the screen check. The Graphics object is kept until after
            // InitializeComponent and disposed at the end of the constructor.
            Graphics graphics = this.CreateGraphics();
            // The check runs before any layout exists, so it measures the fixed base size of 776
            // by 492 pixels rather than the form's current size.
            bool DPISupported = CheckResolutionSupported((int)graphics.DpiX);
            // The mode is also set before InitializeComponent so it is already in place while the
            // designer layout is built.
            this.AutoScaleMode = DPISupported ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            InitializeComponent();
            // InitializeComponent always sets AutoScaleMode to Dpi, so the chosen mode is applied
            // again here. Without this line the Font fallback for screens too small for the scaled
            // window would be overwritten.
            this.AutoScaleMode = DPISupported ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            graphics.Dispose();
        }

        /// <param name="bBurnFailed">true:Burn failed / false:Verify failed</param>
        public Dlg_BurnErrorCD(string[] szErrorMsg, bool bBurnFailed, AlririoLib.Brand_Class.CBrandBase brandFn)
        {
            // The brand object is dereferenced on the next statement, so passing null throws
            // before the form is built.
            Graphics currentGraphics = this.CreateGraphics();
            // The DPI is stored on the shared brand object first, because the screen check below
            // reads it back from there.
            brandFn.OS_DPIValue = (int)currentGraphics.DpiX;
            bool DPISupported = CheckResolutionSupported(brandFn.OS_DPIValue);
            this.AutoScaleMode = DPISupported ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            InitializeComponent();
            // InitializeComponent always sets AutoScaleMode to Dpi, so the mode chosen from the
            // screen check is applied again here.
            this.AutoScaleMode = DPISupported ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            currentGraphics.Dispose();

            // Each array element becomes one line of the detail box, in array order. After
            // construction the box's Enabled state is changed only by the detail link handler.
            this.textBox_Detail.Lines = szErrorMsg;
            // Stored before any use of the brand below, because the icon, SetUIStyle and the No
            // button's confirmation box all read this field.
            m_brandFn = brandFn;
            // Replaces whatever image the resources gave pictureBox1 with the brand's info icon.
            this.pictureBox1.Image = m_brandFn.GetInfoIconEx_Img();

            // Both branches read the chosen label's text before label_Desp1 changes, and neither
            // branch writes to the burn or verify label, so those two keep their resource text.
            if (bBurnFailed)
            {
                // The label text minus its last two characters becomes the title, and the full
                // text is prefixed to the description. For example, a 12-character label gives a
                // 10-character title. Label texts shorter than two characters make Substring
                // throw.
                this.Text = label_BurnFailed.Text.Substring(0, (label_BurnFailed.Text.Length - 2));
                // Here the prefix keeps every character of the label, while the title above
                // dropped the last two; with a 12-character label the description gains all 12
                // characters in front of its resource text.
                this.label_Desp1.Text = label_BurnFailed.Text + label_Desp1.Text;
            }
            else
            {
                // Mirror of the burn branch using the verify label. The two statements are in the
                // opposite order, which does not change the result because the title reads only
                // label_VarifyFailed.
                label_Desp1.Text = label_VarifyFailed.Text + label_Desp1.Text;
                this.Text = label_VarifyFailed.Text.Substring(0, (label_VarifyFailed.Text.Length - 2));
            }
            // This must run after m_brandFn is assigned, because every font is scaled by the brand
            // object's DPI rate.
            SetUIStyle();

        }
        /// <summary>
        /// to restyle the UI for different resolution.
        /// </summary>
        private void SetUIStyle()
        {
            // Each font is replaced by what ChangeFontSize returns for the control's current font
            // and the brand's rate, so a second call would scale the already scaled size again.
            // The nine controls listed are every control on the form except pictureBox1; the
            // form's own font is not scaled.
            label_ShowError.Font = AlririoLib.CommonFuncs.ChangeFontSize(label_ShowError.Font, m_brandFn.fOS_DPIRateValue);
            button_Yes.Font = AlririoLib.CommonFuncs.ChangeFontSize(button_Yes.Font, m_brandFn.fOS_DPIRateValue);
            button_No.Font = AlririoLib.CommonFuncs.ChangeFontSize(button_No.Font, m_brandFn.fOS_DPIRateValue);
            label_Desp1.Font = AlririoLib.CommonFuncs.ChangeFontSize(label_Desp1.Font, m_brandFn.fOS_DPIRateValue);
            label_ErrorCode.Font = AlririoLib.CommonFuncs.ChangeFontSize(label_ErrorCode.Font, m_brandFn.fOS_DPIRateValue);
            textBox_Detail.Font = AlririoLib.CommonFuncs.ChangeFontSize(textBox_Detail.Font, m_brandFn.fOS_DPIRateValue);
            linkLabel_Detail.Font = AlririoLib.CommonFuncs.ChangeFontSize(linkLabel_Detail.Font, m_brandFn.fOS_DPIRateValue);
            // The two source labels are scaled as well, even though their text has already been
            // copied into the title and description.
            label_VarifyFailed.Font = AlririoLib.CommonFuncs.ChangeFontSize(label_VarifyFailed.Font, m_brandFn.fOS_DPIRateValue);
            label_BurnFailed.Font = AlririoLib.CommonFuncs.ChangeFontSize(label_BurnFailed.Font, m_brandFn.fOS_DPIRateValue);
        }

        /// <summary>
        /// to judge the resolution match the UI normal display.
        /// </summary>
        public bool CheckResolutionSupported(int currentOSDPI)
        {
            #region to judge the resolution match the UI normal display.

            // Filled by GetWindowRect with the taskbar's screen rectangle. If it stays all zero,
            // width 0 is not greater than height 0, so taskbarHeight stays 0 and the full monitor
            // height is allowed.
            AlririoLib.Struct.RECT rectAppBounds = new AlririoLib.Struct.RECT();
            int taskbarHeight = 0;
            //to get the taskbar height.
            int taskBarHwnd = AlririoLib.eRyImport.FindWindow("Shell_TrayWnd", "");
            AlririoLib.eRyImport.GetWindowRect(taskBarHwnd, out  rectAppBounds);
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            taskbarHeight = rectAppBounds.right - rectAppBounds.left > rectAppBounds.bottom - rectAppBounds.top ? rectAppBounds.bottom - rectAppBounds.top : 0;


            int maxWidth, maxHeight;
            int reqWidthpPixel;//required width
            int reqHeightPixel;//required height

            //to get the desktop resolution
            maxWidth = SystemInformation.PrimaryMonitorSize.Width;//desktop width
            // Only the height is reduced by the taskbar; a taskbar at the left or right edge
            // leaves both width and height at full monitor size. Only the primary monitor is
            // measured, whichever screen shows the dialog.
            maxHeight = SystemInformation.PrimaryMonitorSize.Height - taskbarHeight;//desktop height

            //to calculate the required window width and height pixel when adapts the dpi's change.
            reqWidthpPixel = 776 * currentOSDPI / 96;
            // At 144 DPI the height need is 738, which also exceeds the 728 free rows in the
            // example below.
            reqHeightPixel = 492 * currentOSDPI / 96;

            // Overflow in either dimension is enough to reject. For example, a 1024x768 screen
            // with a 40-pixel taskbar allows 1024x728, so 144 DPI fails on width alone.
            if (reqWidthpPixel > maxWidth || reqHeightPixel > maxHeight)//check the resolution can it display normally.
            {
                // False makes both constructors fall back to AutoScaleMode.Font.
                return false;
            }
            else
            {
                // True keeps AutoScaleMode.Dpi. A required size exactly equal to the free area
                // still passes, because the test is strictly greater than.
                return true;
            }
            #endregion
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on an explicit Dispose and not from a finalizer, then
            // lets the base form release its controls and handle.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Public so the owner can set the code after construction. It changes only the label text,
        /// so the font that SetUIStyle may have scaled is kept.
        /// </summary>
        public void SetErrorCodeValue(int nErrorCode)
        {
            // The code is shown as uppercase hex with no padding. For example, 255 shows "0xFF",
            // and -1 shows "0xFFFFFFFF" because negative values print in two's complement.
            this.label_ShowError.Text = "0x" + nErrorCode.ToString("X");
        }

        /// <summary>
        /// Creates the controls, wires the Yes, No and link handlers, and loads each control's
        /// text, position and size from the form's resources through ApplyResources, which picks
        /// the resource set for the current UI culture. It ends by setting AutoScaleMode to Dpi,
        /// which is why both constructors set the mode again afterwards. Controls added first sit
        /// on top of those added later.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_BurnErrorCD));
            this.label_ShowError = new System.Windows.Forms.Label();
            this.button_Yes = new System.Windows.Forms.Button();
            this.button_No = new System.Windows.Forms.Button();
            this.label_Desp1 = new System.Windows.Forms.Label();
            this.label_ErrorCode = new System.Windows.Forms.Label();
            this.textBox_Detail = new System.Windows.Forms.TextBox();
            this.linkLabel_Detail = new System.Windows.Forms.LinkLabel();
            this.label_VarifyFailed = new System.Windows.Forms.Label();
            this.label_BurnFailed = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_ShowError
            // 
            this.label_ShowError.AccessibleDescription = null;
            this.label_ShowError.AccessibleName = null;
            resources.ApplyResources(this.label_ShowError, "label_ShowError");
            this.label_ShowError.BackColor = System.Drawing.SystemColors.Control;
            this.label_ShowError.ForeColor = System.Drawing.Color.Black;
            this.label_ShowError.Name = "label_ShowError";
            // 
            // button_Yes
            // 
            this.button_Yes.AccessibleDescription = null;
            this.button_Yes.AccessibleName = null;
            resources.ApplyResources(this.button_Yes, "button_Yes");
            this.button_Yes.BackgroundImage = null;
            this.button_Yes.ForeColor = System.Drawing.Color.Black;
            this.button_Yes.Name = "button_Yes";
            this.button_Yes.UseVisualStyleBackColor = true;
            this.button_Yes.Click += new System.EventHandler(this.button_Yes_Click);
            // 
            // button_No
            // 
            this.button_No.AccessibleDescription = null;
            this.button_No.AccessibleName = null;
            resources.ApplyResources(this.button_No, "button_No");
            this.button_No.BackgroundImage = null;
            this.button_No.ForeColor = System.Drawing.Color.Black;
            this.button_No.Name = "button_No";
            this.button_No.UseVisualStyleBackColor = true;
            this.button_No.Click += new System.EventHandler(this.button_No_Click);
            // 
            // label_Desp1
            // 
            this.label_Desp1.AccessibleDescription = null;
            this.label_Desp1.AccessibleName = null;
            resources.ApplyResources(this.label_Desp1, "label_Desp1");
            this.label_Desp1.BackColor = System.Drawing.SystemColors.Control;
            this.label_Desp1.ForeColor = System.Drawing.Color.Black;
            this.label_Desp1.Name = "label_Desp1";
            // 
            // label_ErrorCode
            // 
            this.label_ErrorCode.AccessibleDescription = null;
            this.label_ErrorCode.AccessibleName = null;
            resources.ApplyResources(this.label_ErrorCode, "label_ErrorCode");
            this.label_ErrorCode.BackColor = System.Drawing.SystemColors.Control;
            this.label_ErrorCode.ForeColor = System.Drawing.Color.Black;
            this.label_ErrorCode.Name = "label_ErrorCode";
            // 
            // textBox_Detail
            // 
            this.textBox_Detail.AccessibleDescription = null;
            this.textBox_Detail.AccessibleName = null;
            resources.ApplyResources(this.textBox_Detail, "textBox_Detail");
            this.textBox_Detail.BackgroundImage = null;
            this.textBox_Detail.Font = null;
            this.textBox_Detail.Name = "textBox_Detail";
            // 
            // linkLabel_Detail
            // 
            this.linkLabel_Detail.AccessibleDescription = null;
            this.linkLabel_Detail.AccessibleName = null;
            resources.ApplyResources(this.linkLabel_Detail, "linkLabel_Detail");
            this.linkLabel_Detail.Font = null;
            this.linkLabel_Detail.Name = "linkLabel_Detail";
            this.linkLabel_Detail.TabStop = true;
            this.linkLabel_Detail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Detail_LinkClicked);
            // 
            // label_VarifyFailed
            // 
            this.label_VarifyFailed.AccessibleDescription = null;
            this.label_VarifyFailed.AccessibleName = null;
            resources.ApplyResources(this.label_VarifyFailed, "label_VarifyFailed");
            this.label_VarifyFailed.BackColor = System.Drawing.SystemColors.Control;
            this.label_VarifyFailed.ForeColor = System.Drawing.Color.Black;
            this.label_VarifyFailed.Name = "label_VarifyFailed";
            // 
            // label_BurnFailed
            // 
            this.label_BurnFailed.AccessibleDescription = null;
            this.label_BurnFailed.AccessibleName = null;
            resources.ApplyResources(this.label_BurnFailed, "label_BurnFailed");
            this.label_BurnFailed.BackColor = System.Drawing.SystemColors.Control;
            this.label_BurnFailed.ForeColor = System.Drawing.Color.Black;
            this.label_BurnFailed.Name = "label_BurnFailed";
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // Dlg_BurnErrorCD
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.linkLabel_Detail);
            this.Controls.Add(this.textBox_Detail);
            this.Controls.Add(this.label_ErrorCode);
            this.Controls.Add(this.label_BurnFailed);
            this.Controls.Add(this.label_VarifyFailed);
            this.Controls.Add(this.label_Desp1);
            this.Controls.Add(this.button_No);
            this.Controls.Add(this.button_Yes);
            this.Controls.Add(this.label_ShowError);
            this.Controls.Add(this.pictureBox1);
            this.Font = null;
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_BurnErrorCD";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private PictureBox pictureBox1;
        private Label label_ShowError;
        private Button button_Yes;
        private Button button_No;
        private Label label_Desp1;
        private Label label_ErrorCode;
        private TextBox textBox_Detail;
        private LinkLabel linkLabel_Detail;
        private Label label_VarifyFailed;
        private Label label_BurnFailed;
        /// <summary>
        /// True while the detail area is expanded and the window height is doubled.
        /// </summary>
        private bool bShowDescription = false;
        /// <summary>
        /// Null when the parameterless constructor was used, since only the three-argument
        /// constructor assigns it; SetUIStyle and the No button both read it.
        /// </summary>
        private AlririoLib.Brand_Class.CBrandBase m_brandFn;

        /// <summary>
        /// Unlike No, Yes needs no confirmation.
        /// </summary>
        private void button_Yes_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog, and Yes tells the caller to retry.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
        }

        /// <summary>
        /// Asks for confirmation before closing with No. The box offers Yes, No and Cancel, and
        /// only a No answer sets DialogResult.No; Yes, Cancel or any other result leaves this
        /// dialog open for another choice.
        /// </summary>
        private void button_No_Click(object sender, EventArgs e)
        {
            // A new message box is built on each click with the current brand object, and its
            // title and text come from the shared text resources.
            PasswordCenter.eRYMessageBox dlgMsgBox = new PasswordCenter.eRYMessageBox(m_brandFn);
            string strHeader = AlririoLib.TextResource.MyTextResource.Abort;//message box title
            String strDesp = AlririoLib.TextResource.MyTextResource.Abort_Description;//message box message contents

            //show the message box to confirm whether the user really want to abort the operation or not.
            if (MESSAGE_DIALOG_RESULT.No == dlgMsgBox.ShowMessage(strDesp, strHeader, MESSAGEBOX_ICON.MB_ERROR, MESSAGEBOX_BUTTON.MB_YESNOCANCEL))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
            else
            {
                // DialogResult is left untouched here, so a modal dialog stays shown.
                return;
            }
        }
        /// <summary>
        /// to change error code to string.
        /// </summary>
        private string ErrorCodeToString(int ErrorCode)
        {
            // Codes not listed below, including the gaps between groups, fall to the default and
            // read "Undefined error", the same as -1.
            string szErrMsg = "";

            // Codes fall in groups: -1 to 34, 50 to 52, 100 to 113, 200 to 251, 300 to 309, 400 to
            // 435, 500 to 506, 600 to 650, 700, and 1000 to 1040, with holes inside several
            // groups. For example, 35, 241 and 304 are not listed and return "Undefined error".
            switch (ErrorCode)
            {
                // Listed explicitly although the default branch would give the same text.
                case -1: szErrMsg = "Undefined error"; break;
                // Zero maps to "No error", so a caller passing a success code still gets a message
                // rather than the default.
                case 0: szErrMsg = "No error"; break;
                case 1: szErrMsg = "Out of memory"; break;
                case 2: szErrMsg = "Out of disc space"; break;
                case 3: szErrMsg = "The file already exists"; break;
                case 4: szErrMsg = "There is a duplicate copy"; break;
                case 5: szErrMsg = "The OpenSession is not called"; break;
                case 6: szErrMsg = "Exceed CD size of the demo version"; break;
                case 7: szErrMsg = "Exceed the maximum number of file nodes"; break;
                case 8: szErrMsg = "Exceed the maximum directory level of ISO 9660"; break;
                case 9: szErrMsg = "Failed to open a file (HD)"; break;
                case 10: szErrMsg = "Failed to read a file"; break;
                case 11: szErrMsg = "Failed to write a file"; break;
                case 12: szErrMsg = "File IO error"; break;
                case 13: szErrMsg = "Invalid PVD"; break;
                case 14: szErrMsg = "Incompatible session (e.g. try to mix with Joliet & Romeo sessions)"; break;
                case 15: szErrMsg = "The directory cannot be found"; break;
                case 16: szErrMsg = "Exceed the maximum number of tracks"; break;
                case 17: szErrMsg = "No CD-R/RW drive found"; break;
                case 18: szErrMsg = "Failed to open a device"; break;
                case 19: szErrMsg = "Device IO error"; break;
                case 20: szErrMsg = "CISO32Doc::MountFS() is not called"; break;
                case 21: szErrMsg = "CISO32Doc::OpenFile() is not called"; break;
                case 22: szErrMsg = "CISO32Doc::SeekFile() error"; break;
                case 23: szErrMsg = "Time out"; break;
                case 24: szErrMsg = "The file not exists"; break;
                case 25: szErrMsg = "Failed to lock memory"; break;
                case 26: szErrMsg = "Get geometry fail"; break;
                case 27: szErrMsg = "Error lock volume"; break;
                case 28: szErrMsg = "Error unlock volume"; break;
                case 29: szErrMsg = "Error integrity"; break;
                case 30: szErrMsg = "Error write MBR"; break;
                case 31: szErrMsg = "Error max romeo file name"; break;
                case 32: szErrMsg = "Error max joliet file name"; break;
                case 33: szErrMsg = "Error invalid udf format"; break;
                case 34: szErrMsg = "Get Operating System version fail"; break;
                // This small group starts at 50, after the unlisted range from 35 to 49.
                case 50: szErrMsg = "Array index is out of bound"; break;
                case 51: szErrMsg = "Invalid pointer"; break;
                case 52: szErrMsg = "Software internal error while preparing TOC"; break;
                // ASPI and SRB status codes run from 100 to 113; 114 and up fall to the default
                // until 200.
                case 100: szErrMsg = "SRB being processed"; break;
                case 101: szErrMsg = "SRB completed without error"; break;
                case 102: szErrMsg = "SRB aborted"; break;
                case 103: szErrMsg = "Unable to abort SRB"; break;
                case 104: szErrMsg = "SRB completed with error"; break;
                case 105: szErrMsg = "ASPI time out"; break;
                case 106: szErrMsg = "Invalid ASPI command"; break;
                case 107: szErrMsg = "Invalid host adapter number"; break;
                case 108: szErrMsg = "SCSI device not installed"; break;
                case 109: szErrMsg = "Invalid parameter set in SRB"; break;
                case 110: szErrMsg = "ASPI for windows failed init"; break;
                case 111: szErrMsg = "No resources available to execute cmd"; break;
                case 112: szErrMsg = "Buffer size to big to handle!"; break;
                case 113: szErrMsg = "ASPI for windows failed"; break;
                // From 200 the codes cover API parameters, user answers, and audio, video and
                // image input; 207 to 209 record what the user answered rather than a failure.
                case 200: szErrMsg = "Invalid parameter for API functions"; break;
                case 201: szErrMsg = "User cancelled"; break;
                case 202: szErrMsg = "Compression error"; break;
                case 203: szErrMsg = "Decompression error"; break;
                case 204: szErrMsg = "Two file not the same"; break;
                case 205: szErrMsg = "User abort"; break;
                case 206: szErrMsg = "User skip"; break;
                case 207: szErrMsg = "User said Yes"; break;
                case 208: szErrMsg = "User said Yes To All"; break;
                case 209: szErrMsg = "User said No"; break;
                case 210: szErrMsg = "Invalid Wave file"; break;
                case 211: szErrMsg = "Specified chunk not found"; break;
                case 212: szErrMsg = "Invalid format for CDDA recording"; break;
                case 220: szErrMsg = "Invalid .CDA file"; break;
                case 230: szErrMsg = "Invalid Video file"; break;
                case 231: szErrMsg = "Invalid Video track"; break;
                case 232: szErrMsg = "Encoding AVI to MPEG aborted"; break;
                case 233: szErrMsg = "Encoding AVI to MPEG failed"; break;
                case 234: szErrMsg = "Encoding AVI to MPEG canceled"; break;
                // This text repeats the one for 232, so the text alone cannot tell the two codes
                // apart; 247 and 248 likewise share one text.
                case 235: szErrMsg = "Encoding AVI to MPEG aborted"; break;
                case 236: szErrMsg = "Invalid AVI file"; break;
                case 237: szErrMsg = "Create temp file for AVI encoding"; break;
                case 238: szErrMsg = "No audio in the AVI file."; break;
                case 239: szErrMsg = "Invalid image format."; break;
                case 240: szErrMsg = "Cannot convert image to DIB."; break;
                case 243: szErrMsg = "Cannot make AVI file."; break;
                case 244: szErrMsg = "No audio for making AVI."; break;
                case 245: szErrMsg = "No images for making AVI."; break;
                case 246: szErrMsg = "Invalid audio for making AVI."; break;
                case 247: szErrMsg = "Invalid video format for making AVI."; break;
                case 248: szErrMsg = "Invalid video format for making AVI."; break;
                case 250: szErrMsg = "Not CD-RW"; break;
                case 251: szErrMsg = "Erase CD-RW failed"; break;
                case 300: szErrMsg = "Track < 300 blocks"; break;
                case 301: szErrMsg = "Path Table is too big for memory allocation"; break;
                case 302: szErrMsg = "Some source CDDA tracks are in CD in Disc-At-Once"; break;
                case 303: szErrMsg = "Two tracks are not compared"; break;
                case 308: szErrMsg = "Out of Last Seesion"; break;
                case 309: szErrMsg = "No Data Session found on CD"; break;
                case 400: szErrMsg = "LBA out of order"; break;
                case 401: szErrMsg = "Error in creating tree nodes"; break;
                case 402: szErrMsg = "Invalid mode for operation"; break;
                case 403: szErrMsg = "The source CD is multisession disc"; break;
                case 404: szErrMsg = "Invalid block size"; break;
                case 405: szErrMsg = "Function not supported (yet)"; break;
                case 406: szErrMsg = "Target CD-Recorder not support Disc-At-Once"; break;
                case 407: szErrMsg = "CD-ROM drive not support CD audio extraction"; break;
                case 408: szErrMsg = "Protection key not found"; break;
                case 409: szErrMsg = "Protection key not found during recording"; break;
                case 410: szErrMsg = "Cannot find the CD drive"; break;
                case 411: szErrMsg = "The source format is not supported"; break;
                case 412: szErrMsg = "API functions calling out of sequence"; break;
                case 413: szErrMsg = "A string is too long to fit into a buffer."; break;
                case 414: szErrMsg = "Invalid License ID"; break;
                case 415: szErrMsg = "Source and target drives are the same"; break;
                case 416: szErrMsg = "The function/feature/operation not supported yet"; break;
                case 417: szErrMsg = "The speed (read or write) is not supported."; break;
                case 418: szErrMsg = "Unknown Cue Sheet format"; break;
                case 419: szErrMsg = "Wrong media type for the current recording."; break;
                case 420: szErrMsg = "Failed to read copy protected disc (DVD)"; break;
                case 421: szErrMsg = "The drive and media are incompatible"; break;
                case 422: szErrMsg = "The drive is not a DVD writer"; break;
                case 430: szErrMsg = "Error wrong media type DVD-R"; break;
                case 431: szErrMsg = "Error wrong media type DVD+R"; break;
                case 432: szErrMsg = "Error wrong media type CD"; break;
                case 433: szErrMsg = "Error wrong media type DVD"; break;
                case 434: szErrMsg = "Error cannot copy multisession to DVD R DL"; break;
                case 435: szErrMsg = "Error medium not formatted"; break;
                case 500: szErrMsg = "Error autoloader unknown"; break;
                case 501: szErrMsg = "Error autoloader jam"; break;
                case 502: szErrMsg = "Error autoloader hopper empty"; break;
                case 503: szErrMsg = "Error autoloader out of seq"; break;
                case 504: szErrMsg = "Error autoloader calibration error"; break;
                case 505: szErrMsg = "Error autoloader hopper cd stuck"; break;
                case 506: szErrMsg = "Error autoloader insert failure"; break;
                case 600: szErrMsg = "Error mpeg start code"; break;
                case 601: szErrMsg = "Error mpeg stream id"; break;
                case 602: szErrMsg = "Error not mpeg file"; break;
                case 603: szErrMsg = "Error invalid big sector size"; break;
                case 604: szErrMsg = "Error bad startcode"; break;
                case 605: szErrMsg = "Error bad packetheader"; break;
                case 606: szErrMsg = "Error no audio"; break;
                case 607: szErrMsg = "Error no video"; break;
                case 650: szErrMsg = "Error DVD video invalid format"; break;
                case 700: szErrMsg = "Error mmsystem open"; break;
                // The 1000 group holds drive and medium conditions from 1000 to 1022, then rights
                // checks at 1030 to 1032 and a file size case at 1040.
                case 1000: szErrMsg = "Unknown error"; break;
                case 1001: szErrMsg = "Recovered error"; break;
                case 1002: szErrMsg = "CD drive is not ready"; break;
                case 1003: szErrMsg = "Medium error"; break;
                case 1004: szErrMsg = "Hardware error"; break;
                case 1005: szErrMsg = "Illegal request"; break;
                case 1006: szErrMsg = "Unit attention"; break;
                case 1007: szErrMsg = "Blank check"; break;
                case 1008: szErrMsg = "Vendor specific"; break;
                case 1009: szErrMsg = "Aborted command"; break;
                case 1010: szErrMsg = "Volume overflow"; break;
                case 1011: szErrMsg = "Miscompare"; break;
                case 1012: szErrMsg = "Data buffer under run"; break;
                case 1013: szErrMsg = "The CD is incompatible with the current writing"; break;
                case 1014: szErrMsg = "CD Writing error"; break;
                case 1015: szErrMsg = "Medium not present"; break;
                case 1016: szErrMsg = "Error during reading disc"; break;
                case 1017: szErrMsg = "Medium changed"; break;
                case 1018: szErrMsg = "Out of free disc space"; break;
                case 1019: szErrMsg = "Disc is full"; break;
                case 1020: szErrMsg = "Database file not found"; break;
                case 1021: szErrMsg = "Header is corrupt"; break;
                case 1022: szErrMsg = "Checksum incorrect"; break;
                case 1030: szErrMsg = "Error not admin rights"; break;
                case 1031: szErrMsg = "Error not backup rights"; break;
                case 1032: szErrMsg = "Error not restore rights"; break;
                case 1040: szErrMsg = "Error large file on 32 bit"; break;
                // Every value not matched by a case above lands here.
                default: szErrMsg = "Undefined error"; break;
            }
            // Every branch assigns a non-empty text, so the empty initial value is never returned.
            return szErrMsg;
        }

        /// <summary>
        /// Toggles between normal and doubled height. The flag, the box's Enabled state and the
        /// window size change together, so they stay in step.
        /// </summary>
        private void linkLabel_Detail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // bShowDescription starts false, so the first click expands the dialog. The detail box
            // is enabled only while expanded.
            if (!bShowDescription)
            {
                bShowDescription = true;
                textBox_Detail.Enabled = true;
                // Doubling and later halving returns exactly the original height. This holds
                // because the FixedSingle border stops the user from resizing in between.
                this.Size = new Size(this.Size.Width, this.Size.Height * 2);
            }
            else
            {
                bShowDescription = false;
                textBox_Detail.Enabled = false;
                this.Size = new Size(this.Size.Width, this.Size.Height / 2);
            }
        }
    }
}

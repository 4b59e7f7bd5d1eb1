/*
 * Switches between two overlapping pages inside one user control: a first page with Set and Remove
 * buttons, and a form for a new password, its confirmation and a hint. Each request looks up the
 * engine window by its title with FindWindow at the moment it is sent, so the control keeps no
 * engine handle. Setting a password runs through Btn_SetPassword_Click, Btn_OK_Click and
 * SendPasswordToEngine, and then firstPage resets the form; Remove asks Yes or No first. Texts
 * come from MyTextResource, while colors and fonts come from the CBrandBase given to the
 * constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlririoLib;
using AlririoLib.ENUM;
using AlririoLib.TextResource;
using AlririoLib.Brand_Class;

namespace PasswordCenter
{
    /// <summary>
    /// The Settings page: sets or changes the restore password with its hint, and removes it. The
    /// engine ("eRecovery Main") keeps the password: the new one is sent as the WM_COPYDATA string
    /// "password_&amp;E!_hint" (SET_PASSWORD_HINT), the removal as WM_OTHER / DELETE_PASSWORD.
    /// The first page offers the two jobs; the second page takes the new password and hint.
    /// </summary>
    public class PasswordCenterControl : UserControl
    {
        private const string ENGINE_WINDOW_TITLE = "eRecovery Main";
        /// <summary>
        /// Neither the password nor the hint is escaped, so text containing this separator is sent
        /// as it is.
        /// </summary>
        private const string PASSWORD_HINT_SEPARATOR = "_&E!_";

        private CBrandBase m_brandFn;

        private Panel panel_FirstPage;
        private Label label_Title;
        private PictureBox pictureBox_TitleLine;
        private Label label_Description;
        private Button Btn_SetPassword;
        private Button Btn_RemovePassword;

        private Panel panel_SetPassword;
        private Label label_SetTitle;
        private PictureBox pictureBox_SetTitleLine;
        private Label label_NewPassword;
        private TextBox textBox_NewPassword;
        private Label label_ConfirmPassword;
        private TextBox textBox_ConfirmPassword;
        private Label label_PasswordHint;
        private TextBox textBox_Hint;
        private Button Btn_OK;
        private Button Btn_Cancel;

        public PasswordCenterControl(CBrandBase brandFn)
        {
            InitializeComponent();
            // The scaling mode follows MainForm's resolution check, as on the other panels.
            this.AutoScaleMode = CommonFuncs.IsSupportCurrentResolution ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            m_brandFn = brandFn;
            SetUIInitStyle();
            // Starts on the first page with empty boxes, whatever the designer left visible.
            firstPage();
        }

        private void SetUIInitStyle()
        {
            label_Title.Text = MyTextResource.Password;
            label_Description.Text = MyTextResource.PasswordDescription;
            Btn_SetPassword.Text = MyTextResource.SetPassword;
            Btn_RemovePassword.Text = MyTextResource.RemovePassword;

            label_SetTitle.Text = MyTextResource.SetPassword;
            label_NewPassword.Text = MyTextResource.NewPassword;
            label_ConfirmPassword.Text = MyTextResource.ConfirmPassword;
            label_PasswordHint.Text = MyTextResource.PasswordHint;
            Btn_OK.Text = MyTextResource.OK;
            Btn_Cancel.Text = MyTextResource.Cancel;

            label_Title.ForeColor = m_brandFn.m_colorBrand;
            label_SetTitle.ForeColor = m_brandFn.m_colorBrand;

            // The outer loop meets only the two page panels; the inner loop changes the fonts of
            // their children and leaves the panels' own fonts as they are.
            foreach (Control page in this.Controls)
            {
                foreach (Control ctrl in page.Controls)
                {
                    ctrl.Font = CommonFuncs.ChangeFontSize(ctrl.Font, m_brandFn.fOS_DPIRateValue);
                }
            }
        }

        /// <summary>
        /// Back to the first page; a password typed on the second page is cleared.
        /// </summary>
        public void firstPage()
        {
            // Clearing the new password fires textBox_NewPassword_TextChanged, which disables OK
            // again.
            textBox_NewPassword.Clear();
            textBox_ConfirmPassword.Clear();
            textBox_Hint.Clear();
            panel_SetPassword.Visible = false;
            panel_FirstPage.Visible = true;
        }

        private void Btn_SetPassword_Click(object sender, EventArgs e)
        {
            panel_FirstPage.Visible = false;
            panel_SetPassword.Visible = true;
            // Focus lands on the new password box so the user can start typing at once.
            textBox_NewPassword.Focus();
        }

        /// <summary>
        /// OK can be clicked only with a new password typed (see textBox_NewPassword_TextChanged).
        /// Both password boxes must match; then the password and hint go to the engine.
        /// </summary>
        private void Btn_OK_Click(object sender, EventArgs e)
        {
            // This is an ordinal string comparison: "abc" against "abd" shows the warning, clears
            // both password boxes (which disables OK again) and keeps the hint.
            if (textBox_NewPassword.Text != textBox_ConfirmPassword.Text)
            {
                eRYMessageBox msgBox = new eRYMessageBox(m_brandFn);
                msgBox.ShowMessage(MyTextResource.PasswordNotMatch, MyTextResource.Notice, MESSAGEBOX_ICON.MB_ICONWARNING, MESSAGEBOX_BUTTON.MB_OK);
                textBox_NewPassword.Clear();
                textBox_ConfirmPassword.Clear();
                textBox_NewPassword.Focus();
                return;
            }

            // The hint may be empty: "abc" with no hint is sent as "abc_&E!_".
            SendPasswordToEngine(textBox_NewPassword.Text, textBox_Hint.Text);
            firstPage();
        }

        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            firstPage();
        }

        private void Btn_RemovePassword_Click(object sender, EventArgs e)
        {
            eRYMessageBox msgBox = new eRYMessageBox(m_brandFn);
            // Nothing is sent unless the user answers Yes.
            if (msgBox.ShowMessage(MyTextResource.RemovePasswordConfirm, MyTextResource.RemovePassword, MESSAGEBOX_ICON.QUESTION, MESSAGEBOX_BUTTON.MB_YESNO) == MESSAGE_DIALOG_RESULT.RESULT_YES)
            {
                int hKernel = eRyImport.FindWindow(null, ENGINE_WINDOW_TITLE);
                // SendMessage waits until the engine has handled DELETE_PASSWORD; the control does
                // not read its return value.
                eRyImport.SendMessage(hKernel, (uint)eRyImport.WM.WM_OTHER, (int)eRyImport.CommandWParam.DELETE_PASSWORD, IntPtr.Zero);
            }
        }

        private void textBox_NewPassword_TextChanged(object sender, EventArgs e)
        {
            // Only the new password box decides whether OK is enabled; the confirmation box may
            // still be empty and is checked on click instead.
            Btn_OK.Enabled = (textBox_NewPassword.Text.Length > 0);
        }

        /// <summary>
        /// Sends "password_&amp;E!_hint" to the engine as WM_COPYDATA, in the engine's own format
        /// (BaseFunctionClass.SendMessageString).
        /// </summary>
        private void SendPasswordToEngine(string sPassword, string sHint)
        {
            int hKernel = eRyImport.FindWindow(null, ENGINE_WINDOW_TITLE);
            // A new CommonFuncs is created for each send; password "abc" and hint "my pet" go out
            // as "abc_&E!_my pet" with wParam SET_PASSWORD_HINT.
            new CommonFuncs().SendMessageString(hKernel, (int)eRyImport.CommandWParam.SET_PASSWORD_HINT, sPassword + PASSWORD_HINT_SEPARATOR + sHint);
        }

        /// <summary>
        /// Both panels dock to fill the control and overlap, so only their Visible flags, set in
        /// firstPage and Btn_SetPassword_Click, decide which page shows; OK starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_FirstPage = new System.Windows.Forms.Panel();
            this.label_Title = new System.Windows.Forms.Label();
            this.pictureBox_TitleLine = new System.Windows.Forms.PictureBox();
            this.label_Description = new System.Windows.Forms.Label();
            this.Btn_SetPassword = new System.Windows.Forms.Button();
            this.Btn_RemovePassword = new System.Windows.Forms.Button();
            this.panel_SetPassword = new System.Windows.Forms.Panel();
            this.label_SetTitle = new System.Windows.Forms.Label();
            this.pictureBox_SetTitleLine = new System.Windows.Forms.PictureBox();
            this.label_NewPassword = new System.Windows.Forms.Label();
            this.textBox_NewPassword = new System.Windows.Forms.TextBox();
            this.label_ConfirmPassword = new System.Windows.Forms.Label();
            this.textBox_ConfirmPassword = new System.Windows.Forms.TextBox();
            this.label_PasswordHint = new System.Windows.Forms.Label();
            this.textBox_Hint = new System.Windows.Forms.TextBox();
            this.Btn_OK = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TitleLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SetTitleLine)).BeginInit();
            this.panel_FirstPage.SuspendLayout();
            this.panel_SetPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.Font = new System.Drawing.Font("Arial", 14F);
            this.label_Title.Location = new System.Drawing.Point(30, 30);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(510, 30);
            // 
            // pictureBox_TitleLine
            // 
            this.pictureBox_TitleLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.pictureBox_TitleLine.Location = new System.Drawing.Point(30, 65);
            this.pictureBox_TitleLine.Name = "pictureBox_TitleLine";
            this.pictureBox_TitleLine.Size = new System.Drawing.Size(510, 1);
            this.pictureBox_TitleLine.TabStop = false;
            // 
            // label_Description
            // 
            this.label_Description.Location = new System.Drawing.Point(30, 85);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(510, 60);
            // 
            // Btn_SetPassword
            // 
            this.Btn_SetPassword.Location = new System.Drawing.Point(30, 160);
            this.Btn_SetPassword.Name = "Btn_SetPassword";
            this.Btn_SetPassword.Size = new System.Drawing.Size(240, 30);
            this.Btn_SetPassword.TabIndex = 0;
            this.Btn_SetPassword.UseVisualStyleBackColor = true;
            this.Btn_SetPassword.Click += new System.EventHandler(this.Btn_SetPassword_Click);
            // 
            // Btn_RemovePassword
            // 
            this.Btn_RemovePassword.Location = new System.Drawing.Point(30, 205);
            this.Btn_RemovePassword.Name = "Btn_RemovePassword";
            this.Btn_RemovePassword.Size = new System.Drawing.Size(240, 30);
            this.Btn_RemovePassword.TabIndex = 1;
            this.Btn_RemovePassword.UseVisualStyleBackColor = true;
            this.Btn_RemovePassword.Click += new System.EventHandler(this.Btn_RemovePassword_Click);
            // 
            // panel_FirstPage
            // 
            this.panel_FirstPage.Controls.Add(this.label_Title);
            this.panel_FirstPage.Controls.Add(this.pictureBox_TitleLine);
            this.panel_FirstPage.Controls.Add(this.label_Description);
            this.panel_FirstPage.Controls.Add(this.Btn_SetPassword);
            this.panel_FirstPage.Controls.Add(this.Btn_RemovePassword);
            this.panel_FirstPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_FirstPage.Name = "panel_FirstPage";
            // 
            // label_SetTitle
            // 
            this.label_SetTitle.Font = new System.Drawing.Font("Arial", 14F);
            this.label_SetTitle.Location = new System.Drawing.Point(30, 30);
            this.label_SetTitle.Name = "label_SetTitle";
            this.label_SetTitle.Size = new System.Drawing.Size(510, 30);
            // 
            // pictureBox_SetTitleLine
            // 
            this.pictureBox_SetTitleLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.pictureBox_SetTitleLine.Location = new System.Drawing.Point(30, 65);
            this.pictureBox_SetTitleLine.Name = "pictureBox_SetTitleLine";
            this.pictureBox_SetTitleLine.Size = new System.Drawing.Size(510, 1);
            this.pictureBox_SetTitleLine.TabStop = false;
            // 
            // label_NewPassword
            // 
            this.label_NewPassword.Location = new System.Drawing.Point(30, 93);
            this.label_NewPassword.Name = "label_NewPassword";
            this.label_NewPassword.Size = new System.Drawing.Size(170, 20);
            // 
            // textBox_NewPassword
            // 
            this.textBox_NewPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_NewPassword.Location = new System.Drawing.Point(210, 90);
            this.textBox_NewPassword.Name = "textBox_NewPassword";
            this.textBox_NewPassword.Size = new System.Drawing.Size(250, 22);
            this.textBox_NewPassword.TabIndex = 0;
            this.textBox_NewPassword.UseSystemPasswordChar = true;
            this.textBox_NewPassword.TextChanged += new System.EventHandler(this.textBox_NewPassword_TextChanged);
            // 
            // label_ConfirmPassword
            // 
            this.label_ConfirmPassword.Location = new System.Drawing.Point(30, 133);
            this.label_ConfirmPassword.Name = "label_ConfirmPassword";
            this.label_ConfirmPassword.Size = new System.Drawing.Size(170, 20);
            // 
            // textBox_ConfirmPassword
            // 
            this.textBox_ConfirmPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_ConfirmPassword.Location = new System.Drawing.Point(210, 130);
            this.textBox_ConfirmPassword.Name = "textBox_ConfirmPassword";
            this.textBox_ConfirmPassword.Size = new System.Drawing.Size(250, 22);
            this.textBox_ConfirmPassword.TabIndex = 1;
            this.textBox_ConfirmPassword.UseSystemPasswordChar = true;
            // 
            // label_PasswordHint
            // 
            this.label_PasswordHint.Location = new System.Drawing.Point(30, 173);
            this.label_PasswordHint.Name = "label_PasswordHint";
            this.label_PasswordHint.Size = new System.Drawing.Size(170, 20);
            // 
            // textBox_Hint
            // 
            this.textBox_Hint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Hint.Location = new System.Drawing.Point(210, 170);
            this.textBox_Hint.Name = "textBox_Hint";
            this.textBox_Hint.Size = new System.Drawing.Size(250, 22);
            this.textBox_Hint.TabIndex = 2;
            // 
            // Btn_OK
            // 
            this.Btn_OK.Enabled = false;
            this.Btn_OK.Location = new System.Drawing.Point(290, 220);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new System.Drawing.Size(80, 28);
            this.Btn_OK.TabIndex = 3;
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.Location = new System.Drawing.Point(380, 220);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new System.Drawing.Size(80, 28);
            this.Btn_Cancel.TabIndex = 4;
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            // 
            // panel_SetPassword
            // 
            this.panel_SetPassword.Controls.Add(this.label_SetTitle);
            this.panel_SetPassword.Controls.Add(this.pictureBox_SetTitleLine);
            this.panel_SetPassword.Controls.Add(this.label_NewPassword);
            this.panel_SetPassword.Controls.Add(this.textBox_NewPassword);
            this.panel_SetPassword.Controls.Add(this.label_ConfirmPassword);
            this.panel_SetPassword.Controls.Add(this.textBox_ConfirmPassword);
            this.panel_SetPassword.Controls.Add(this.label_PasswordHint);
            this.panel_SetPassword.Controls.Add(this.textBox_Hint);
            this.panel_SetPassword.Controls.Add(this.Btn_OK);
            this.panel_SetPassword.Controls.Add(this.Btn_Cancel);
            this.panel_SetPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_SetPassword.Name = "panel_SetPassword";
            // 
            // PasswordCenterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel_FirstPage);
            this.Controls.Add(this.panel_SetPassword);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "PasswordCenterControl";
            this.Size = new System.Drawing.Size(576, 492);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TitleLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SetTitleLine)).EndInit();
            this.panel_FirstPage.ResumeLayout(false);
            this.panel_SetPassword.ResumeLayout(false);
            this.panel_SetPassword.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Shows sample versions of the program's notices and dialogs so they can be seen without running a
 * real backup, burn or restore. The constructor stores the main window handle, the brand object
 * and an int kernel handle, and builds one shared message box. Each button then takes one of three
 * paths. It can fill szCaption and szDesc and show them in a message box, or open a modal dialog
 * built from fixed sample data and dispose it once it closes. It can also post a user message so
 * that the main window switches screens itself. Handlers keep no state between clicks beyond the
 * stored fields, so buttons can be pressed in any order.
 */
using AlririoLib;
using AlririoLib.Brand_Class;
using AlririoLib.TextResource;
using Microsoft.Win32;
using PasswordCenter;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AlririoLib.ENUM;
namespace NorlaRia
{
	/// <summary>
	/// Developer panel whose buttons raise the startup, burning and restore screens one at a time,
	/// each with fixed sample data.
	/// </summary>
	public class UserControl_TestUI : UserControl
	{
		/// <summary>
		/// components stays null in the shown code, so Dispose skips it and base.Dispose alone
		/// releases the child controls.
		/// </summary>
		private IContainer components = null;

		private Button Btn_Backup;

		private Button Btn_BackupApp;

		private Button Btn_ProgressFD;

		private Button Btn_BurnFailed;

		private Button Btn_BurnSuc;

		private Button Btn_BurnFinish;

		private Button Btn_Abort;

		private Button Btn_BlankCD;

		private Button Btn_BlankDisc;

		private Button Btn_Admin;

		private Button Btn_MultiUser;

		private PictureBox pictureBox1;

		private PictureBox pictureBox2;

		private Label label1;

		private Label label2;

		private PictureBox pictureBox3;

		private Label label3;

		private Button Btn_EnterPW;

		private Button Btn_AskUserReboot;

		private Button Btn_PartInfo;

		private Button Btn_ACPower;

		private Button Btn_HidPartValid;

		private Button Btn_ProgressApp;

		private Button Btn_BurnFailedCD;

		private Button Btn_UnsupportedDisc;

		private Button Btn_PWIncorrect;

		private Button Btn_SWCDMissing;

		private Button Btn_VerifyFailed;

		private Button Btn_SWCDImcompleted;

		private Button Btn_HidPartValid_R;

		private Button button1;

		private Button Btn_OpenBusyBar;

		/// <summary>
		/// Shared default-size box used by most handlers. Btn_MultiUser_Click builds its own LARGE
		/// box instead.
		/// </summary>
		private eRYMessageBox msgBox;

		/// <summary>
		/// szCaption and szDesc are overwritten by every handler and read only within the handler
		/// that set them.
		/// </summary>
		private string szCaption;

		private string szDesc;

		/// <summary>
		/// Window that receives the posted screen-switch messages. It is passed on through ToInt32,
		/// so the handle value must fit in 32 bits or IntPtr throws OverflowException.
		/// </summary>
		private IntPtr m_MainUIHandle;

		private int m_KernelHandle;

		/// <summary>
		/// Supplies the title used as caption by the Admin and MultiUser notices, and is handed to
		/// the shared msgBox and to every dialog, so each screen follows the active brand.
		/// </summary>
		private CBrandBase m_brandFn;

		protected override void Dispose(bool disposing)
		{
			// When disposing is false the call comes from the finalizer, where other managed
			// objects must not be touched, so only the true path disposes the container.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Each heading label shares its position with a 1-pixel black PictureBox line. The labels
		/// are added to Controls before the lines, so they stay on top in the z-order; reversing
		/// the Add order hides the headings behind the lines.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_TestUI));
			this.Btn_Backup = new System.Windows.Forms.Button();
			this.Btn_BackupApp = new System.Windows.Forms.Button();
			this.Btn_ProgressFD = new System.Windows.Forms.Button();
			this.Btn_BurnFailed = new System.Windows.Forms.Button();
			this.Btn_BurnSuc = new System.Windows.Forms.Button();
			this.Btn_BurnFinish = new System.Windows.Forms.Button();
			this.Btn_Abort = new System.Windows.Forms.Button();
			this.Btn_BlankCD = new System.Windows.Forms.Button();
			this.Btn_BlankDisc = new System.Windows.Forms.Button();
			this.Btn_Admin = new System.Windows.Forms.Button();
			this.Btn_MultiUser = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.Btn_EnterPW = new System.Windows.Forms.Button();
			this.Btn_AskUserReboot = new System.Windows.Forms.Button();
			this.Btn_PartInfo = new System.Windows.Forms.Button();
			this.Btn_ACPower = new System.Windows.Forms.Button();
			this.Btn_HidPartValid = new System.Windows.Forms.Button();
			this.Btn_ProgressApp = new System.Windows.Forms.Button();
			this.Btn_BurnFailedCD = new System.Windows.Forms.Button();
			this.Btn_UnsupportedDisc = new System.Windows.Forms.Button();
			this.Btn_PWIncorrect = new System.Windows.Forms.Button();
			this.Btn_SWCDMissing = new System.Windows.Forms.Button();
			this.Btn_VerifyFailed = new System.Windows.Forms.Button();
			this.Btn_SWCDImcompleted = new System.Windows.Forms.Button();
			this.Btn_HidPartValid_R = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.Btn_OpenBusyBar = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			base.SuspendLayout();
			this.Btn_Backup.Location = new System.Drawing.Point(12, 80);
			this.Btn_Backup.Name = "Btn_Backup";
			this.Btn_Backup.Size = new System.Drawing.Size(76, 22);
			this.Btn_Backup.TabIndex = 0;
			this.Btn_Backup.Text = "Backup FD";
			this.Btn_Backup.UseVisualStyleBackColor = true;
			this.Btn_Backup.Click += new System.EventHandler(this.Btn_Backup_Click);
			this.Btn_BackupApp.Location = new System.Drawing.Point(12, 109);
			this.Btn_BackupApp.Name = "Btn_BackupApp";
			this.Btn_BackupApp.Size = new System.Drawing.Size(76, 22);
			this.Btn_BackupApp.TabIndex = 1;
			this.Btn_BackupApp.Text = "Backup App";
			this.Btn_BackupApp.UseVisualStyleBackColor = true;
			this.Btn_BackupApp.Click += new System.EventHandler(this.Btn_BackupApp_Click);
			this.Btn_ProgressFD.Location = new System.Drawing.Point(94, 109);
			this.Btn_ProgressFD.Name = "Btn_ProgressFD";
			this.Btn_ProgressFD.Size = new System.Drawing.Size(130, 22);
			this.Btn_ProgressFD.TabIndex = 2;
			this.Btn_ProgressFD.Text = "Burning Progress FD";
			this.Btn_ProgressFD.UseVisualStyleBackColor = true;
			this.Btn_ProgressFD.Click += new System.EventHandler(this.Btn_ProgressFD_Click);
			this.Btn_BurnFailed.Location = new System.Drawing.Point(232, 63);
			this.Btn_BurnFailed.Name = "Btn_BurnFailed";
			this.Btn_BurnFailed.Size = new System.Drawing.Size(96, 22);
			this.Btn_BurnFailed.TabIndex = 3;
			this.Btn_BurnFailed.Text = "Burn Failed";
			this.Btn_BurnFailed.UseVisualStyleBackColor = true;
			this.Btn_BurnFailed.Click += new System.EventHandler(this.Btn_BurnFailed_Click);
			this.Btn_BurnSuc.Location = new System.Drawing.Point(232, 150);
			this.Btn_BurnSuc.Name = "Btn_BurnSuc";
			this.Btn_BurnSuc.Size = new System.Drawing.Size(96, 22);
			this.Btn_BurnSuc.TabIndex = 3;
			this.Btn_BurnSuc.Text = "Burn Suc";
			this.Btn_BurnSuc.UseVisualStyleBackColor = true;
			this.Btn_BurnSuc.Click += new System.EventHandler(this.Btn_BurnSuc_Click);
			this.Btn_BurnFinish.Location = new System.Drawing.Point(465, 99);
			this.Btn_BurnFinish.Name = "Btn_BurnFinish";
			this.Btn_BurnFinish.Size = new System.Drawing.Size(76, 22);
			this.Btn_BurnFinish.TabIndex = 3;
			this.Btn_BurnFinish.Text = "Burn Finish";
			this.Btn_BurnFinish.UseVisualStyleBackColor = true;
			this.Btn_BurnFinish.Click += new System.EventHandler(this.Btn_BurnFinish_Click);
			this.Btn_Abort.Location = new System.Drawing.Point(465, 70);
			this.Btn_Abort.Name = "Btn_Abort";
			this.Btn_Abort.Size = new System.Drawing.Size(76, 22);
			this.Btn_Abort.TabIndex = 3;
			this.Btn_Abort.Text = "Burn Abort";
			this.Btn_Abort.UseVisualStyleBackColor = true;
			this.Btn_Abort.Click += new System.EventHandler(this.Btn_Abort_Click);
			this.Btn_BlankCD.Location = new System.Drawing.Point(340, 63);
			this.Btn_BlankCD.Name = "Btn_BlankCD";
			this.Btn_BlankCD.Size = new System.Drawing.Size(106, 22);
			this.Btn_BlankCD.TabIndex = 3;
			this.Btn_BlankCD.Text = "Insert Blank CD";
			this.Btn_BlankCD.UseVisualStyleBackColor = true;
			this.Btn_BlankCD.Click += new System.EventHandler(this.Btn_BlankCD_Click);
			this.Btn_BlankDisc.Location = new System.Drawing.Point(340, 92);
			this.Btn_BlankDisc.Name = "Btn_BlankDisc";
			this.Btn_BlankDisc.Size = new System.Drawing.Size(106, 22);
			this.Btn_BlankDisc.TabIndex = 3;
			this.Btn_BlankDisc.Text = "Insert Blank Disc";
			this.Btn_BlankDisc.UseVisualStyleBackColor = true;
			this.Btn_BlankDisc.Click += new System.EventHandler(this.Btn_BlankDisc_Click);
			this.Btn_Admin.Location = new System.Drawing.Point(83, 17);
			this.Btn_Admin.Name = "Btn_Admin";
			this.Btn_Admin.Size = new System.Drawing.Size(80, 22);
			this.Btn_Admin.TabIndex = 4;
			this.Btn_Admin.Text = "Admin Only";
			this.Btn_Admin.UseVisualStyleBackColor = true;
			this.Btn_Admin.Click += new System.EventHandler(this.Btn_Admin_Click);
			this.Btn_MultiUser.Location = new System.Drawing.Point(178, 17);
			this.Btn_MultiUser.Name = "Btn_MultiUser";
			this.Btn_MultiUser.Size = new System.Drawing.Size(106, 22);
			this.Btn_MultiUser.TabIndex = 4;
			this.Btn_MultiUser.Text = "Forbid MultiUser";
			this.Btn_MultiUser.UseVisualStyleBackColor = true;
			this.Btn_MultiUser.Click += new System.EventHandler(this.Btn_MultiUser_Click);
			this.pictureBox1.BackColor = System.Drawing.Color.Black;
			this.pictureBox1.Location = new System.Drawing.Point(6, 56);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(566, 1);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			this.pictureBox2.BackColor = System.Drawing.Color.Black;
			this.pictureBox2.Location = new System.Drawing.Point(6, 186);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(545, 1);
			this.pictureBox2.TabIndex = 5;
			this.pictureBox2.TabStop = false;
			this.label1.AutoSize = true;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 15);
			this.label1.TabIndex = 6;
			this.label1.Text = "Start up";
			this.label2.AutoSize = true;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(6, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(86, 15);
			this.label2.TabIndex = 6;
			this.label2.Text = "Burning Process";
			this.pictureBox3.BackColor = System.Drawing.Color.Black;
			this.pictureBox3.Location = new System.Drawing.Point(10, 10);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(566, 1);
			this.pictureBox3.TabIndex = 5;
			this.pictureBox3.TabStop = false;
			this.label3.AutoSize = true;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Location = new System.Drawing.Point(6, 186);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(87, 15);
			this.label3.TabIndex = 6;
			this.label3.Text = "Restore Process";
			this.Btn_EnterPW.Location = new System.Drawing.Point(12, 215);
			this.Btn_EnterPW.Name = "Btn_EnterPW";
			this.Btn_EnterPW.Size = new System.Drawing.Size(95, 22);
			this.Btn_EnterPW.TabIndex = 7;
			this.Btn_EnterPW.Text = "Enter Password";
			this.Btn_EnterPW.UseVisualStyleBackColor = true;
			this.Btn_EnterPW.Click += new System.EventHandler(this.Btn_EnterPW_Click);
			this.Btn_AskUserReboot.Location = new System.Drawing.Point(232, 215);
			this.Btn_AskUserReboot.Name = "Btn_AskUserReboot";
			this.Btn_AskUserReboot.Size = new System.Drawing.Size(106, 22);
			this.Btn_AskUserReboot.TabIndex = 8;
			this.Btn_AskUserReboot.Text = "Ask User Reboot";
			this.Btn_AskUserReboot.UseVisualStyleBackColor = true;
			this.Btn_AskUserReboot.Click += new System.EventHandler(this.Btn_AskUserReboot_Click);
			this.Btn_PartInfo.Location = new System.Drawing.Point(347, 215);
			this.Btn_PartInfo.Name = "Btn_PartInfo";
			this.Btn_PartInfo.Size = new System.Drawing.Size(83, 22);
			this.Btn_PartInfo.TabIndex = 8;
			this.Btn_PartInfo.Text = "Partition Info.";
			this.Btn_PartInfo.UseVisualStyleBackColor = true;
			this.Btn_PartInfo.Click += new System.EventHandler(this.Btn_PartInfo_Click);
			this.Btn_ACPower.Location = new System.Drawing.Point(347, 244);
			this.Btn_ACPower.Name = "Btn_ACPower";
			this.Btn_ACPower.Size = new System.Drawing.Size(83, 22);
			this.Btn_ACPower.TabIndex = 9;
			this.Btn_ACPower.Text = "Plug AC";
			this.Btn_ACPower.UseVisualStyleBackColor = true;
			this.Btn_ACPower.Click += new System.EventHandler(this.Btn_ACPower_Click);
			this.Btn_HidPartValid.Location = new System.Drawing.Point(12, 140);
			this.Btn_HidPartValid.Name = "Btn_HidPartValid";
			this.Btn_HidPartValid.Size = new System.Drawing.Size(213, 22);
			this.Btn_HidPartValid.TabIndex = 9;
			this.Btn_HidPartValid.Text = "HidPart inValid Backup";
			this.Btn_HidPartValid.UseVisualStyleBackColor = true;
			this.Btn_HidPartValid.Click += new System.EventHandler(this.Btn_HidPartValid_Click);
			this.Btn_ProgressApp.Location = new System.Drawing.Point(94, 80);
			this.Btn_ProgressApp.Name = "Btn_ProgressApp";
			this.Btn_ProgressApp.Size = new System.Drawing.Size(130, 22);
			this.Btn_ProgressApp.TabIndex = 2;
			this.Btn_ProgressApp.Text = "Burning Progress App";
			this.Btn_ProgressApp.UseVisualStyleBackColor = true;
			this.Btn_ProgressApp.Click += new System.EventHandler(this.Btn_ProgressApp_Click);
			this.Btn_BurnFailedCD.Location = new System.Drawing.Point(232, 92);
			this.Btn_BurnFailedCD.Name = "Btn_BurnFailedCD";
			this.Btn_BurnFailedCD.Size = new System.Drawing.Size(96, 22);
			this.Btn_BurnFailedCD.TabIndex = 10;
			this.Btn_BurnFailedCD.Text = "Burn Failed CD";
			this.Btn_BurnFailedCD.UseVisualStyleBackColor = true;
			this.Btn_BurnFailedCD.Click += new System.EventHandler(this.Btn_BurnFailedCD_Click);
			this.Btn_UnsupportedDisc.Location = new System.Drawing.Point(340, 122);
			this.Btn_UnsupportedDisc.Name = "Btn_UnsupportedDisc";
			this.Btn_UnsupportedDisc.Size = new System.Drawing.Size(106, 22);
			this.Btn_UnsupportedDisc.TabIndex = 11;
			this.Btn_UnsupportedDisc.Text = "Unsupported Disc";
			this.Btn_UnsupportedDisc.UseVisualStyleBackColor = true;
			this.Btn_UnsupportedDisc.Click += new System.EventHandler(this.Btn_UnsupportedDisc_Click);
			this.Btn_PWIncorrect.Location = new System.Drawing.Point(114, 215);
			this.Btn_PWIncorrect.Name = "Btn_PWIncorrect";
			this.Btn_PWIncorrect.Size = new System.Drawing.Size(111, 22);
			this.Btn_PWIncorrect.TabIndex = 12;
			this.Btn_PWIncorrect.Text = "Password Incorrect";
			this.Btn_PWIncorrect.UseVisualStyleBackColor = true;
			this.Btn_PWIncorrect.Click += new System.EventHandler(this.Btn_PWIncorrect_Click);
			this.Btn_SWCDMissing.Location = new System.Drawing.Point(232, 244);
			this.Btn_SWCDMissing.Name = "Btn_SWCDMissing";
			this.Btn_SWCDMissing.Size = new System.Drawing.Size(106, 22);
			this.Btn_SWCDMissing.TabIndex = 13;
			this.Btn_SWCDMissing.Text = "SWCD Missing";
			this.Btn_SWCDMissing.UseVisualStyleBackColor = true;
			this.Btn_SWCDMissing.Click += new System.EventHandler(this.Btn_SWCDMissing_Click);
			this.Btn_VerifyFailed.Location = new System.Drawing.Point(232, 122);
			this.Btn_VerifyFailed.Name = "Btn_VerifyFailed";
			this.Btn_VerifyFailed.Size = new System.Drawing.Size(96, 22);
			this.Btn_VerifyFailed.TabIndex = 14;
			this.Btn_VerifyFailed.Text = "Verify Failed";
			this.Btn_VerifyFailed.UseVisualStyleBackColor = true;
			this.Btn_VerifyFailed.Click += new System.EventHandler(this.Btn_VerifyFailed_Click);
			this.Btn_SWCDImcompleted.Location = new System.Drawing.Point(340, 150);
			this.Btn_SWCDImcompleted.Name = "Btn_SWCDImcompleted";
			this.Btn_SWCDImcompleted.Size = new System.Drawing.Size(113, 22);
			this.Btn_SWCDImcompleted.TabIndex = 15;
			this.Btn_SWCDImcompleted.Text = "SWCD Imcompleted";
			this.Btn_SWCDImcompleted.UseVisualStyleBackColor = true;
			this.Btn_SWCDImcompleted.Click += new System.EventHandler(this.Btn_SWCDImcompleted_Click);
			this.Btn_HidPartValid_R.Location = new System.Drawing.Point(12, 244);
			this.Btn_HidPartValid_R.Name = "Btn_HidPartValid_R";
			this.Btn_HidPartValid_R.Size = new System.Drawing.Size(213, 22);
			this.Btn_HidPartValid_R.TabIndex = 16;
			this.Btn_HidPartValid_R.Text = "HidPart inValid Restore";
			this.Btn_HidPartValid_R.UseVisualStyleBackColor = true;
			this.Btn_HidPartValid_R.Click += new System.EventHandler(this.Btn_HidPartValid_R_Click);
			this.button1.FlatAppearance.BorderSize = 0;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.button1.Image = (System.Drawing.Image)componentResourceManager.GetObject("button1.Image");
			this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button1.Location = new System.Drawing.Point(0, 288);
			this.button1.Margin = new System.Windows.Forms.Padding(0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(568, 175);
			this.button1.TabIndex = 18;
			this.button1.Text = componentResourceManager.GetString("button1.Text");
			this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.button1.UseVisualStyleBackColor = true;
			this.Btn_OpenBusyBar.Location = new System.Drawing.Point(452, 215);
			this.Btn_OpenBusyBar.Name = "Btn_OpenBusyBar";
			this.Btn_OpenBusyBar.Size = new System.Drawing.Size(88, 23);
			this.Btn_OpenBusyBar.TabIndex = 19;
			this.Btn_OpenBusyBar.Text = "Open busy bar";
			this.Btn_OpenBusyBar.UseVisualStyleBackColor = true;
			this.Btn_OpenBusyBar.Click += new System.EventHandler(this.Btn_OpenBusyBar_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.Controls.Add(this.Btn_OpenBusyBar);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.Btn_HidPartValid_R);
			base.Controls.Add(this.Btn_SWCDImcompleted);
			base.Controls.Add(this.Btn_VerifyFailed);
			base.Controls.Add(this.Btn_SWCDMissing);
			base.Controls.Add(this.Btn_PWIncorrect);
			base.Controls.Add(this.Btn_UnsupportedDisc);
			base.Controls.Add(this.Btn_BurnFailedCD);
			base.Controls.Add(this.Btn_HidPartValid);
			base.Controls.Add(this.Btn_ACPower);
			base.Controls.Add(this.Btn_PartInfo);
			base.Controls.Add(this.Btn_AskUserReboot);
			base.Controls.Add(this.Btn_EnterPW);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.pictureBox2);
			base.Controls.Add(this.pictureBox3);
			base.Controls.Add(this.pictureBox1);
			base.Controls.Add(this.Btn_MultiUser);
			base.Controls.Add(this.Btn_Admin);
			base.Controls.Add(this.Btn_BlankDisc);
			base.Controls.Add(this.Btn_BlankCD);
			base.Controls.Add(this.Btn_Abort);
			base.Controls.Add(this.Btn_BurnFinish);
			base.Controls.Add(this.Btn_BurnSuc);
			base.Controls.Add(this.Btn_BurnFailed);
			base.Controls.Add(this.Btn_ProgressApp);
			base.Controls.Add(this.Btn_ProgressFD);
			base.Controls.Add(this.Btn_BackupApp);
			base.Controls.Add(this.Btn_Backup);
			base.Name = "UserControl_TestUI";
			base.Size = new System.Drawing.Size(568, 463);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		/// <summary>
		/// The handle, brand and kernel handle are stored before InitializeComponent runs, and
		/// msgBox is built from the brand before any click can use it.
		/// </summary>
		public UserControl_TestUI(IntPtr uiHandle, CBrandBase baseBrand, int kernelHandle)
		{
			this.m_MainUIHandle = uiHandle;
			this.m_KernelHandle = kernelHandle;
			this.m_brandFn = baseBrand;
			this.msgBox = new eRYMessageBox(this.m_brandFn);
			base.AutoScaleMode = CommonFuncs.SetAutoScaleMode();
			this.InitializeComponent();
			// InitializeComponent sets AutoScaleMode to Dpi, so only this second call decides the
			// mode the control keeps.
			base.AutoScaleMode = CommonFuncs.SetAutoScaleMode();
		}
		/// <summary>
		/// Admin and MultiUser are the only notices whose caption is the brand title; the other
		/// message boxes take their caption from MyTextResource.
		/// </summary>
		private void Btn_Admin_Click(object sender, EventArgs e)
		{
			this.szCaption = this.m_brandFn.m_szTitle;
			this.szDesc = MyTextResource.OnlyAdminUser;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.INFORMATION, MESSAGEBOX_BUTTON.MB_OK);
		}
		private void Btn_MultiUser_Click(object sender, EventArgs e)
		{
			// Building a separate box here leaves the shared msgBox at its default size for the
			// other handlers.
			eRYMessageBox eRYMessageBox = new eRYMessageBox(MESSAGEBOX_SIZE.LARGE, this.m_brandFn);
			this.szCaption = this.m_brandFn.m_szTitle;
			this.szDesc = MyTextResource.ForbidMultiUser;
			// The brand object rewrites the product wording in the text before it is shown, so the
			// notice matches the active brand.
			this.szDesc = this.m_brandFn.ReplaceAcereRecoveryWording(this.szDesc);
			eRYMessageBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.INFORMATION, MESSAGEBOX_BUTTON.MB_OK);
		}
		private void Btn_Backup_Click(object sender, EventArgs e)
		{
			// All PostMessage buttons send the same message and wParam, and only lParam picks the
			// screen: 0 Backup FD, 1 Backup App, 2 Progress FD, 3 Progress App, 4 Enter Password.
			// PostMessage returns before the main UI handles the message.
			eRyImport.PostMessage(this.m_MainUIHandle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, 0);
		}
		private void Btn_BackupApp_Click(object sender, EventArgs e)
		{
			eRyImport.PostMessage(this.m_MainUIHandle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, 1);
		}
		private void Btn_ProgressApp_Click(object sender, EventArgs e)
		{
			eRyImport.PostMessage(this.m_MainUIHandle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, 3);
		}
		private void Btn_ProgressFD_Click(object sender, EventArgs e)
		{
			eRyImport.PostMessage(this.m_MainUIHandle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, 2);
		}
		private void Btn_BurnFailed_Click(object sender, EventArgs e)
		{
			// A one-entry sample disc list is enough to fill the dialog's disc field.
			string[] disk_Array = new string[]
			{
				"Test"
			};
			// The flag true gives the Burn Failed screen; Btn_VerifyFailed_Click passes false to
			// the same dialog.
			Dlg_BurnError dlg_BurnError = new Dlg_BurnError(disk_Array, true, this.m_brandFn);
			// Burn Failed, Burn Failed CD and Verify Failed all receive the same fixed code 517,
			// so the three error screens can be compared with identical input.
			dlg_BurnError.SetErrorCodeValue(517);
			dlg_BurnError.ShowDialog(this);
			// A form shown with ShowDialog is only hidden when it closes, not disposed, so each
			// dialog handler disposes it explicitly to free its window handle and controls.
			dlg_BurnError.Dispose();
		}
		private void Btn_BurnFailedCD_Click(object sender, EventArgs e)
		{
			string[] disk_Array = new string[]
			{
				"Test"
			};
			// The CD variant is a separate dialog class but takes the same sample list, flag and
			// brand as Dlg_BurnError.
			Dlg_BurnErrorCD dlg_BurnErrorCD = new Dlg_BurnErrorCD(disk_Array, true, this.m_brandFn);
			dlg_BurnErrorCD.SetErrorCodeValue(517);
			dlg_BurnErrorCD.ShowDialog(this);
			dlg_BurnErrorCD.Dispose();
		}
		private void Btn_BurnSuc_Click(object sender, EventArgs e)
		{
			// Unlike the error dialogs, this one receives no error code, only the fixed
			// constructor arguments.
			Dlg_DiscFinish dlg_DiscFinish = new Dlg_DiscFinish(3, BURN_FUNC_ENUM.BURN_BACKUP, this.m_brandFn);
			dlg_DiscFinish.ShowDialog(this);
			dlg_DiscFinish.Dispose();
		}
		private void Btn_BlankCD_Click(object sender, EventArgs e)
		{
			this.szCaption = MyTextResource.InsertCD;
			this.szDesc = MyTextResource.InsertCD_Description;
			// Blank CD, Blank Disc and Unsupported Disc all use a warning icon with Retry and
			// Cancel, so the shared box shows two buttons for them.
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.WARNING, MESSAGEBOX_BUTTON.MB_RETRYCANCEL);
		}
		private void Btn_BlankDisc_Click(object sender, EventArgs e)
		{
			this.szCaption = MyTextResource.InsertCDDVD;
			this.szDesc = MyTextResource.InsertCDDVD_Description;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.WARNING, MESSAGEBOX_BUTTON.MB_RETRYCANCEL);
		}
		private void Btn_UnsupportedDisc_Click(object sender, EventArgs e)
		{
			// Shares its caption with Btn_BlankDisc_Click and differs from it only in the
			// description text.
			this.szCaption = MyTextResource.InsertCDDVD;
			this.szDesc = MyTextResource.UnsupportedDisc;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.WARNING, MESSAGEBOX_BUTTON.MB_RETRYCANCEL);
		}
		private void Btn_Abort_Click(object sender, EventArgs e)
		{
			this.szCaption = MyTextResource.Abort;
			this.szDesc = MyTextResource.Abort_Description;
			// The only notice with a question icon and Yes/No buttons; the result is not read, so
			// either answer just closes the box.
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.QUESTION, MESSAGEBOX_BUTTON.MB_YESNO);
		}
		private void Btn_BurnFinish_Click(object sender, EventArgs e)
		{
			// Shown with the same owner-and-dispose pattern as the other dialogs; only the
			// constructor arguments are sample values.
			Dlg_BurnSuccess dlg_BurnSuccess = new Dlg_BurnSuccess(1, true, this.m_brandFn);
			dlg_BurnSuccess.ShowDialog(this);
			dlg_BurnSuccess.Dispose();
		}
		private void Btn_EnterPW_Click(object sender, EventArgs e)
		{
			eRyImport.PostMessage(this.m_MainUIHandle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, 4);
		}
		private void Btn_HidPartValid_Click(object sender, EventArgs e)
		{
			this.szCaption = MyTextResource.Notice;
			this.szDesc = MyTextResource.Hidden_Part_Invalid_Backup;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.WARNING, MESSAGEBOX_BUTTON.MB_OK);
		}
		private void Btn_ACPower_Click(object sender, EventArgs e)
		{
			// Hidden partition, AC power, SWCD missing and SWCD incomplete notices share the
			// Notice caption, a warning icon and a single OK button.
			this.szCaption = MyTextResource.Notice;
			this.szDesc = MyTextResource.AC_Warning;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.WARNING, MESSAGEBOX_BUTTON.MB_OK);
		}
		private void Btn_AskUserReboot_Click(object sender, EventArgs e)
		{
			Dlg_ConfirmRestore dlg_ConfirmRestore = new Dlg_ConfirmRestore(this.m_brandFn);
			// Unlike the other dialogs, no owner is passed, so WinForms makes the currently active
			// window the owner.
			dlg_ConfirmRestore.ShowDialog();
			dlg_ConfirmRestore.Dispose();
		}
		private void Btn_PartInfo_Click(object sender, EventArgs e)
		{
			// This is the only handler that needs the kernel handle passed to the constructor.
			Dlg_RestorePartitionInfo dlg_RestorePartitionInfo = new Dlg_RestorePartitionInfo(this.m_KernelHandle, this.m_brandFn);
			dlg_RestorePartitionInfo.ShowDialog(this);
			dlg_RestorePartitionInfo.Dispose();
		}
		private void Btn_PWIncorrect_Click(object sender, EventArgs e)
		{
			// This notice uses an information icon rather than a warning, matching the Admin and
			// MultiUser notices.
			this.szCaption = MyTextResource.WrongPassword;
			this.szDesc = MyTextResource.PasswordIsIncorrect;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.INFORMATION, MESSAGEBOX_BUTTON.MB_OK);
		}
		private void Btn_SWCDMissing_Click(object sender, EventArgs e)
		{
			this.szCaption = MyTextResource.Notice;
			this.szDesc = MyTextResource.SWCD_Missing;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.WARNING, MESSAGEBOX_BUTTON.MB_OK);
		}
		private void Btn_VerifyFailed_Click(object sender, EventArgs e)
		{
			string[] disk_Array = new string[]
			{
				"Test"
			};
			// The Verify Failed button reuses Dlg_BurnError. The second argument is false here and
			// true for Burn Failed, so that flag is all that separates the two screens.
			Dlg_BurnError dlg_BurnError = new Dlg_BurnError(disk_Array, false, this.m_brandFn);
			dlg_BurnError.SetErrorCodeValue(517);
			dlg_BurnError.ShowDialog(this);
			dlg_BurnError.Dispose();
		}
		private void Btn_SWCDImcompleted_Click(object sender, EventArgs e)
		{
			this.szCaption = MyTextResource.Notice;
			this.szDesc = MyTextResource.SWCD_Impmpleted;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.WARNING, MESSAGEBOX_BUTTON.MB_OK);
		}
		private void Btn_HidPartValid_R_Click(object sender, EventArgs e)
		{
			this.szCaption = MyTextResource.Notice;
			// Same text source pattern as Btn_HidPartValid_Click; only the resource string differs
			// between the backup and restore versions.
			this.szDesc = MyTextResource.Hidden_Part_Invalid_Restore;
			this.msgBox.ShowMessage(this.szDesc, this.szCaption, MESSAGEBOX_ICON.WARNING, MESSAGEBOX_BUTTON.MB_OK);
		}
		private void Btn_OpenBusyBar_Click(object sender, EventArgs e)
		{
		}
	}
}

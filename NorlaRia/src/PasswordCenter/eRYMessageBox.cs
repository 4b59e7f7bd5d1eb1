/*
 * Shows a modal message with a system icon, wrapped text and a row of answer buttons, and returns
 * the answer. ShowMessage fills in the caption, text and icon, scales the font by the brand,
 * rebuilds the buttons and then sizes the form around the measured text before ShowDialog blocks.
 * The answer is kept in m_Result. AddButtons presets it to the answer for closing without a
 * button, and Button_Click overwrites it from the clicked button's Tag before closing, so
 * ShowMessage reads it only after ShowDialog returns.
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
    /// The UI's message box. ShowMessage shows the caller's text and caption with the icon and the
    /// buttons the caller names, and returns the answer of the button the user clicked. One object
    /// can show several messages in turn; the buttons are built again for each call.
    /// </summary>
    public class eRYMessageBox : Form
    {
        /// <summary>
        /// Wrap width of the message in pixels. The label starts at x 68, so the text ends at 388
        /// with the normal width and at 528 with the large one.
        /// </summary>
        private const int NORMAL_TEXT_WIDTH = 320;
        private const int LARGE_TEXT_WIDTH = 460;

        private CBrandBase m_brandFn = null;
        /// <summary>
        /// Only the MESSAGEBOX_SIZE constructors change this value, and SetLayout uses it on every
        /// ShowMessage, so one object keeps its width for every message it shows.
        /// </summary>
        private int m_nTextWidth = NORMAL_TEXT_WIDTH;
        private MESSAGE_DIALOG_RESULT m_Result;

        private PictureBox pictureBox_Icon;
        private Label label_Message;
        private FlowLayoutPanel panel_Buttons;

        public eRYMessageBox()
        {
            InitializeComponent();
        }

        public eRYMessageBox(CBrandBase brandFn)
            : this()
        {
            m_brandFn = brandFn;
        }

        public eRYMessageBox(MESSAGEBOX_SIZE boxSize)
            : this()
        {
            if (boxSize == MESSAGEBOX_SIZE.LARGE)
            {
                m_nTextWidth = LARGE_TEXT_WIDTH;
            }
        }

        /// <summary>
        /// Calls the size constructor, which calls the parameterless one, so InitializeComponent
        /// runs only once.
        /// </summary>
        public eRYMessageBox(MESSAGEBOX_SIZE boxSize, CBrandBase brandFn)
            : this(boxSize)
        {
            m_brandFn = brandFn;
        }

        /// <summary>
        /// Shows the message modally and returns the answer of the clicked button. Closing the box
        /// without a button gives the answer of its Cancel button, or of its only button (OK), or
        /// No for a Yes/No box.
        /// </summary>
        public MESSAGE_DIALOG_RESULT ShowMessage(string text, string caption, MESSAGEBOX_ICON icon, MESSAGEBOX_BUTTON button)
        {
            this.Text = caption;
            label_Message.Text = text;
            Icon boxIcon = GetIcon(icon);
            pictureBox_Icon.Image = (boxIcon == null) ? null : boxIcon.ToBitmap();

            // SetLayout must come last, because it measures the text in the scaled font and reads
            // the preferred width of the button panel after the buttons are built.
            SetUIStyle();
            AddButtons(button);
            SetLayout();

            this.ShowDialog();
            return m_Result;
        }

        private static Icon GetIcon(MESSAGEBOX_ICON icon)
        {
            if (icon == MESSAGEBOX_ICON.NONE)
            {
                return null;
            }
            // Several members of the enum map to the same system icon. Any value not matched here
            // gets the Information icon, and NONE gives no image.
            if (icon == MESSAGEBOX_ICON.MB_ERROR || icon == MESSAGEBOX_ICON.WIN_ERROR || icon == MESSAGEBOX_ICON.Error)
            {
                return SystemIcons.Error;
            }
            if (icon == MESSAGEBOX_ICON.MB_ICON_EXCLAMATION || icon == MESSAGEBOX_ICON.MB_ICONWARNING ||
                icon == MESSAGEBOX_ICON.WARNING || icon == MESSAGEBOX_ICON.ICON_WARNING)
            {
                return SystemIcons.Warning;
            }
            if (icon == MESSAGEBOX_ICON.QUESTION)
            {
                return SystemIcons.Question;
            }
            return SystemIcons.Information;
        }

        /// <summary>
        /// Builds the buttons of the named set, left to right as Windows orders them, and sets the
        /// answer that closing the box without a button gives.
        /// </summary>
        private void AddButtons(MESSAGEBOX_BUTTON button)
        {
            // The last call's buttons are removed and the accept and cancel buttons are reset, so
            // nothing from the previous message carries over.
            panel_Buttons.Controls.Clear();
            this.AcceptButton = null;
            this.CancelButton = null;

            if (button == MESSAGEBOX_BUTTON.MB_YESNOCANCEL)
            {
                AddButton(MyTextResource.Yes, MESSAGE_DIALOG_RESULT.RESULT_YES);
                AddButton(MyTextResource.No, MESSAGE_DIALOG_RESULT.No);
                // As the CancelButton, Cancel also answers Escape. The preset m_Result makes the
                // close box give the same answer.
                this.CancelButton = AddButton(MyTextResource.Cancel, MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL);
                m_Result = MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL;
            }
            else if (button == MESSAGEBOX_BUTTON.MB_YESNO || button == MESSAGEBOX_BUTTON.BTN_YESNO)
            {
                AddButton(MyTextResource.Yes, MESSAGE_DIALOG_RESULT.RESULT_YES);
                AddButton(MyTextResource.No, MESSAGE_DIALOG_RESULT.No);
                // No CancelButton is set for this set, so only the close box gives the preset No.
                m_Result = MESSAGE_DIALOG_RESULT.No;
            }
            else if (button == MESSAGEBOX_BUTTON.MB_OKCANCEL)
            {
                AddButton(MyTextResource.OK, MESSAGE_DIALOG_RESULT.MB_OUT_OK);
                this.CancelButton = AddButton(MyTextResource.Cancel, MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL);
                m_Result = MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL;
            }
            else if (button == MESSAGEBOX_BUTTON.MB_RETRYCANCEL)
            {
                AddButton(MyTextResource.Retry, MESSAGE_DIALOG_RESULT.MB_OUT_RETRY);
                this.CancelButton = AddButton(MyTextResource.Cancel, MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL);
                m_Result = MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL;
            }
            else
            {
                // The single OK button is both the cancel button and, below, the accept button, so
                // Enter, Escape and the close box all answer OK.
                this.CancelButton = AddButton(MyTextResource.OK, MESSAGE_DIALOG_RESULT.MB_OUT_OK);
                m_Result = MESSAGE_DIALOG_RESULT.MB_OUT_OK;
            }
            // Controls[0] is the leftmost button (Yes, OK or Retry), which Enter then clicks.
            // Every branch adds at least one button, so this index exists.
            this.AcceptButton = (IButtonControl)panel_Buttons.Controls[0];
        }

        private Button AddButton(string text, MESSAGE_DIALOG_RESULT result)
        {
            Button btn = new Button();
            btn.Text = text;
            // Button_Click reads the answer back from Tag.
            btn.Tag = result;
            btn.Size = new Size(80, 26);
            // Each button takes 86 pixels of the row: 80 pixels wide plus a 6-pixel left margin.
            btn.Margin = new Padding(6, 0, 0, 0);
            btn.UseVisualStyleBackColor = true;
            if (m_brandFn != null)
            {
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderColor = m_brandFn.m_colorBrand;
                btn.Font = CommonFuncs.ChangeFontSize(btn.Font, m_brandFn.fOS_DPIRateValue);
            }
            btn.Click += new EventHandler(this.Button_Click);
            panel_Buttons.Controls.Add(btn);
            return btn;
        }

        private void Button_Click(object sender, EventArgs e)
        {
            m_Result = (MESSAGE_DIALOG_RESULT)((Button)sender).Tag;
            this.Close();
        }

        /// <summary>
        /// The brand gives the font scaling; without a brand (before the brand is known) the box
        /// keeps the default font.
        /// </summary>
        private void SetUIStyle()
        {
            if (m_brandFn == null)
            {
                return;
            }
            // The font is scaled from the form's font rather than the label's current font, so
            // showing several messages does not scale it more than once.
            label_Message.Font = CommonFuncs.ChangeFontSize(this.Font, m_brandFn.fOS_DPIRateValue);
        }

        /// <summary>
        /// The text is wrapped at the box's text width; the box grows to the text's height.
        /// </summary>
        private void SetLayout()
        {
            Size textSize = TextRenderer.MeasureText(label_Message.Text, label_Message.Font,
                new Size(m_nTextWidth, 0), TextFormatFlags.WordBreak);
            // The height is measured at the fixed wrap width, plus 4 pixels of slack. For example,
            // text measuring 45 pixels high gives a 49-pixel label.
            label_Message.Size = new Size(m_nTextWidth, textSize.Height + 4);

            int nContentHeight = Math.Max(label_Message.Height, pictureBox_Icon.Height);
            int nButtonsWidth = panel_Buttons.PreferredSize.Width;
            // With the normal width and two buttons (172 pixels), the client width is max(388 +
            // 20, 172 + 40) = 408.
            int nClientWidth = Math.Max(label_Message.Right + 20, nButtonsWidth + 40);

            panel_Buttons.Size = new Size(nButtonsWidth, panel_Buttons.PreferredSize.Height);
            // The buttons are right-aligned with a 20-pixel margin, 20 pixels below the taller of
            // the text and the 32-pixel icon, both of which start at y 20.
            panel_Buttons.Location = new Point(nClientWidth - nButtonsWidth - 20, 20 + nContentHeight + 20);
            this.ClientSize = new Size(nClientWidth, panel_Buttons.Bottom + 14);
        }

        private void InitializeComponent()
        {
            this.pictureBox_Icon = new System.Windows.Forms.PictureBox();
            this.label_Message = new System.Windows.Forms.Label();
            this.panel_Buttons = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox_Icon
            // 
            this.pictureBox_Icon.Location = new System.Drawing.Point(20, 20);
            this.pictureBox_Icon.Name = "pictureBox_Icon";
            this.pictureBox_Icon.Size = new System.Drawing.Size(32, 32);
            this.pictureBox_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_Icon.TabStop = false;
            // 
            // label_Message
            // 
            this.label_Message.Location = new System.Drawing.Point(68, 20);
            this.label_Message.Name = "label_Message";
            this.label_Message.Size = new System.Drawing.Size(NORMAL_TEXT_WIDTH, 32);
            // 
            // panel_Buttons
            // 
            this.panel_Buttons.AutoSize = true;
            this.panel_Buttons.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
            this.panel_Buttons.Name = "panel_Buttons";
            this.panel_Buttons.WrapContents = false;
            // 
            // eRYMessageBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(420, 120);
            this.Controls.Add(this.pictureBox_Icon);
            this.Controls.Add(this.label_Message);
            this.Controls.Add(this.panel_Buttons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "eRYMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Icon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Checks that eRYMessageBox.ShowMessage returns the answer of the button clicked within the button
 * set the caller asked for, and No when a Yes/No box is closed without any button. Each test hooks
 * Shown, which fires once the modal box is up. There it clicks a button found by its localized
 * text, or closes the box, so ShowMessage returns with no person at the screen.
 */
using System.Windows.Forms;
using AlririoLib.ENUM;
using AlririoLib.TextResource;
using PasswordCenter;
using Xunit;

namespace NorlaRia.Tests
{
    /// <summary>
    /// eRYMessageBox: the answer ShowMessage returns is the one of the button the user clicked in
    /// the button set the caller named (Dlg_BurnErrorCD closes only on No of Yes/No/Cancel,
    /// Dlg_DiscFinish and the Settings page act only on Yes, MainForm stops on Cancel of OK/Cancel).
    /// </summary>
    public class PasswordCenterTests
    {
        /// <summary>
        /// Each row pairs a button set and a clicked button with the result expected for it.
        /// Yes/No/Cancel is tried through both its No and its Yes buttons.
        /// </summary>
        [Theory]
        [InlineData(MESSAGEBOX_BUTTON.MB_YESNOCANCEL, "No", MESSAGE_DIALOG_RESULT.No)]
        [InlineData(MESSAGEBOX_BUTTON.MB_YESNOCANCEL, "Yes", MESSAGE_DIALOG_RESULT.RESULT_YES)]
        [InlineData(MESSAGEBOX_BUTTON.BTN_YESNO, "Yes", MESSAGE_DIALOG_RESULT.RESULT_YES)]
        [InlineData(MESSAGEBOX_BUTTON.MB_OKCANCEL, "Cancel", MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL)]
        [InlineData(MESSAGEBOX_BUTTON.MB_RETRYCANCEL, "Retry", MESSAGE_DIALOG_RESULT.MB_OUT_RETRY)]
        public void ShowMessage_ReturnsTheClickedButtonsAnswer(MESSAGEBOX_BUTTON buttons, string clicked, MESSAGE_DIALOG_RESULT expected)
        {
            eRYMessageBox box = new eRYMessageBox();
            // PerformClick runs inside ShowMessage's modal loop, so the click ends the box and
            // lets ShowMessage return the chosen result.
            box.Shown += (s, e) => FindButton(box, ButtonText(clicked)).PerformClick();

            Assert.Equal(expected, box.ShowMessage("text", "caption", MESSAGEBOX_ICON.QUESTION, buttons));
        }

        [Fact]
        public void ShowMessage_ClosedWithoutAButton_AnswersNoForYesNo()
        {
            eRYMessageBox box = new eRYMessageBox();
            // Closing the box from Shown means no button is pressed at all, which is the case this
            // test checks.
            box.Shown += (s, e) => box.Close();

            Assert.Equal(MESSAGE_DIALOG_RESULT.No, box.ShowMessage("text", "caption", MESSAGEBOX_ICON.QUESTION, MESSAGEBOX_BUTTON.MB_YESNO));
        }

        /// <summary>
        /// Buttons are found by the text they show, so the short name is mapped to MyTextResource's
        /// text. Any name not listed maps to Cancel.
        /// </summary>
        private static string ButtonText(string name)
        {
            switch (name)
            {
                case "Yes": return MyTextResource.Yes;
                case "No": return MyTextResource.No;
                case "Retry": return MyTextResource.Retry;
                case "OK": return MyTextResource.OK;
                default: return MyTextResource.Cancel;
            }
        }

        /// <summary>
        /// Searches depth-first: a Button is compared itself, and any other control is searched
        /// through its children. Returns null when no button has the text.
        /// </summary>
        private static Button FindButton(Control parent, string text)
        {
            foreach (Control ctrl in parent.Controls)
            {
                Button btn = (ctrl as Button) ?? FindButton(ctrl, text);
                if (btn != null && btn.Text == text)
                {
                    return btn;
                }
            }
            return null;
        }
    }
}

/*
 * Drives NorlaRia's MainForm, its panels and its dialogs on the test thread. Engine replies are
 * fed in by calling each control's WndProc directly, and modal dialogs are answered by a WinForms
 * timer that ticks inside their message loops. Recorder windows receive what the UI posts to the
 * engine or to the main window, so tests can assert on message order and counts. Pump spins the
 * message loop until a condition holds or 20 seconds pass. The X11 imports place a side-docked
 * taskbar window, and the last test runs the program in a second AppDomain while this thread holds
 * its mutex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using AlririoLib.Brand_Class;
using AlririoLib.ENUM;
using NorlaRia;
using PasswordCenter;
using Xunit;

namespace NorlaRia.Tests
{
    /// <summary>
    /// MainForm and its panels as Program joins them. Messages the UI posts to itself go through the
    /// Win32 stand-in; the engine's replies (another process) are handed to the window that waits for
    /// them, in the engine's format.
    /// </summary>
    public class UiFlowTests
    {
        /// <summary>
        /// WM_COPYDATA is the Win32 value. Recorder keeps messages in the 1524–1531 range, and
        /// 1527, not named here, appears as a literal in the dual-load assertion.
        /// </summary>
        private const int WM_COPYDATA = 0x4A, SYSTEMINFO_MSG = 1524, SYSTEMINFO_MODULE_MSG = 1525, BURN_MSG = 1528,
            UISELF = 1529, BURN_MODULE_MSG = 1530, OTHER_MSG = 1531;

        /// <summary>
        /// Follows one disc job through MainForm: Backup panel, drive page, burn, progress page,
        /// then the next-disc dialog. Modal dialogs that appear on the way are answered by the
        /// timer.
        /// </summary>
        [Fact]
        public void DriversDiscJob_GoesFromBackupPanelThroughDrivePageAndBurnToNextDiscDialog()
        {
            MainForm form = NewMainForm();
            bool nextDiscAsked = false;
            // A WinForms timer ticks only while a message loop runs on this thread: inside Pump,
            // DoEvents or a modal dialog's loop. That lets it act as the user for dialogs that
            // block the test code until they close.
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                // ToList copies the open forms first, because a click can close a form and change
                // Application.OpenForms while it is being enumerated.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open is Dlg_Waiting)
                        Deliver(open, SYSTEMINFO_MSG, 60022, IntPtr.Zero);     // kernel: software disc status
                    else if (open is eRYMessageBox)
                        Find<Button>(open, null).PerformClick();                // AC warning: OK
                    else if (open is Dlg_DiscFinish)
                    {
                        nextDiscAsked = true;
                        Find<Button>(open, "button_OK").PerformClick();
                    }
                }
            };
            user.Start();
            try
            {
                Find<Button>(form, "Btn_BackupApp").PerformClick();
                UserControl_SelectODD selectODD = null;
                // The lambda assigns selectODD as a side effect, so when Pump returns the variable
                // holds the visible drive panel.
                Pump(() => (selectODD = Panels<UserControl_SelectODD>(form).FirstOrDefault()) != null && selectODD.Visible);
                // Mono leaves the other forms disabled after a modal dialog that ends by Dispose
                // (Dlg_Waiting does); Windows enables them again.
                form.Enabled = true;

                // Holds two drive records separated by _&S#_, each with six fields separated by
                // _&E!_. The second record ends in CD_BURNER, and the assertion shows the page
                // selects that drive rather than the DVD_ROM listed first.
                Deliver(selectODD, WM_COPYDATA, SYSTEMINFO_MODULE_MSG, "0_&E!_ROM_&E!_d_&E!_D:_&E!_0_&E!_DVD_ROM_&S#_3_&E!_Stand-in_&E!_d_&E!_E:_&E!_1_&E!_CD_BURNER");
                Assert.Equal(ODD_ABILITY.CD_BURNER, selectODD.GetSelectedODDType());
                Find<Button>(selectODD, "Btn_Burn").PerformClick();
                Deliver(selectODD, BURN_MSG, 60209, (IntPtr)4);                  // kernel: the disc is burnable

                UserControl_BurningProgress progress = null;
                Pump(() => (progress = Panels<UserControl_BurningProgress>(form).FirstOrDefault()) != null && progress.Visible);
                // While the burn runs, MainForm's Backup navigation label is disabled.
                Assert.False(Find<Label>(form, "label_Backup").Enabled);
                // The lParam of a 60401 message becomes the progress bar's Value, as the 55 here
                // shows.
                Deliver(progress, BURN_MODULE_MSG, 60401, (IntPtr)55);
                Assert.Equal(55, Find<ProgressBar>(progress, "progressBar_Burn").Value);
                Deliver(progress, BURN_MODULE_MSG, 60406, (IntPtr)1);              // kernel: disc finished

                // Waits until the timer has seen Dlg_DiscFinish and clicked its OK button.
                Pump(() => nextDiscAsked);
                // A disc that finished normally leaves the progress page's error code at 0.
                Assert.Equal(0, progress.nErrorCode);
            }
            finally
            {
                user.Stop();
                // CloseMainForm unlocks the form first, because a form locked by a burn ignores
                // Close.
                CloseMainForm(form);
            }
        }

        /// <summary>
        /// Drives a UserControl_SelectODD by itself across two discs of a set. Recorder windows
        /// receive what the page posts to the engine (kernel) and to the main window (mainUI).
        /// </summary>
        [Fact]
        public void FactoryDiscSet_DrivePageMountsOnceActsOnOneReplyPerCheckAndEndsTheSetOnCancel()
        {
            Recorder kernel = new Recorder(), mainUI = new Recorder();
            // The engine's handle goes in as an int and the main window's as an IntPtr, so
            // everything the page posts lands in the two Recorders.
            UserControl_SelectODD selectODD = new UserControl_SelectODD(kernel.Handle.ToInt32(), mainUI.Handle, true, 0, 23, 0, CBrandBase.GetBrandFnObj(0));
            int boxes = 0;
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                eRYMessageBox box = Application.OpenForms.OfType<eRYMessageBox>().FirstOrDefault();
                if (box == null)
                    return;
                // The handler stops the timer while it works, because Deliver and PerformClick can
                // run nested message loops. In those loops the timer would tick again and handle
                // the same box twice.
                user.Stop();
                // On the first box a second reply arrives while the box is still open, and boxes
                // must still be 1 afterwards, so the page acts on one reply per check. Retry is
                // then clicked.
                if (++boxes == 1)
                {
                    Deliver(selectODD, BURN_MSG, 60209, (IntPtr)4100);          // kernel: second reply, raw DISC_ERROR_UNSUPPORT
                    ((Button)box.AcceptButton).PerformClick();                  // Retry
                }
                else
                    ((Button)box.CancelButton).PerformClick();                  // no next disc: Cancel
                user.Start();
            };
            user.Start();
            try
            {
                // The constructor has already set this text, before any message arrives.
                Assert.Equal("Discs needed: 2 (DVD+R: 3)", Find<Label>(selectODD, "label_DiscNeed").Text);
                Deliver(selectODD, WM_COPYDATA, SYSTEMINFO_MODULE_MSG, "3_&E!_Stand-in_&E!_d_&E!_E:_&E!_1_&E!_DVD_BURNER");
                Find<Button>(selectODD, "Btn_Burn").PerformClick();
                // The box this reply raises is modal, so Deliver returns only after the timer has
                // clicked Retry.
                Deliver(selectODD, BURN_MSG, 60209, (IntPtr)3);                  // kernel: not supported (first reply)
                Assert.Equal(1, boxes);
                Deliver(selectODD, BURN_MSG, 60209, (IntPtr)4);                  // kernel, after Retry: the disc is burnable
                // Each Recorder entry is {msg, wParam, lParam}. This waits for a 60204 message
                // with lParam 2 sent to the engine.
                Pump(() => kernel.Got.Any(m => m[1] == 60204 && m[2] == 2));
                // The main window must get 70000/2, the value on which MainForm shows the progress
                // page, exactly once.
                Assert.Single(mainUI.Got, m => m[1] == 70000 && m[2] == 2);
                // FindIndex gives -1 when nothing matches, hence the mount >= 0 check. The 60215/1
                // message must reach the engine before the first 60204/1.
                int mount = kernel.Got.FindIndex(m => m[1] == 60215 && m[2] == 1);
                Assert.True(mount >= 0 && mount < kernel.Got.FindIndex(m => m[1] == 60204 && m[2] == 1));

                // Next disc (MainForm, after Dlg_DiscFinish's OK): no disc, and the user cancels.
                selectODD.StartBurning(true);
                // The box this reply raises is the timer's second one, and the timer cancels it.
                Deliver(selectODD, BURN_MSG, 60209, (IntPtr)6);
                // Cancelling sends DIALOG_CANCEL to the main window through 70000.
                Pump(() => mainUI.Got.Any(m => m[1] == 70000 && m[2] == (int)FINISH_STATUS.DIALOG_CANCEL));
                Pump(() => kernel.Got.Any(m => m[0] == SYSTEMINFO_MSG && m[1] == 60013 && m[2] == 1));
                // Across both discs, 60215/1 was sent only once.
                Assert.Single(kernel.Got, m => m[1] == 60215 && m[2] == 1);
                // A 60215/0 message must be sent, and it must come before the first 60212.
                int unmount = kernel.Got.FindIndex(m => m[1] == 60215 && m[2] == 0);
                Assert.True(unmount >= 0 && unmount < kernel.Got.FindIndex(m => m[1] == 60212));
                // Exactly two boxes appeared: the Retry one on the first disc and the cancelled
                // one on the next.
                Assert.Equal(2, boxes);
            }
            finally
            {
                user.Stop();
                // The drive page and both Recorders are windows on this thread, and they are
                // disposed here whatever the outcome.
                selectODD.Dispose();
                kernel.Dispose();
                mainUI.Dispose();
            }
        }

        /// <summary>
        /// Sends MainForm its own UISELF messages and checks which panel becomes visible and what
        /// navigation allows. It also checks what the dual-load dialog posts to the engine.
        /// </summary>
        [Fact]
        public void UiSelfMessages_RouteToThePanelAndStateTheyName()
        {
            MainForm form = NewMainForm();
            try
            {
                // The restore page's OS choice on a dual-load computer, with the engine's answers
                // (first OS Win7 = 3, second OS XP = 1): both systems by name, the first chosen;
                // OK posts RESTORE_MSG / WP_RESTORE_DUAL_SELECT_OS with 2 for the second one.
                using (Recorder kernel = new Recorder())
                using (Dlg_DualLoadSelectOS dualLoad = new Dlg_DualLoadSelectOS(kernel.Handle.ToInt32(), 3, 1, CBrandBase.GetBrandFnObj(0)))
                {
                    // All walks the dialog's whole control tree, so it also finds radio buttons
                    // nested in group boxes.
                    RadioButton[] choices = All(dualLoad).OfType<RadioButton>().ToArray();
                    Assert.Equal(new[] { "Operating system 1: Windows 7", "Operating system 2: Windows XP" }, choices.Select(c => c.Text));
                    Assert.True(choices[0].Checked);
                    // Shown fires once the modal dialog is up, so the second choice and the OK
                    // click happen inside ShowDialog's loop.
                    dualLoad.Shown += (s, e) => { choices[1].Checked = true; Find<Button>(dualLoad, "button_OK").PerformClick(); };
                    Assert.Equal(DialogResult.OK, dualLoad.ShowDialog(form));
                    // The dialog posts its message, so it reaches the Recorder only once the loop
                    // is pumped.
                    Pump(() => kernel.Got.Count > 0);
                    Assert.Equal(new[] { 1527, 60304, 2 }, kernel.Got.Single());
                }

                Label backup = Find<Label>(form, "label_Backup"), restore = Find<Label>(form, "label_Restore");

                // 70000/2: the progress page of a burn; navigation and closing are locked.
                Deliver(form, UISELF, 70000, (IntPtr)2);
                Assert.True(Panels<UserControl_BurningProgress>(form).Single().Visible);
                Assert.False(backup.Enabled || restore.Enabled);
                // While the burn locks the form, Close is refused: the form stays visible and is
                // not disposed.
                form.Close();
                Assert.True(form.Visible && !form.IsDisposed);

                // 70001 from the progress page when the disc ends with an error: the page keeps the
                // engine's code and text for MainForm's error dialog.
                UserControl_BurningProgress progress = Panels<UserControl_BurningProgress>(form).Single();
                // The text arrives first, in a WM_COPYDATA with the same 60405 code, and the code
                // itself follows in a BURN_MODULE_MSG. The assertions show the page keeps both,
                // with the text split at CRLF into lines.
                Deliver(progress, WM_COPYDATA, 60405, "line 1\r\nline 2");
                Deliver(progress, BURN_MODULE_MSG, 60405, (IntPtr)517);
                Assert.Equal(517, progress.nErrorCode);
                Assert.False(progress.GetBurnFailedBoolValue);
                Assert.Equal(new[] { "line 1", "line 2" }, progress.GetBurnErrorMsg);

                // 70000/5 (DIALOG_CANCEL): back to the Backup panel, navigation unlocked.
                Deliver(form, UISELF, 70000, (IntPtr)(int)FINISH_STATUS.DIALOG_CANCEL);
                Assert.True(Panels<UserControl_Backup_NewStyle>(form).Single().Visible);
                Assert.True(backup.Enabled && restore.Enabled);

                // 70000/4: the password panel of a restore; 70003: the password was right, the
                // restore flow (Restore label bold) goes on.
                Deliver(form, UISELF, 70000, (IntPtr)4);
                Assert.True(Panels<UserControl_ConfirmRestore>(form).Single().Visible);
                Assert.True(restore.Font.Bold);
                Deliver(form, UISELF, 70003, IntPtr.Zero);
                Assert.False(Panels<UserControl_ConfirmRestore>(form).Single().Visible);
                Assert.True(restore.Font.Bold && !backup.Font.Bold);
            }
            finally
            {
                CloseMainForm(form);
            }
        }

        /// <summary>
        /// Checks how NorlaRia.StateMachine sorts MainForm's states into the backup, restore and
        /// settings flows.
        /// </summary>
        [Fact]
        public void StateMachine_GroupsMainFormStatesIntoFlows()
        {
            // The type is looked up by name, and its constructor and bIsXxxFlow methods are
            // reached through reflection. Renaming any of them therefore fails here at run time,
            // not at compile time. Activator.CreateInstance and GetMethod as called here find only
            // public members.
            Type stateMachine = typeof(MainForm).Assembly.GetType("NorlaRia.StateMachine");
            // flow builds a StateMachine for the given state and calls the named parameterless
            // bool method on it.
            Func<STATE, string, bool> flow = (state, test) =>
                (bool)stateMachine.GetMethod(test).Invoke(Activator.CreateInstance(stateMachine, state), null);

            foreach (STATE s in new[] { STATE.STATE_BACKUP_DVD, STATE.BACKUP_SELECT_ODD, STATE.BURN_DISC_PROCESSING })
                Assert.True(flow(s, "bIsBackupFlow") && !flow(s, "bIsRestoreFlow"));
            foreach (STATE s in new[] { STATE.STATE_RESTORE_DVD, STATE.STATE_RESTORE_EXTRACT })
                Assert.True(flow(s, "bIsRestoreFlow") && !flow(s, "bIsBackupFlow"));
            Assert.True(flow(STATE.STATE_SETTINGS, "bIsSettingsFlow") && !flow(STATE.STATE_SETTINGS, "bIsRestoreFlow"));
            // STATE_WINRE_FUNC belongs to none of the three flows.
            Assert.False(flow(STATE.STATE_WINRE_FUNC, "bIsBackupFlow") || flow(STATE.STATE_WINRE_FUNC, "bIsRestoreFlow") || flow(STATE.STATE_WINRE_FUNC, "bIsSettingsFlow"));
        }

        [Fact]
        public void ResolutionCheck_RejectsAWindowLargerThanTheScreenAtThatDpi()
        {
            MainForm form = NewMainForm();
            try
            {
                int width = SystemInformation.PrimaryMonitorSize.Width;
                Assert.True(form.CheckResolutionSupported(48));
                // The argument grows with the screen width. With integer arithmetic and a width of
                // 1920 it is 96*1920/776+96 = 237+96 = 333, and the check must reject it while
                // accepting 48.
                Assert.False(form.CheckResolutionSupported(96 * width / 776 + 96));
            }
            finally
            {
                CloseMainForm(form);
            }
        }

        /// <summary>
        /// With a taskbar window docked at the left and as tall as the screen, MainForm and
        /// Dlg_Waiting must still pass the resolution check at 48.
        /// </summary>
        [Fact]
        public void ResolutionCheck_TakesNoHeightForATaskbarDockedAtTheSide()
        {
            // The taskbar (class Shell_TrayWnd) at the left edge, as tall as the screen.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            // Creates a 40-pixel-wide window on the root window of the default display.
            IntPtr taskbar = XCreateSimpleWindow(display, XDefaultRootWindow(display), 0, 0, 40, (uint)SystemInformation.PrimaryMonitorSize.Height, 0, UIntPtr.Zero, UIntPtr.Zero);
            XClassHint hint = new XClassHint { res_name = Marshal.StringToHGlobalAnsi("taskbar"), res_class = Marshal.StringToHGlobalAnsi("Shell_TrayWnd") };
            // The class hint gives the window the class name Shell_TrayWnd.
            XSetClassHint(display, taskbar, ref hint);
            // XSync makes the server process the window creation and the hint before the form is
            // built, so the window exists when the check runs.
            XSync(display, false);
            MainForm form = NewMainForm();
            try
            {
                using (Dlg_Waiting waiting = new Dlg_Waiting(0, false, form))
                    Assert.True(waiting.CheckResolutionSupported(48));
                Assert.True(form.CheckResolutionSupported(48));
            }
            finally
            {
                CloseMainForm(form);
                // The taskbar window is destroyed and the display closed only after the form is
                // gone.
                XDestroyWindow(display, taskbar);
                XCloseDisplay(display);
            }
        }

        /// <summary>
        /// Runs NorlaRia.exe with the UIRelaunch argument while this thread holds a mutex of the
        /// given name, and expects the main window to open anyway.
        /// </summary>
        [Fact]
        public void ElevatedRelaunch_OpensTheWindowWhileTheFirstCopyStillHoldsTheSingleInstanceMutex()
        {
            // The relaunched copy runs NorlaRia.exe in its own domain of this process, where the
            // first copy, which started the relaunch and has not ended yet, holds the mutex.
            AppDomain relaunched = AppDomain.CreateDomain("relaunched copy", null, AppDomain.CurrentDomain.SetupInformation);
            // Passing initiallyOwned: true makes this thread the owner at once. ReleaseMutex must
            // then come from this same thread before the using block disposes the mutex.
            using (Mutex firstCopy = new Mutex(true, "3A0C7466-5A57-4dc9-BCEF-3652EFA8F335"))
            {
                // DoCallBack and ExecuteAssembly both run on this thread. The timer that
                // CloseMainFormOnceShown creates in the new domain therefore ticks once the
                // program's message loop starts, and ExecuteAssembly returns after that timer has
                // closed the window.
                relaunched.DoCallBack(CloseMainFormOnceShown);
                relaunched.ExecuteAssembly(typeof(MainForm).Assembly.Location, new[] { "UIRelaunch" });
                firstCopy.ReleaseMutex();
            }
            // The flag is set in the relaunched domain and read here across the domain boundary.
            // It stays null if the window never showed.
            Assert.Equal(true, relaunched.GetData("opened"));
        }

        /// <summary>
        /// Runs inside the relaunched domain. It waits for a visible MainForm, records opened in
        /// that domain's data, then closes the form so the program's Main can return.
        /// </summary>
        private static void CloseMainFormOnceShown()
        {
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                MainForm form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (form != null && form.Visible)
                {
                    user.Stop();
                    // The flag is set before closing, so it is in place by the time
                    // ExecuteAssembly returns.
                    AppDomain.CurrentDomain.SetData("opened", true);
                    CloseMainForm(form);
                }
            };
            user.Start();
        }

        /// <summary>
        /// Sequential layout matches X11's XClassHint: two char pointers, res_name first, then
        /// res_class.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct XClassHint { public IntPtr res_name, res_class; }
        /// <summary>
        /// libX11 entry points used only to create, label and remove the taskbar window.
        /// </summary>
        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] private static extern IntPtr XCreateSimpleWindow(IntPtr display, IntPtr parent, int x, int y, uint width, uint height, uint border, UIntPtr borderPixel, UIntPtr background);
        [DllImport("libX11.so.6")] private static extern int XSetClassHint(IntPtr display, IntPtr window, ref XClassHint hint);
        [DllImport("libX11.so.6")] private static extern int XSync(IntPtr display, bool discard);
        [DllImport("libX11.so.6")] private static extern int XDestroyWindow(IntPtr display, IntPtr window);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);

        /// <summary>A window that keeps the engine messages (1524..1531) posted to it.</summary>
        private class Recorder : Form
        {
            /// <summary>
            /// Each entry is {msg, wParam, lParam} as ints, in the order the messages arrived.
            /// </summary>
            public List<int[]> Got = new List<int[]>();

            protected override void WndProc(ref Message m)
            {
                // Only messages 1524 through 1531 are kept, and every message still goes to
                // base.WndProc so the window behaves normally.
                if (m.Msg >= SYSTEMINFO_MSG && m.Msg <= OTHER_MSG)
                    Got.Add(new[] { m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32() });
                base.WndProc(ref m);
            }
        }

        private static MainForm NewMainForm()
        {
            // Showing the form and running one DoEvents creates its handle and first layout before
            // the test acts on it. The brand comes from the registry value read by GetBrandFnObj.
            MainForm form = new MainForm(BURN_FUNC_ENUM.BASE_FUNC, CBrandBase.GetBrandFnObj(0));
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static void CloseMainForm(MainForm form)
        {
            // Sends 70000/DIALOG_CANCEL first, because a form locked by 70000/2 refuses Close.
            Deliver(form, UISELF, 70000, (IntPtr)(int)FINISH_STATUS.DIALOG_CANCEL);
            form.Close();
            form.Dispose();
        }

        private static IEnumerable<T> Panels<T>(MainForm form) where T : Control
        {
            // The panels sit inside the form's first child control, not on the form itself.
            return form.Controls[0].Controls.OfType<T>();
        }

        /// <summary>The named control, or with no name the first button.</summary>
        private static T Find<T>(Control root, string name) where T : Control
        {
            // First throws when no control of the type exists. Indexing [0] throws likewise when
            // Controls.Find, which matches Name through all descendants, finds nothing.
            if (name == null)
                return All(root).OfType<T>().First();
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Walks the tree pre-order and depth-first: each control comes before its own children.
        /// </summary>
        private static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        private static void Pump(Func<bool> done)
        {
            // Polls for up to 20 seconds. The condition is checked before each round, so one that
            // already holds returns without pumping any messages.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static void Deliver(Control target, int msg, int wParam, IntPtr lParam)
        {
            // Reading Handle creates the window handle if it does not exist yet.
            object[] args = { Message.Create(target.Handle, msg, (IntPtr)wParam, lParam) };
            // WndProc is protected, so it is called through reflection. Invoking Control's
            // MethodInfo dispatches to the target's override, and the message is handled before
            // Deliver returns, unlike a posted message.
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>WM_COPYDATA as the engine sends it: a BinaryFormatter string in a COPYDATASTRUCT.</summary>
        private static void Deliver(Control target, int msg, int wParam, string text)
        {
            MemoryStream ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, text);
            byte[] data = ms.ToArray();
            // COPYDATASTRUCT is dwData (pointer-sized), cbData (32-bit) and lpData (a pointer).
            // With 8-byte pointers the offsets are 0, 8 and 16 in 24 bytes, counting the padding
            // after cbData. With 4-byte pointers they are 0, 4 and 8 in 12 bytes.
            IntPtr buffer = Marshal.AllocHGlobal(data.Length), cds = Marshal.AllocHGlobal(IntPtr.Size * 3);
            try
            {
                Marshal.Copy(data, 0, buffer, data.Length);
                Marshal.WriteIntPtr(cds, 0, IntPtr.Zero);
                Marshal.WriteInt32(cds, IntPtr.Size, data.Length);
                Marshal.WriteIntPtr(cds, IntPtr.Size * 2, buffer);
                // Deliver handles the message synchronously, so the receiver has read the buffer
                // before finally frees it.
                Deliver(target, msg, wParam, cds);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
                Marshal.FreeHGlobal(cds);
            }
        }
    }
}

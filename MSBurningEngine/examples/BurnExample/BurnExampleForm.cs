/*
 * Runs one burn inside a window. StartBurn runs once the form is shown: it prepares the engine,
 * checks the disc, builds the file list and starts the burn. WndProc then receives the engine's
 * messages and reports each of them. Finish sets ExitCode and closes the form two seconds later.
 * m_Engine is shared by all three, and the first progress message consumes m_szChangeFile.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MSBurningEngine;

namespace BurnExample
{
    /// <summary>
    /// Does the engine's (eRecoveryMain's) part of a burn with the burning library: receives its
    /// BURN_MODULE_MSG messages, BM_Init, lists the drives, checks the disc in drive 0, adds the
    /// files of a folder, burns them with verify on and prints what comes back. With a second
    /// argument, that file is changed as soon as the first progress message arrives, i.e. after
    /// its data went to the disc, so the verification must find it different.
    /// Usage: BurnExample.exe FOLDER [FILE-TO-CHANGE]
    /// </summary>
    public class BurnExampleForm : Form
    {
        private readonly TextBox m_Log;
        private readonly string m_szFolder;
        private string m_szChangeFile;
        private BurningEngine m_Engine;

        /// <summary>
        /// Stays 1 unless Finish gets 0, so closing the window early reports failure.
        /// </summary>
        public int ExitCode = 1;

        public BurnExampleForm(string szFolder, string szChangeFile)
        {
            // Made absolute so that its length can be cut off the front of each found file's
            // directory in StartBurn.
            m_szFolder = Path.GetFullPath(szFolder);
            m_szChangeFile = szChangeFile;
            Text = "Burn example";
            ClientSize = new Size(640, 400);
            m_Log = new TextBox();
            m_Log.Multiline = true;
            m_Log.ScrollBars = ScrollBars.Vertical;
            m_Log.Dock = DockStyle.Fill;
            m_Log.Font = new Font(FontFamily.GenericMonospace, 9);
            Controls.Add(m_Log);
            // The burn starts only after the window is shown, because BM_BurnDisc is given the
            // form's handle to send its messages to.
            Shown += delegate { StartBurn(); };
        }

        private void Print(string szLine)
        {
            Console.WriteLine(szLine);
            m_Log.AppendText(szLine + Environment.NewLine);
        }

        private void StartBurn()
        {
            m_Engine = new BurningEngine();
            Print("BM_Init = " + m_Engine.BM_Init());
            int nCount = m_Engine.BM_GetODDCount();
            Print("BM_GetODDCount = " + nCount);
            for (int i = 0; i < nCount; i++)
            {
                ODD_INFO odd = new ODD_INFO();
                int r = m_Engine.BM_GetODDInfo(i, ref odd);
                Print("  drive " + i + ": " + r + " " + odd.szDriverLetter + " " + odd.szDescription + ", burnable " + odd.bBurnable + ", " + odd.nODDType);
            }
            if (nCount == 0)
            {
                Finish(1);
                return;
            }

            DISC_MEDIA_INFO disc = new DISC_MEDIA_INFO();
            int nDisc = m_Engine.BM_GetDiscInfo(0, ref disc);
            Print("BM_GetDiscInfo = " + nDisc + ": blank " + disc.bBlankDisc + ", type " + disc.nDiscType + ", burnable " + disc.bBurnable + ", free " + disc.nAvailableDiscSpace + " bytes");
            // Only a disc that was read successfully and is not blank gets ejected. It is then
            // read again, and the check below decides.
            if (nDisc == 0 && !disc.bBlankDisc)
            {
                Print("The disc is not blank: BM_EjectODD = " + m_Engine.BM_EjectODD(0) + " (the stand-in drive then holds a blank disc)");
                disc = new DISC_MEDIA_INFO();
                nDisc = m_Engine.BM_GetDiscInfo(0, ref disc);
                Print("BM_GetDiscInfo = " + nDisc + ": blank " + disc.bBlankDisc + ", free " + disc.nAvailableDiscSpace + " bytes");
            }
            // A failed read, or a disc that is still not blank or not burnable, ends the run with
            // exit status 1.
            if (nDisc != 0 || !disc.bBlankDisc || !disc.bBurnable)
            {
                Finish(1);
                return;
            }

            m_Engine.BM_ClearFileList();
            foreach (string szFile in Directory.GetFiles(m_szFolder, "*", SearchOption.AllDirectories))
            {
                // Example: folder C:\src and file C:\src\a\b.txt give the directory \a and the
                // destination \a\. A file directly inside the folder gets the destination \.
                string szDir = Path.GetDirectoryName(szFile).Substring(m_szFolder.Length).Replace('/', '\\');
                string szDst = szDir.TrimEnd('\\') + "\\";
                m_Engine.AddFileToFileList(true, szFile, szDst);
                Print("AddFileToFileList(true, " + szFile + ", " + szDst + ")");
            }
            Print("BM_BurnDisc = " + m_Engine.BM_BurnDisc(Handle.ToInt32(), 0, false, "", "", "EXAMPLE", true, true) + " (the result comes as messages)");
        }

        protected override void WndProc(ref Message m)
        {
            // Only BURN_MODULE_MSG is handled here; every other message goes to the base window
            // procedure.
            if (m.Msg == (int)BM_MSG_ENUM.BURN_MODULE_MSG)
            {
                // wParam names the event and lParam carries its number: a percentage, a count of
                // seconds or an error code.
                int wParam = m.WParam.ToInt32();
                int lParam = m.LParam.ToInt32();
                switch (wParam)
                {
                    case (int)BM_MSG_ENUM.WP_DISC_BURN_PROGRESS:
                        Print("WP_DISC_BURN_PROGRESS " + lParam + "%");
                        if (m_szChangeFile != null)
                        {
                            File.AppendAllText(m_szChangeFile, "changed during the burn");
                            Print("changed " + m_szChangeFile);
                            // Cleared so that later progress messages do not append to the file
                            // again.
                            m_szChangeFile = null;
                        }
                        break;
                    case (int)BM_MSG_ENUM.WP_DISC_VERIFY_PROGRESS:
                        Print("WP_DISC_VERIFY_PROGRESS " + lParam + "%");
                        break;
                    case (int)BM_MSG_ENUM.WP_DISC_BURN_REMAINING_TIME:
                        Print("WP_DISC_BURN_REMAINING_TIME " + lParam + " s");
                        break;
                    case (int)BM_MSG_ENUM.WP_DISC_BURN_ERROR:
                        Print("WP_DISC_BURN_ERROR " + lParam + ": " + m_Engine.GetErrorMsgValue);
                        Finish(lParam);
                        break;
                    case (int)BM_MSG_ENUM.WP_DISC_VERIFY_ERROR:
                        Print("WP_DISC_VERIFY_ERROR " + lParam + ": " + m_Engine.GetErrorMsgValue);
                        Finish(lParam);
                        break;
                    case (int)BM_MSG_ENUM.WP_DISC_BURN_MACHINE_FINISH:
                        Print("WP_DISC_BURN_MACHINE_FINISH: burned and verified");
                        Finish(0);
                        break;
                }
                // Returning here keeps the engine's message away from default handling.
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>Keeps the result on screen for two seconds, then closes; exit status 0 only when burned and verified.</summary>
        private void Finish(int nResult)
        {
            // Example: lParam 5 from an error message gives ExitCode 1, and the finish message
            // gives 0.
            ExitCode = (nResult == 0) ? 0 : 1;
            // A Windows Forms timer ticks on the UI thread, so Close runs there. Stopping the
            // timer first makes it fire only once.
            Timer timer = new Timer();
            timer.Interval = 2000;
            timer.Tick += delegate { timer.Stop(); Close(); };
            timer.Start();
        }
    }
}

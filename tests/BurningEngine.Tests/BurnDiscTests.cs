using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using MSBurningEngine;
using Xunit;

namespace BurningEngine.Tests
{
    /// <summary>
    /// Burns through MSBurningEngine.BurningEngine as the kernel does: a window receives the
    /// engine's BURN_MODULE_MSG posts. On Mono the drive is the IMAPI2 stand-in (a folder named by
    /// IMAPI2_STUB_DRIVES) and the posts travel through the Win32 stand-in.
    /// </summary>
    public class BurnDiscTests : IDisposable
    {
        /// <summary>
        /// These must equal the values the engine posts. WaitForEnd takes the last three as the end
        /// of a burn.
        /// </summary>
        private const int BURN_MODULE_MSG = 1530;
        private const int WP_DISC_BURN_PROGRESS = 60401;
        private const int WP_DISC_BURN_ERROR = 60404;
        private const int WP_DISC_VERIFY_ERROR = 60405;
        private const int WP_DISC_BURN_MACHINE_FINISH = 60406;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and drive.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "burntest-" + Guid.NewGuid().ToString("N"));
        private readonly string m_Src;

        public BurnDiscTests()
        {
            m_Src = Path.Combine(m_Dir, "src");
            Directory.CreateDirectory(Path.Combine(m_Src, "sub"));
            File.WriteAllText(Path.Combine(m_Src, "readme.txt"), "recovery disc");
            File.WriteAllText(Path.Combine(m_Src, "sub", "copy.txt"), "recovery disc");
            // 6 * 1024 * 1024 = 6,291,456 bytes. Seed 7 gives the same bytes on every run.
            byte[] data = new byte[6 * 1024 * 1024];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(Path.Combine(m_Src, "sub", "image.swm"), data);
            // Drive R is backed by m_Dir/odd, and the burned volume is read back from odd/volume.
            Environment.SetEnvironmentVariable("IMAPI2_STUB_DRIVES", "R=" + Path.Combine(m_Dir, "odd"));
        }

        public void Dispose()
        {
            // Ejecting also takes the disc's "R:\" entries out of the current directory.
            MSBurningEngine.BurningEngine engine = new MSBurningEngine.BurningEngine();
            // Dispose also runs after a failed test, so it ejects only when the engine starts and
            // sees a drive.
            if (engine.BM_Init() == 0 && engine.BM_GetODDCount() > 0)
            {
                engine.BM_EjectODD(0);
            }
            // The variable is process-wide, so it is cleared before the next test sets its own.
            Environment.SetEnvironmentVariable("IMAPI2_STUB_DRIVES", null);
            Directory.Delete(m_Dir, true);
        }

        /// <summary>Receives the engine's messages; optionally appends to a file at the first progress post.</summary>
        private class KernelWindow : Form
        {
            public readonly List<int[]> Messages = new List<int[]>();
            public string FileToChange;

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == BURN_MODULE_MSG)
                {
                    // lParam carries the percent for progress posts and the error code for error
                    // posts.
                    Messages.Add(new int[] { m.WParam.ToInt32(), m.LParam.ToInt32() });
                    if (m.WParam.ToInt32() == WP_DISC_BURN_PROGRESS && FileToChange != null)
                    {
                        File.AppendAllText(FileToChange, ", changed while burning");
                        // Clearing it makes the change happen once, at the first progress post
                        // only.
                        FileToChange = null;
                    }
                    // Returning here keeps the engine's message away from the default handling.
                    return;
                }
                base.WndProc(ref m);
            }

            public int[] WaitForEnd()
            {
                Stopwatch clock = Stopwatch.StartNew();
                // After 60 seconds it gives null, and the callers' Assert.Equal then fails.
                while (clock.Elapsed.TotalSeconds < 60)
                {
                    // The engine's posts reach WndProc only while this thread pumps messages.
                    Application.DoEvents();
                    int[] end = Messages.Find(x => x[0] == WP_DISC_BURN_ERROR || x[0] == WP_DISC_VERIFY_ERROR || x[0] == WP_DISC_BURN_MACHINE_FINISH);
                    if (end != null)
                    {
                        // Later posts are collected too, so a second end message still shows in
                        // Messages.
                        System.Threading.Thread.Sleep(300);
                        Application.DoEvents();
                        return end;
                    }
                    System.Threading.Thread.Sleep(10);
                }
                return null;
            }
        }

        private int[] Burn(MSBurningEngine.BurningEngine engine, KernelWindow window)
        {
            engine.BM_ClearFileList();
            engine.AddFileToFileList(true, Path.Combine(m_Src, "readme.txt"), "\\");
            engine.AddFileToFileList(true, Path.Combine(m_Src, "sub", "copy.txt"), "\\");
            engine.AddFileToFileList(true, Path.Combine(m_Src, "sub", "image.swm"), "\\IMAGES\\");
            // 0 only means the burn started. Its result arrives as posts to the window.
            Assert.Equal(0, engine.BM_BurnDisc(window.Handle.ToInt32(), 0, false, "", "", "Recovery1", true, true));
            return window.WaitForEnd();
        }

        [Fact]
        public void BurnsTheFileListAndVerifiesIt()
        {
            using (KernelWindow window = new KernelWindow())
            {
                window.Show();
                MSBurningEngine.BurningEngine engine = new MSBurningEngine.BurningEngine();
                Assert.Equal(0, engine.BM_Init());
                DISC_MEDIA_INFO disc = new DISC_MEDIA_INFO();
                Assert.Equal(0, engine.BM_GetDiscInfo(0, ref disc));
                Assert.True(disc.bBlankDisc);

                int[] end = Burn(engine, window);

                Assert.Equal(new int[] { WP_DISC_BURN_MACHINE_FINISH, 0 }, end);
                // Exactly one end message may arrive, not a finish after an error.
                Assert.Single(window.Messages, x => x[0] == WP_DISC_BURN_ERROR || x[0] == WP_DISC_VERIFY_ERROR || x[0] == WP_DISC_BURN_MACHINE_FINISH);
                Assert.Contains(window.Messages, x => x[0] == WP_DISC_BURN_PROGRESS && x[1] == 100);
                string volume = Path.Combine(m_Dir, "odd", "volume");
                Assert.Equal(File.ReadAllBytes(Path.Combine(m_Src, "sub", "image.swm")), File.ReadAllBytes(Path.Combine(volume, "IMAGES", "image.swm")));
                Assert.Equal("recovery disc", File.ReadAllText(Path.Combine(volume, "readme.txt")));
            }
        }

        /// <summary>
        /// The data already on the disc no longer matches its source. copy.txt was burned with the
        /// same content as readme.txt, so its disc CRC still occurs among the sources: each source
        /// may pair with one disc file only.
        /// </summary>
        [Theory]
        [InlineData("sub/image.swm")]
        [InlineData("sub/copy.txt")]
        public void VerifyReportsASourceFileChangedDuringTheBurn(string changedFile)
        {
            using (KernelWindow window = new KernelWindow())
            {
                window.Show();
                window.FileToChange = Path.Combine(m_Src, changedFile);
                MSBurningEngine.BurningEngine engine = new MSBurningEngine.BurningEngine();
                Assert.Equal(0, engine.BM_Init());

                int[] end = Burn(engine, window);

                // 9006 is the verify error code, and the text in GetErrorMsgValue starts with it.
                Assert.Equal(new int[] { WP_DISC_VERIFY_ERROR, 9006 }, end);
                Assert.StartsWith("9006:", engine.GetErrorMsgValue);
            }
        }

        /// <summary>
        /// A folder entry holding no files queues nothing to verify, and the empty disc matches it.
        /// The folder is named like a Windows path in the current directory, as the stand-in
        /// drive's entries are.
        /// </summary>
        [Fact]
        public void BurnsAndVerifiesAnEmptyFolder()
        {
            // Off Windows this is a relative folder name in the current directory.
            // Directory.Delete below is not recursive, so it must stay empty.
            string folder = "S:\\empty\\";
            Directory.CreateDirectory(folder);
            try
            {
                using (KernelWindow window = new KernelWindow())
                {
                    window.Show();
                    MSBurningEngine.BurningEngine engine = new MSBurningEngine.BurningEngine();
                    Assert.Equal(0, engine.BM_Init());
                    engine.BM_ClearFileList();
                    engine.AddFileToFileList(false, folder, "\\");
                    Assert.Equal(0, engine.BM_BurnDisc(window.Handle.ToInt32(), 0, false, "", "", "Recovery1", true, true));
                    Assert.Equal(new int[] { WP_DISC_BURN_MACHINE_FINISH, 0 }, window.WaitForEnd());
                }
            }
            finally
            {
                Directory.Delete(folder);
            }
        }

        /// <summary>The verifier qualifies a source folder given relative to the current directory.</summary>
        [Fact]
        public void QualifiesRelativeFolderPaths()
        {
            string current = Environment.CurrentDirectory;
            string path = "src";
            // A relative folder gains the current directory and a trailing backslash, e.g. "src"
            // becomes current + "\src\".
            Assert.True(new ListDisk().QualifyPath(ref path));
            Assert.Equal(current + "\\src\\", path);
            path = "..\\src";
            Assert.True(new ListDisk().QualifyPath(ref path));
            Assert.Equal(Path.GetDirectoryName(current) + "\\src\\", path);
            // Qualifying must not change the current directory.
            Assert.Equal(current, Environment.CurrentDirectory);
        }

        [Fact]
        public void UsedDiscIsReportedNotBlankAndRefused()
        {
            using (KernelWindow window = new KernelWindow())
            {
                window.Show();
                MSBurningEngine.BurningEngine engine = new MSBurningEngine.BurningEngine();
                Assert.Equal(0, engine.BM_Init());
                // This first burn writes the disc, so it is no longer blank.
                Assert.Equal(new int[] { WP_DISC_BURN_MACHINE_FINISH, 0 }, Burn(engine, window));
                // Without clearing, WaitForEnd would find the first burn's finish at once.
                window.Messages.Clear();

                DISC_MEDIA_INFO disc = new DISC_MEDIA_INFO();
                Assert.Equal(0, engine.BM_GetDiscInfo(0, ref disc));
                Assert.False(disc.bBlankDisc);
                // A used disc is refused with a burn error whose lParam is E_BM_DISC_NOT_BLANK.
                Assert.Equal(new int[] { WP_DISC_BURN_ERROR, (int)BM_ERROR_CODE_ENUM.E_BM_DISC_NOT_BLANK }, Burn(engine, window));
                Assert.NotEqual("", engine.GetErrorMsgValue);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using eRecoveryKernel;
using MSBurningEngine;
using Xunit;

namespace Kernel.Tests
{
    public class KernelTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "kernel-tests-" + Guid.NewGuid().ToString("N"));

        public KernelTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // The UI finds the window "eRecovery Main" and polls OTHER_MSG / WP_KERNELSTATUS until
        // it answers 1; before the start-up has run the kernel answers 0.
        [Fact]
        public void KernelStatus_AnswersNotReady_BeforeStartUp()
        {
            using (eRecoveryKernelACR kernel = new eRecoveryKernelACR(PLATFORM_BRAND.ALRIRIO))
            {
                Assert.Equal("eRecovery Main", kernel.Text);
                Message msg = Message.Create(IntPtr.Zero, (int)eRyMsg.OTHER_MSG, new IntPtr((int)eRyMsg.WP_KERNELSTATUS), IntPtr.Zero);
                msg.Result = new IntPtr(-1);
                object[] args = { msg };
                typeof(eRecoveryKernelACR).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(kernel, args);
                Assert.Equal(0, ((Message)args[0]).Result.ToInt32());
            }
        }

        // Factory packing: the nodes of one patch module (same GUID) stay on one disc, and a disc
        // that takes modules also reserves room for the patch-necessary files.
        [Fact]
        public void FactoryPacking_KeepsAModuleTogether_OnTheNextDisc()
        {
            Guid module = Guid.NewGuid();
            List<BURN_DATA> nodes = new List<BURN_DATA>
            {
                new BURN_DATA(true, 2000, "X:\\D2D\\IMAGES\\A.SWM", "\\IMAGES\\", 0, 0, DISC_KIND_ENUM.IMAGE_DISC, 0),
                new BURN_DATA(true, 1500, "X:\\D2D\\IMAGES\\B.SWM", "\\IMAGES\\", 0, 0, DISC_KIND_ENUM.IMAGE_DISC, 0),
                new BURN_DATA(false, 400, "X:\\D2D\\M\\1", "\\M\\1\\", 0, 0, DISC_KIND_ENUM.PATCH_DISC, 0, module),
                new BURN_DATA(false, 400, "X:\\D2D\\M\\2", "\\M\\2\\", 0, 0, DISC_KIND_ENUM.PATCH_DISC, 0, module)
            };
            BurnFactoryClass factory = new BurnFactoryClass(PLATFORM_BRAND.ALRIRIO);
            factory.bLogValue = false;
            MethodInfo pack = typeof(BurnFactoryClass).GetMethod("CalculateNodeToBurn", BindingFlags.Instance | BindingFlags.NonPublic);

            // disc 1: 4500 bytes, 300 of them for the patch-necessary files
            object[] disc1 = { nodes, 0, 0L, 4500L, 4500L, 300L, 1, 0, 0, 0, DISC_KIND_ENUM.UNKNOWN };
            Assert.False((bool)pack.Invoke(factory, disc1));
            Assert.Equal(1, (int)disc1[1]);

            object[] disc2 = { nodes, (int)disc1[1] + 1, 0L, 4500L, 4500L, 300L, 2, 0, 0, 0, DISC_KIND_ENUM.UNKNOWN };
            Assert.True((bool)pack.Invoke(factory, disc2));
            Assert.Equal(new[] { 1, 1, 2, 2 }, nodes.Select(n => n.nTotalDiscNumber).ToArray());
            Assert.Equal(1100L, (long)disc2[2]);
        }

        // A last node larger than a whole disc is marked invalid and the set still completes, so
        // the disc-count loops end and no disc reads past the list.
        [Fact]
        public void FactoryPacking_LastNodeLargerThanADisc_CompletesTheSet()
        {
            List<BURN_DATA> nodes = new List<BURN_DATA>
            {
                new BURN_DATA(true, 2000, "X:\\D2D\\IMAGES\\A.SWM", "\\IMAGES\\", 0, 0, DISC_KIND_ENUM.IMAGE_DISC, 0),
                new BURN_DATA(true, 9000, "X:\\D2D\\IMAGES\\B.SWM", "\\IMAGES\\", 0, 0, DISC_KIND_ENUM.IMAGE_DISC, 0)
            };
            BurnFactoryClass factory = new BurnFactoryClass(PLATFORM_BRAND.ALRIRIO);
            factory.bLogValue = false;
            MethodInfo pack = typeof(BurnFactoryClass).GetMethod("CalculateNodeToBurn", BindingFlags.Instance | BindingFlags.NonPublic);

            object[] disc1 = { nodes, 0, 0L, 4500L, 4500L, 0L, 1, 0, 0, 0, DISC_KIND_ENUM.UNKNOWN };
            Assert.True((bool)pack.Invoke(factory, disc1));
            Assert.Equal(1, (int)disc1[1]);
            Assert.False(nodes[1].bValidSize);
        }

        // WP_DVD_NEED / WP_ESTIMATE_BURN_SIZE answer from <InstallPath>\eRyInfo.dat once it holds a
        // count; the second OS of a dual-load system is counted and cached under its own keys.
        [Fact]
        public void DiscCount_IsCachedInERyInfo_PerOS()
        {
            string info = Path.Combine(dir, "eRyInfo.dat");
            File.WriteAllText(info, "[FD_Disc]\r\nDVD_Need=23\r\n[eRecovery_Info]\r\nFactoryDefaultSize=8589934592\r\n");
            BurnFactoryClass factory = new BurnFactoryClass(PLATFORM_BRAND.ALRIRIO);
            factory.bLogValue = false;
            factory.InstallPath = dir;
            factory.HiddenDriverLetter = Path.Combine(dir, "hid");
            Assert.Equal(23, factory.CalculateDVDNeed());
            Assert.Equal(8192, factory.GetEstimateBurnSize());

            factory.DualLoadSelectBurnOSValue = (int)eRyMsg.LP_DUALLOAD_OSNAME_SECOND;
            Assert.Equal(1, factory.CalculateDVDNeed());
            Assert.Equal(1, factory.ReadDVDNeed(2));
            Assert.Equal(23, factory.ReadDVDNeed(1));
            Assert.Contains("DVD_Need_2OS=1", File.ReadAllText(info));
        }

        // D2D restore: Restore.dat on the hidden partition is written only through eRySvc.
        [Fact]
        public void RestoreDat_IsWrittenOnTheHiddenPartition_ThroughTheService()
        {
            RestoreClass restore = new RestoreClass(PLATFORM_BRAND.ALRIRIO);
            restore.HiddenPartitionPathValue = dir;
            string file = Path.Combine(dir, "Restore.dat");
            Assert.False(restore.SetRestoreDat("PR_Info", "1", "Yes", "1024", "1024", "1024", "1024", "1024", "1024", "1024"));
            Assert.False(File.Exists(file));

            restore.eRyPluginObjectValue = new Alririo.eRecovery.Svc.eRySvc();
            Assert.True(restore.SetRestoreDat("PR_Info", "2", "Yes", "1024", "1024", "1024", "1024", "1024", "1024", "1024"));
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(new[] { "[eRecovery]", "Source=PR_Info", "SelectedOS=2", "[Action]", "DirectRestore=Yes", "[DiscType]", "IsUser=1024" },
                         lines.Where(l => l.Trim().Length > 0).Take(7).ToArray());
        }

        // D2DAction: a command whose program is not quoted runs that program with its quoted
        // argument.
        [Fact]
        public void D2DActionCommand_UnquotedProgram_RunsWithItsQuotedArgument()
        {
            string tool = Path.Combine(dir, "tool.sh");
            string output = Path.Combine(dir, "out.txt");
            File.WriteAllText(tool, "#!/bin/sh\necho \"$1\" > \"" + output + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + tool).WaitForExit();

            RestoreClass restore = new RestoreClass(PLATFORM_BRAND.ALRIRIO);
            Assert.True(restore.LaunchThirdPartyTool(tool + " \"my arg\""));
            Assert.Equal("my arg", File.ReadAllText(output).Trim());
        }

        // WP_GET_ODDINFO / WP_GET_PARTITIONINFO: records joined by _&S#_, fields by _&E!_; the
        // hidden partition is never shown to the UI.
        [Fact]
        public void OddAndPartitionStrings_UseTheProtocolSeparators_AndHideThePQSERVICEPartition()
        {
            using (eRecoveryKernelACR kernel = new eRecoveryKernelACR())
            {
                List<SYSTEM_ODD_INFO> odds = new List<SYSTEM_ODD_INFO>
                {
                    new SYSTEM_ODD_INFO(0, "ODD0", "DVD RW", "E:", true, ODD_ABILITY.DVD_BURNER),
                    new SYSTEM_ODD_INFO(1, "ODD1", "CD ROM", "F:", false, ODD_ABILITY.CD_ROM)
                };
                Assert.Equal("0_&E!_ODD0_&E!_DVD RW_&E!_E:_&E!_1_&E!_DVD_BURNER_&S#_1_&E!_ODD1_&E!_CD ROM_&E!_F:_&E!_0_&E!_CD_ROM",
                             Call(kernel, "ODDInfoListToMessageString", odds));

                List<PARTITION_INFO> parts = new List<PARTITION_INFO>
                {
                    new PARTITION_INFO("0", "0", "C:", "OS", PARTITION_STATUS_ENUM.OS_PARTITION),
                    new PARTITION_INFO("1", "0", "D:", "DATA", PARTITION_STATUS_ENUM.UNKNOWN),
                    new PARTITION_INFO("0", "1", "X:", "PQSERVICE", PARTITION_STATUS_ENUM.HIDDEN_PARTITION)
                };
                Assert.Equal("0_&E!_0_&E!_C:_&E!_OS_&E!_2_&S#_1_&E!_0_&E!_D:_&E!_DATA_&E!_0",
                             Call(kernel, "PartitionInfoToMessageString", parts));

                // the hidden partition first: the string still starts with the first shown partition
                parts.Reverse();
                Assert.Equal("1_&E!_0_&E!_D:_&E!_DATA_&E!_0_&S#_0_&E!_0_&E!_C:_&E!_OS_&E!_2",
                             Call(kernel, "PartitionInfoToMessageString", parts));
            }
        }

        private static object Call(object target, string method, object arg)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new[] { arg });
        }
    }
}

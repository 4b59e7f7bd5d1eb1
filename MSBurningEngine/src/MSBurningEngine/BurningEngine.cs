/*
 * Wraps a single BurningEngineCore created in the constructor and forwards each optical-drive,
 * disc and file-list call to it, returning the core's result unchanged. Because every method acts
 * on that same core instance, state the core keeps between calls is shared by them all. Burning is
 * the exception: it is handed to a new thread so the caller is not blocked.
 */
using System.Windows.Forms;

namespace MSBurningEngine
{
    public class BurningEngine
    {
        /// <summary>
        /// Created once per BurningEngine and used by every method, so calls on one engine all
        /// reach the same core.
        /// </summary>
        BurningEngineCore BECore;

        public BurningEngine()
        {
            BECore = new BurningEngineCore();
        }

        public int BM_Init()
        {
            return (BECore.BM_Init());          
        }

        ~BurningEngine()
        {
        }

        public int BM_DeInit()
        {
            return (BECore.BM_DeInit());
        }

        public int BM_EjectODD(int nODDid)
        {
            return (BECore.BM_EjectODD(nODDid));
        }

        public bool BM_LockODD(int nODDid,bool bLock)
        {
            return (BECore.BM_LockODD(nODDid,bLock));
        }

        public int BM_GetODDInfo(int nODDid, ref ODD_INFO ODDInfo)
        {
            return (BECore.BM_GetODDInfo(nODDid, ref ODDInfo));
        }

        public int BM_GetODDCount()
        {
            return (BECore.BM_GetODDCount());
        }

        public int BM_GetDiscInfo(int nODDid, ref DISC_MEDIA_INFO DiscMediaInfo)
        {
            return (BECore.BM_GetDiscInfo(nODDid, ref DiscMediaInfo));
        }

        public bool AddFileToFileList(bool bFile, string szSourcePath, string szDestinationPath)
        {
            return (BECore.AddFileToFileList(bFile, szSourcePath, szDestinationPath));
        }

        public int BM_ClearFileList()
        {
            return (BECore.BM_ClearFileList());
        }

        /// <summary>
        /// Starts the core's burn-and-verify on a new thread and returns 0 at once, before burning
        /// finishes; the core's own return value is discarded, so 0 does not mean the burn
        /// succeeded.
        /// </summary>
        public int BM_BurnDisc(int HwndeRecovery,int nODDid, bool bBootable, string BootableImagePath, string BootableImageFolder,string szDiscLabel,bool bVerify,bool bLock)
        {

            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                BECore.BM_BurnDiscWithDotNetVerify(HwndeRecovery, nODDid, bBootable, BootableImagePath, BootableImageFolder, szDiscLabel, bVerify, bLock);
            });
            t.Start();

            return 0;
        }

        /// <summary>
        /// Error Message string to retrieve Error Message
        /// Just for given Information. This can be skipped,
        /// as we are passing error codes.
        /// Return value should be a valid return value.
        /// </summary>
        public string GetErrorMsgValue
        {
            get
            {
                // Read from the core on each access, so it gives whatever message the core
                // currently holds.
                return BECore.GetErrorMsgValue;
            }
        }
    }
}

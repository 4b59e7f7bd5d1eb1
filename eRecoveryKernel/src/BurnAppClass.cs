/*
 * Splits application content into discs and hands each disc's file list to a burn engine. At
 * construction a source folder is chosen. Two lists are scanned from it: "necessary" entries
 * (Autorun.inf plus the AutorunX folder's contents), which go onto every disc, and app nodes (the
 * second-level subfolders of every other top folder), which are spread over the discs in order.
 * Disc counts are estimated on separate lists by the same in-order fill in CalculateNodeToBurn,
 * and the results are cached in eRyInfo.dat under the install path. To burn, call
 * InitialToBeBurnDataList once, then PrepareThisBurnDataList and StartBurn for each disc until
 * IsBurnProcessFinish returns true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
namespace eRecoveryKernel
{
	public class BurnAppClass : BurnClass
	{
		/// <summary>
		/// Entries added to every disc's file list. InitialToBeBurnDataList appends to this list,
		/// so Clear must run before the list is built again.
		/// </summary>
		private List<BURN_DATA> NecessaryDataList;

		/// <summary>
		/// Ordered app nodes for the real burn. Each disc takes the index range from
		/// ThisBurnDiscInfo.nStartNodeNumber to nEndNodeNumber.
		/// </summary>
		private List<BURN_DATA> AppDataList;

		/// <summary>
		/// Lists and totals used only by the disc-count estimates, kept apart from the burn lists.
		/// A list is scanned when it is empty or its cached total is zero, and Clear leaves them
		/// untouched.
		/// </summary>
		private List<BURN_DATA> NecessaryDataListForCalculatingDISCNeed = new List<BURN_DATA>();

		private List<BURN_DATA> AppDataListForCalculatingDISCNeed = new List<BURN_DATA>();

		private long nAppDataSizeForCalculatingDISCNeed;

		private long nNecessarySizeForCalculatingDISCNeed;

		/// <summary>
		/// Total bytes of NecessaryDataList. It is taken off each disc's capacity when the app
		/// nodes need more than one disc.
		/// </summary>
		private long nNecessaryDataSize;

		private string szSourcePath;

		/// <summary>
		/// Set to false when, on the TELMETIX brand, some app node cannot fit on a CD next to the
		/// necessary data. It is restored from eRyInfo.dat by ReadCDNeed.
		/// </summary>
		private bool bBurnCDSupport;

		/// <summary>
		/// Uses the new application folder if BaseFunctionClass reports that it exists, otherwise
		/// the older path, and then rewrites the drive letter to the system drive.
		/// </summary>
		public BurnAppClass()
		{
			this.NecessaryDataList = new List<BURN_DATA>();
			this.AppDataList = new List<BURN_DATA>();
			this.nNecessaryDataSize = 0L;
			BaseFunctionClass baseFunctionClass = new BaseFunctionClass();
			if (baseFunctionClass.IsNewAppFolderExist())
			{
				this.szSourcePath = eRyConstants.PATH_APP_DISC_NEW;
			}
			else
			{
				this.szSourcePath = eRyConstants.PATH_APP_DISC;
			}
			this.szSourcePath = baseFunctionClass.ReplaceSystemDriveLetter(this.szSourcePath);
			this.bBurnCDSupport = true;
		}

		/// <summary>
		/// Same setup as the parameterless constructor. The brand is stored first because
		/// CalculateCDNeed checks it for the CD support rule.
		/// </summary>
		public BurnAppClass(PLATFORM_BRAND PlatformBrand)
		{
			base.PlatformBrandEnum = PlatformBrand;
			this.NecessaryDataList = new List<BURN_DATA>();
			this.AppDataList = new List<BURN_DATA>();
			this.nNecessaryDataSize = 0L;
			BaseFunctionClass baseFunctionClass = new BaseFunctionClass();
			if (baseFunctionClass.IsNewAppFolderExist())
			{
				this.szSourcePath = eRyConstants.PATH_APP_DISC_NEW;
			}
			else
			{
				this.szSourcePath = eRyConstants.PATH_APP_DISC;
			}
			this.szSourcePath = baseFunctionClass.ReplaceSystemDriveLetter(this.szSourcePath);
			this.bBurnCDSupport = true;
		}

		/// <summary>
		/// Resets the per-burn state so the object can plan a new burn. The estimate lists, their
		/// cached totals, the source path and the brand are kept.
		/// </summary>
		public void Clear()
		{
			base.szeRyInstallPath = "";
			base.eRyKernelHwnd = 0;
			base.nODDid = 0;
			base.szHiddenDriverLetter = "";
			base.lBurnSourceSize = 0L;
			base.lElapsedSize = 0L;
			base.nDVDNeed = 0;
			base.nCDNeed = 0;
			base.nPreDiscEndNodeNum = 0;
			base.ThisBurnDiscInfo.Reset();
			base.ThisBurnDiscMediaInfo.Reset();
			if (this.NecessaryDataList.Count != 0)
			{
				this.NecessaryDataList.Clear();
			}
			if (this.AppDataList.Count != 0)
			{
				this.AppDataList.Clear();
			}
			this.nNecessaryDataSize = 0L;
			this.bBurnCDSupport = true;
		}

		public bool Log
		{
			set
			{
				base.bLog = value;
			}
		}

		public string LogPath
		{
			set
			{
				base.szLogPath = value;
			}
		}

		public string InstallPath
		{
			set
			{
				base.StartLog("BurnAppClass: set InstallPath");
				base.StartLog("InstallPath = " + value);
				base.szeRyInstallPath = value;
			}
		}

		public int ODDid
		{
			set
			{
				base.StartLog("BurnAppClass: set ODDid");
				base.StartLog("ODDid = " + value.ToString());
				base.nODDid = value;
			}
		}

		public bool Verify
		{
			set
			{
				base.StartLog("BurnAppClass: set Verify");
				base.StartLog("Verify = " + value.ToString());
				base.ThisBurnDiscInfo.bVerify = value;
			}
		}

		public string HiddenDriverLetter
		{
			set
			{
				base.StartLog("BurnAppClass: set HiddenDriverLetter");
				base.StartLog("HiddenDriverLetter = " + value);
				base.szHiddenDriverLetter = value;
			}
		}

		/// <summary>
		/// True once InitialToBeBurnDataList has found at least one app node. A source folder with
		/// no second-level subfolders leaves it false.
		/// </summary>
		public bool bBurnDataListEstablished
		{
			get
			{
				base.StartLog("BurnAppClass: get bBurnDataListEstablished");
				if (this.AppDataList.Count != 0)
				{
					base.StartLog("Get bBurnDataListEstablished == true");
					return true;
				}
				base.StartLog("Get bBurnDataListEstablished == false");
				return false;
			}
		}

		public int eRyKnlHwnd
		{
			set
			{
				base.StartLog("BurnAppClass: set eRyKnlHwnd");
				base.StartLog("eRyKnlHwnd = " + value.ToString());
				base.eRyKernelHwnd = value;
			}
		}

		public PLATFORM_BRAND BrandValue
		{
			get
			{
				return base.PlatformBrandEnum;
			}
		}

		/// <summary>
		/// Builds both burn lists and sets lBurnSourceSize to their combined bytes, necessary data
		/// counted once. That total decides in PrepareThisBurnDataList whether everything fits on a
		/// single disc.
		/// </summary>
		public override bool InitialToBeBurnDataList()
		{
			base.StartLog("BurnAppClass: InitialToBeBurnDataList()");
			long lAppDataSize = 0L;
			this.nNecessaryDataSize = this.GetNecessaryListNode(this.szSourcePath, ref this.NecessaryDataList);
			lAppDataSize = this.GetAppDRVListNode(this.szSourcePath, ref this.AppDataList);
			base.lBurnSourceSize = this.nNecessaryDataSize + lAppDataSize;
			return true;
		}

		/// <summary>
		/// Plans the next disc and loads its files into the engine. On each call it raises the disc
		/// number and works out the usable capacity as free space times BURN_DISC_PERCENT. It then
		/// picks the next index range of app nodes and fills the engine's file list with those
		/// nodes plus every necessary entry.
		/// </summary>
		public override bool PrepareThisBurnDataList()
		{
			base.StartLog("BurnAppClass: PrepareThisBurnDataList()");
			long lThisBurnDataSize = 0L;
			base.ThisBurnDiscInfo.nThisBurnDiscNumber++;
			long lDiscCapacity = (long)(base.ThisBurnDiscMediaInfo.nDisc_Free_Size * eRyConstants.BURN_DISC_PERCENT);
			long lOnDiscDefaultSize = lDiscCapacity;
			// Saves the previous disc's last node index before this call moves it.
			base.nPreDiscEndNodeNum = base.ThisBurnDiscInfo.nEndNodeNumber;
			// For a later disc, start and end both move to the node after the previous disc's last
			// one. CalculateNodeToBurn reads its end argument as the first node to try.
			if (base.ThisBurnDiscInfo.nThisBurnDiscNumber != 1)
			{
				base.ThisBurnDiscInfo.nStartNodeNumber = base.ThisBurnDiscInfo.nEndNodeNumber + 1;
				base.ThisBurnDiscInfo.nEndNodeNumber++;
			}
			// When the whole source, necessary data included, fits on this disc, every remaining
			// node goes on it and is marked as disc 1.
			if (base.lBurnSourceSize <= lOnDiscDefaultSize)
			{
				base.ThisBurnDiscInfo.nEndNodeNumber = this.AppDataList.Count - 1;
				for (int i = base.ThisBurnDiscInfo.nStartNodeNumber; i < this.AppDataList.Count; i++)
				{
					lThisBurnDataSize += this.AppDataList[i].nSize;
					this.AppDataList[i].nTotalDiscNumber = 1;
					this.AppDataList[i].nDiscTotalSize = lThisBurnDataSize;
				}
			}
			else
			{
				// Necessary data goes on every disc, so only the rest of the capacity is offered
				// to app nodes. Example with indexes starting at zero: capacity 1000, necessary
				// 100, nodes 300, 500 and 400. The limit is 900, so disc 1 takes nodes 0 and 1
				// (800), and disc 2 takes node 2 (400).
				lOnDiscDefaultSize -= this.nNecessaryDataSize;
				this.CalculateNodeToBurn(ref this.AppDataList, ref base.ThisBurnDiscInfo.nEndNodeNumber, ref lThisBurnDataSize, lOnDiscDefaultSize, base.ThisBurnDiscInfo.nThisBurnDiscNumber);
			}
			base.ThisBurnDiscInfo.szBurnDiscLabel = eRyConstants.DISC_LABEL_APP + base.ThisBurnDiscInfo.nThisBurnDiscNumber;
			base.ThisBurnDiscInfo.lThisBurnDataSize = lThisBurnDataSize;
			if (base.bLog)
			{
				this.LogListNodeToFile(this.AppDataList, base.ThisBurnDiscInfo.nStartNodeNumber, base.ThisBurnDiscInfo.nEndNodeNumber, "App_Disc" + base.ThisBurnDiscInfo.nThisBurnDiscNumber.ToString(), base.szeRyInstallPath + "\\eRyTestLog.dat");
			}
			base.WinBurnEngine.BM_ClearFileList();
			// Nodes that CalculateNodeToBurn flagged with bValidSize false are larger than a
			// disc's app capacity and are left out of the file list.
			for (int i = base.ThisBurnDiscInfo.nStartNodeNumber; i <= base.ThisBurnDiscInfo.nEndNodeNumber; i++)
			{
				bool bFolderOrFile = this.AppDataList[i].bIsFile;
				string szSource = this.AppDataList[i].szSourcePath;
				string szDestination = this.AppDataList[i].szDestinationPath;
				if (this.AppDataList[i].bValidSize)
				{
					base.WinBurnEngine.AddFileToFileList(bFolderOrFile, szSource, szDestination);
				}
			}
			// The necessary entries are added to every disc, after the app nodes.
			for (int j = 0; j < this.NecessaryDataList.Count; j++)
			{
				bool bFolderOrFile = this.NecessaryDataList[j].bIsFile;
				string szSource = this.NecessaryDataList[j].szSourcePath;
				string szDestination = this.NecessaryDataList[j].szDestinationPath;
				base.WinBurnEngine.AddFileToFileList(bFolderOrFile, szSource, szDestination);
			}
			return true;
		}

		/// <summary>
		/// Writes one key to log.ini in the current directory. The section name is built from the
		/// local time, its milliseconds and its ticks, so each call normally gets its own section.
		/// </summary>
		private void LogTest(string KeyName, string KeyValue)
		{
			DateTime now = DateTime.Now;
			eRyImport.WritePrivateProfileString(now.ToString() + " " + now.Millisecond.ToString() + " " + now.Ticks.ToString(), KeyName, KeyValue, Environment.CurrentDirectory + "\\log.ini");
		}

		/// <summary>
		/// Returns false if any node is at least nDiscSize bytes. Here a node of exactly that size
		/// counts as too large, while CalculateNodeToBurn accepts a node equal to the limit.
		/// </summary>
		private bool CheckBurnDiscSupport(long nDiscSize, List<BURN_DATA> BurnDataList)
		{
			for (int i = 0; i <= BurnDataList.Count - 1; i++)
			{
				if (BurnDataList[i].nSize >= nDiscSize)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the number of CDs needed. A CD_NEED value already in eRyInfo.dat is returned
		/// without scanning. That path leaves bBurnCDSupport as it is and throws if the stored text
		/// is not a number.
		/// </summary>
		public override int CalculateCDNeed()
		{
			base.StartLog("BurnAppClass: CalculateCDNeed()");
			int nCDCount = 1;
			long lApplicationSize = 0L;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
			eRyImport.GetPrivateProfileString(eRyConstants.ERY_INFO_APP_APPNAME, eRyConstants.CD_NEED, "", stringBuilder, (uint)stringBuilder.Capacity, base.szeRyInstallPath + "\\eRyInfo.dat");
			if (stringBuilder.Length != 0)
			{
				nCDCount = Convert.ToInt32(stringBuilder.ToString());
				base.nCDNeed = nCDCount;
				return nCDCount;
			}
			long lBurnNodeSize = 0L;
			int nNodeEndNum = 0;
			if (this.NecessaryDataListForCalculatingDISCNeed.Count == 0 || this.nNecessarySizeForCalculatingDISCNeed == 0L)
			{
				this.nNecessarySizeForCalculatingDISCNeed = this.GetNecessaryListNode(this.szSourcePath, ref this.NecessaryDataListForCalculatingDISCNeed);
			}
			base.StartLog("nNecessarySizeForCalculatingDISCNeed: " + this.nNecessarySizeForCalculatingDISCNeed.ToString());
			base.StartLog("NecessaryList count: " + this.NecessaryDataListForCalculatingDISCNeed.Count.ToString());
			if (this.AppDataListForCalculatingDISCNeed.Count == 0 || this.nAppDataSizeForCalculatingDISCNeed == 0L)
			{
				this.nAppDataSizeForCalculatingDISCNeed = this.GetAppDRVListNode(this.szSourcePath, ref this.AppDataListForCalculatingDISCNeed);
			}
			base.StartLog("nAppDataSize: " + this.nAppDataSizeForCalculatingDISCNeed.ToString());
			base.StartLog("AppDataListForCalculatingDISCNeed: " + this.AppDataListForCalculatingDISCNeed.Count.ToString());
			// On TELMETIX, one app node too large for a CD after the necessary data makes CDs
			// unusable, and the count becomes BURN_CD_NOT_SUPPORT.
			if (base.PlatformBrandEnum == PLATFORM_BRAND.TELMETIX && !this.CheckBurnDiscSupport(eRyConstants.BURN_CD_SIZE - this.nNecessarySizeForCalculatingDISCNeed, this.AppDataListForCalculatingDISCNeed))
			{
				nCDCount = eRyConstants.BURN_CD_NOT_SUPPORT;
				this.bBurnCDSupport = false;
			}
			else if (this.nNecessarySizeForCalculatingDISCNeed + this.nAppDataSizeForCalculatingDISCNeed < eRyConstants.BURN_CD_SIZE)
			{
				lApplicationSize = this.nNecessarySizeForCalculatingDISCNeed + this.nAppDataSizeForCalculatingDISCNeed;
				nCDCount = 1;
			}
			else
			{
				// Each CD repeats the necessary data, so lApplicationSize adds it once per disc.
				// Example: necessary 100, CD size 700, nodes of 400, 400 and 400. Each disc fits
				// one node, giving 3 CDs and 1500 bytes in total.
				long remainingDiscSize = eRyConstants.BURN_CD_SIZE - this.nNecessarySizeForCalculatingDISCNeed;
				while (this.AppDataListForCalculatingDISCNeed.Count != 0)
				{
					// nNodeEndNum carries the last node placed on the disc just planned. The increment
					// below moves it to the first node of the next disc, and lBurnNodeSize is reset so each
					// disc starts empty. The loop ends once a call reports that the final node has
					// been placed.
					if (this.CalculateNodeToBurn(ref this.AppDataListForCalculatingDISCNeed, ref nNodeEndNum, ref lBurnNodeSize, remainingDiscSize, nCDCount))
					{
						lApplicationSize = lApplicationSize + lBurnNodeSize + this.nNecessarySizeForCalculatingDISCNeed;
						break;
					}
					lApplicationSize = lApplicationSize + lBurnNodeSize + this.nNecessarySizeForCalculatingDISCNeed;
					nNodeEndNum++;
					lBurnNodeSize = 0L;
					nCDCount++;
				}
			}
			if (base.bLog)
			{
				// Writes the estimate list, with each node's disc number and running size, to the
				// log file as INI sections.
				this.LogListNodeToFile(this.AppDataListForCalculatingDISCNeed, eRyConstants.APP_DISC_CD);
			}
			base.nCDNeed = nCDCount;
			this.WriteToeRyInfo(eRyConstants.ERY_INFO_APP_APPNAME, eRyConstants.CD_NEED, base.nCDNeed.ToString());
			// When CDs are not supported on this brand, lApplicationSize is still 0, so no ApplicationSize is
			// written.
			if (base.PlatformBrandEnum != PLATFORM_BRAND.TELMETIX || this.bBurnCDSupport)
			{
				this.WriteToeRyInfo(eRyConstants.ERY_INFO, eRyConstants.APPLICATION_SIZE, lApplicationSize.ToString());
			}
			return nCDCount;
		}

		/// <summary>
		/// Counts DVD+R discs with the same fill as CalculateDVDNeed but with BURN_DVD_PLUS_R_SIZE.
		/// It reads no cache, writes nothing and drops its size total. It overwrites the disc
		/// number and running size stored on the estimate nodes.
		/// </summary>
		public int CalculateDVDPlusRNeed()
		{
			base.StartLog("BurnAppClass: CalculateDVD-RNeed()");
			int nDVDCount = 1;
			long lApplicationSize = 0L;
			long lBurnNodeSize = 0L;
			int nNodeEndNum = 0;
			if (this.NecessaryDataListForCalculatingDISCNeed.Count == 0 || this.nNecessarySizeForCalculatingDISCNeed == 0L)
			{
				this.nNecessarySizeForCalculatingDISCNeed = this.GetNecessaryListNode(this.szSourcePath, ref this.NecessaryDataListForCalculatingDISCNeed);
			}
			if (this.AppDataListForCalculatingDISCNeed.Count == 0 || this.nAppDataSizeForCalculatingDISCNeed == 0L)
			{
				this.nAppDataSizeForCalculatingDISCNeed = this.GetAppDRVListNode(this.szSourcePath, ref this.AppDataListForCalculatingDISCNeed);
			}
			if (this.nNecessarySizeForCalculatingDISCNeed + this.nAppDataSizeForCalculatingDISCNeed < eRyConstants.BURN_DVD_PLUS_R_SIZE)
			{
				nDVDCount = 1;
				lApplicationSize = this.nNecessarySizeForCalculatingDISCNeed + this.nAppDataSizeForCalculatingDISCNeed;
			}
			else
			{
				long remainingDiscSize = eRyConstants.BURN_DVD_PLUS_R_SIZE - this.nNecessarySizeForCalculatingDISCNeed;
				while (this.AppDataListForCalculatingDISCNeed.Count != 0)
				{
					if (this.CalculateNodeToBurn(ref this.AppDataListForCalculatingDISCNeed, ref nNodeEndNum, ref lBurnNodeSize, remainingDiscSize, nDVDCount))
					{
						lApplicationSize = lApplicationSize + lBurnNodeSize + this.nNecessarySizeForCalculatingDISCNeed;
						break;
					}
					lApplicationSize = lApplicationSize + lBurnNodeSize + this.nNecessarySizeForCalculatingDISCNeed;
					nNodeEndNum++;
					lBurnNodeSize = 0L;
					nDVDCount++;
				}
			}
			return nDVDCount;
		}

		/// <summary>
		/// Returns the DVD count, read from the CD-style cache in eRyInfo.dat when present.
		/// Otherwise it is computed, combined with the DVD+R count, stored, and stored again as
		/// ApplicationSize, which replaces any value CalculateCDNeed wrote.
		/// </summary>
		public override int CalculateDVDNeed()
		{
			base.StartLog("BurnAppClass: CalculateDVDNeed()");
			int nDVDCount = 1;
			long lApplicationSize = 0L;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
			eRyImport.GetPrivateProfileString(eRyConstants.ERY_INFO_APP_APPNAME, eRyConstants.DVD_NEED, "", stringBuilder, (uint)stringBuilder.Capacity, base.szeRyInstallPath + "\\eRyInfo.dat");
			if (stringBuilder.Length != 0)
			{
				nDVDCount = Convert.ToInt32(stringBuilder.ToString());
				base.nDVDNeed = nDVDCount;
				return nDVDCount;
			}
			long lBurnNodeSize = 0L;
			int nNodeEndNum = 0;
			if (this.NecessaryDataListForCalculatingDISCNeed.Count == 0 || this.nNecessarySizeForCalculatingDISCNeed == 0L)
			{
				this.nNecessarySizeForCalculatingDISCNeed = this.GetNecessaryListNode(this.szSourcePath, ref this.NecessaryDataListForCalculatingDISCNeed);
			}
			if (this.AppDataListForCalculatingDISCNeed.Count == 0 || this.nAppDataSizeForCalculatingDISCNeed == 0L)
			{
				this.nAppDataSizeForCalculatingDISCNeed = this.GetAppDRVListNode(this.szSourcePath, ref this.AppDataListForCalculatingDISCNeed);
			}
			if (this.nNecessarySizeForCalculatingDISCNeed + this.nAppDataSizeForCalculatingDISCNeed < eRyConstants.BURN_DVD_SIZE)
			{
				nDVDCount = 1;
				lApplicationSize = this.nNecessarySizeForCalculatingDISCNeed + this.nAppDataSizeForCalculatingDISCNeed;
			}
			else
			{
				long remainingDiscSize = eRyConstants.BURN_DVD_SIZE - this.nNecessarySizeForCalculatingDISCNeed;
				while (this.AppDataListForCalculatingDISCNeed.Count != 0)
				{
					if (this.CalculateNodeToBurn(ref this.AppDataListForCalculatingDISCNeed, ref nNodeEndNum, ref lBurnNodeSize, remainingDiscSize, nDVDCount))
					{
						lApplicationSize = lApplicationSize + lBurnNodeSize + this.nNecessarySizeForCalculatingDISCNeed;
						break;
					}
					lApplicationSize = lApplicationSize + lBurnNodeSize + this.nNecessarySizeForCalculatingDISCNeed;
					nNodeEndNum++;
					lBurnNodeSize = 0L;
					nDVDCount++;
				}
			}
			// The log runs before CalculateDVDPlusRNeed, because that call overwrites the per-node
			// disc fields on the same list.
			if (base.bLog)
			{
				this.LogListNodeToFile(this.AppDataListForCalculatingDISCNeed, eRyConstants.APP_DISC_DVD);
			}
			int nDVDPlusRCount = this.CalculateDVDPlusRNeed();
			// When the two counts differ, both are packed into one number, DVD count times ten
			// plus DVD+R count. For example, 2 and 3 give 23. A value that matches both counts is
			// stored as it is, such as 2.
			if (nDVDPlusRCount != nDVDCount)
			{
				nDVDCount = nDVDCount * 10 + nDVDPlusRCount;
			}
			base.nDVDNeed = nDVDCount;
			this.WriteToeRyInfo(eRyConstants.ERY_INFO_APP_APPNAME, eRyConstants.DVD_NEED, base.nDVDNeed.ToString());
			this.WriteToeRyInfo(eRyConstants.ERY_INFO, eRyConstants.APPLICATION_SIZE, lApplicationSize.ToString());
			return nDVDCount;
		}

		/// <summary>
		/// Reads the cached CD count and returns 0 when none is stored, without computing one. A
		/// stored BURN_CD_NOT_SUPPORT sets bBurnCDSupport to false again, which the cached path of
		/// CalculateCDNeed does not do.
		/// </summary>
		public override int ReadCDNeed()
		{
			base.StartLog("BurnAppClass: ReadCDNeed()");
			int nCDCount = 0;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
			eRyImport.GetPrivateProfileString(eRyConstants.ERY_INFO_APP_APPNAME, eRyConstants.CD_NEED, "", stringBuilder, (uint)stringBuilder.Capacity, base.szeRyInstallPath + "\\eRyInfo.dat");
			if (stringBuilder.Length != 0)
			{
				nCDCount = Convert.ToInt32(stringBuilder.ToString());
				if (nCDCount == eRyConstants.BURN_CD_NOT_SUPPORT)
				{
					this.bBurnCDSupport = false;
				}
				base.nCDNeed = nCDCount;
			}
			return nCDCount;
		}

		/// <summary>
		/// Reads the cached DVD value as stored, including the packed two-count form. Returns 0
		/// when it is absent.
		/// </summary>
		public override int ReadDVDNeed()
		{
			base.StartLog("BurnAppClass: ReadDVDNeed()");
			int nDVDCount = 0;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
			eRyImport.GetPrivateProfileString(eRyConstants.ERY_INFO_APP_APPNAME, eRyConstants.DVD_NEED, "", stringBuilder, (uint)stringBuilder.Capacity, base.szeRyInstallPath + "\\eRyInfo.dat");
			if (stringBuilder.Length != 0)
			{
				nDVDCount = Convert.ToInt32(stringBuilder.ToString());
				base.nDVDNeed = nDVDCount;
			}
			return nDVDCount;
		}

		/// <summary>
		/// Converts the stored ApplicationSize from bytes to whole MiB by integer division. For
		/// example, 1572864000 bytes gives 1500. Returns 0 when no size is stored.
		/// </summary>
		public int GetEstimateBurnSize()
		{
			base.StartLog("BurnAppClass: GetEstimateBurnSize()");
			long lEstimateSize = 0L;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(64);
			eRyImport.GetPrivateProfileString(eRyConstants.ERY_INFO, eRyConstants.APPLICATION_SIZE, "", stringBuilder, (uint)stringBuilder.Capacity, base.szeRyInstallPath + "\\eRyInfo.dat");
			if (stringBuilder.Length != 0)
			{
				lEstimateSize = Convert.ToInt64(stringBuilder.ToString());
				return Convert.ToInt32(lEstimateSize / 1048576L);
			}
			return 0;
		}

		public override long CalculateSizeToBurn()
		{
			base.StartLog("BurnAppClass: CalculateSizeToBurn()");
			return base.lBurnSourceSize;
		}

		/// <summary>
		/// Stores and returns the total source size minus the bytes planned for the current disc.
		/// </summary>
		public override long CalcalateElaspedSize()
		{
			base.StartLog("BurnAppClass: CalcalateElaspedSize()");
			base.lElapsedSize = base.lBurnSourceSize - base.ThisBurnDiscInfo.lThisBurnDataSize;
			return base.lElapsedSize;
		}

		/// <summary>
		/// Burns whatever PrepareThisBurnDataList put into the engine's file list, using the
		/// current disc label and verify flag. It reports true whatever the engine does.
		/// </summary>
		public override bool StartBurn()
		{
			base.StartLog("BurnAppClass: StartBurn()");
			base.WinBurnEngine.BM_BurnDisc(base.eRyKernelHwnd, base.nODDid, false, "", "", base.ThisBurnDiscInfo.szBurnDiscLabel, base.ThisBurnDiscInfo.bVerify, true);
			return true;
		}

		/// <summary>
		/// Only empties the engine's file list. Nothing is burned.
		/// </summary>
		public void StartFakeBurn()
		{
			base.StartLog("BurnAppClass: StartFakeBurn()");
			base.WinBurnEngine.BM_ClearFileList();
		}

		/// <summary>
		/// True once the current disc's last node is the final entry of AppDataList, meaning no app
		/// nodes are left for another disc.
		/// </summary>
		public override bool IsBurnProcessFinish()
		{
			base.StartLog("BurnAppClass: IsBurnProcessFinish()");
			if (base.ThisBurnDiscInfo.nEndNodeNumber == this.AppDataList.Count - 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Appends the necessary entries and returns their bytes. Autorun.inf in the source root is
		/// one file entry. Each file in AutorunX whose full path does not contain ".log" is also a
		/// file entry, and each AutorunX subfolder is one folder entry sized by GetFolderSize.
		/// </summary>
		private long GetNecessaryListNode(string szFolder, ref List<BURN_DATA> BurnDataList)
		{
			base.StartLog("BurnAppClass: GetNecessaryListNode()");
			base.StartLog("szFolder = " + szFolder);
			base.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
			long lTotalSize = 0L;
			if (Directory.Exists(szFolder))
			{
				try
				{
					if (File.Exists(szFolder + "\\Autorun.inf"))
					{
						FileInfo fileInfo = new FileInfo(szFolder + "\\Autorun.inf");
						string szDestination = this.ParseSourceFileToDestination(fileInfo.FullName, szFolder, fileInfo.Name);
						lTotalSize += Convert.ToInt64(fileInfo.Length);
						BurnDataList.Add(new BURN_DATA(true, fileInfo.Length, fileInfo.FullName, szDestination, 0, 0L, DISC_KIND_ENUM.APP_DISC, 0));
					}
					// If AutorunX is missing, the exception is caught below. The result then holds
					// only the Autorun.inf entry, if that file exists.
					DirectoryInfo directoryInfo = new DirectoryInfo(szFolder + "\\AutorunX");
					FileInfo[] files = directoryInfo.GetFiles();
					for (int i = 0; i < files.Length; i++)
					{
						FileInfo fileInfo = files[i];
						if (fileInfo.FullName.IndexOf(".log") == -1)
						{
							string szDestination = this.ParseSourceFileToDestination(fileInfo.FullName, szFolder, fileInfo.Name);
							lTotalSize += Convert.ToInt64(fileInfo.Length);
							BurnDataList.Add(new BURN_DATA(true, fileInfo.Length, fileInfo.FullName, szDestination, 0, 0L, DISC_KIND_ENUM.APP_DISC, 0));
						}
					}
					BaseFunctionClass baseFunctionClass = new BaseFunctionClass();
					string[] directories = Directory.GetDirectories(szFolder + "\\AutorunX");
					for (int i = 0; i < directories.Length; i++)
					{
						string szSubFolder = directories[i];
						long folderSize = baseFunctionClass.GetFolderSize(szSubFolder);
						string szDestination = this.ParseSourceFolderToDestination(szSubFolder, szFolder);
						// Folder entries end in a backslash, both source and destination. The
						// destination joins the parsed parent destination with the folder's own
						// name.
						BurnDataList.Add(new BURN_DATA(false, folderSize, szSubFolder + "\\", szDestination + this.ParseDirectoryName(szSubFolder) + "\\", 0, 0L, DISC_KIND_ENUM.APP_DISC, 0));
						lTotalSize += folderSize;
					}
				}
				catch (Exception)
				{
					// On an I/O error the entries added before it stay in the list, and their
					// size is returned.
					return lTotalSize;
				}
			}
			return lTotalSize;
		}

		/// <summary>
		/// Appends one node per second-level subfolder of every top-level folder except AutorunX,
		/// compared by full path without regard to case. Files at those two levels are not
		/// included. The order returned by Directory.GetDirectories decides which discs the nodes
		/// land on. I/O errors here are not caught.
		/// </summary>
		private long GetAppDRVListNode(string szFolder, ref List<BURN_DATA> BurnDataList)
		{
			base.StartLog("BurnAppClass: GetAppDRVListNode()");
			base.StartLog("szFolder = " + szFolder);
			base.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
			long lTotalSize = 0L;
			if (Directory.Exists(szFolder))
			{
				string[] directories = Directory.GetDirectories(szFolder);
				for (int i = 0; i < directories.Length; i++)
				{
					string szSubFolder = directories[i];
					if (string.Compare(szSubFolder, szFolder + "\\AutorunX", StringComparison.OrdinalIgnoreCase) != 0)
					{
						string[] subDirectories = Directory.GetDirectories(szSubFolder);
						for (int j = 0; j < subDirectories.Length; j++)
						{
							string szNodeFolder = subDirectories[j];
							string szDestination = this.ParseSourceFolderToDestination(szNodeFolder, szFolder);
							BaseFunctionClass baseFunctionClass = new BaseFunctionClass();
							long folderSize = baseFunctionClass.GetFolderSize(szNodeFolder);
							BurnDataList.Add(new BURN_DATA(false, folderSize, szNodeFolder + "\\", szDestination + this.ParseDirectoryName(szNodeFolder) + "\\", 0, 0L, DISC_KIND_ENUM.APP_DISC, 0));
							lTotalSize += folderSize;
						}
					}
				}
			}
			return lTotalSize;
		}

		/// <summary>
		/// Writes each node as an INI section named AppName plus its index, with six keys, into
		/// szLogPath. A space line is then appended to the same file. It returns false at the first
		/// failed write, leaving the later nodes unwritten.
		/// </summary>
		private bool LogListNodeToFile(List<BURN_DATA> BurnDataList, string AppName)
		{
			base.StartLog("BurnAppClass: LogListNodeToFile()");
			base.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
			base.StartLog("AppName = " + AppName);
			string szFilePath = base.szLogPath;
			for (int i = 0; i < BurnDataList.Count; i++)
			{
				if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), eRyConstants.NODE_INFO_STRING_ISFILE, BurnDataList[i].bIsFile.ToString(), szFilePath))
				{
					return false;
				}
				if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), eRyConstants.NODE_INFO_STRING_SIZE, BurnDataList[i].nSize.ToString(), szFilePath))
				{
					Marshal.GetLastWin32Error();
					return false;
				}
				if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), eRyConstants.NODE_INFO_STRING_SOURCE_PATH, BurnDataList[i].szSourcePath, szFilePath))
				{
					return false;
				}
				if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), eRyConstants.NODE_INFO_STRING_DESTINATION_PATH, BurnDataList[i].szDestinationPath, szFilePath))
				{
					return false;
				}
				if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), eRyConstants.NODE_INFO_STRING_TOTAL_DISC_NUMBER, BurnDataList[i].nTotalDiscNumber.ToString(), szFilePath))
				{
					return false;
				}
				if (!eRyImport.WritePrivateProfileString(AppName + i.ToString(), eRyConstants.NODE_INFO_STRING_DISC_TOTAL_SIZE, BurnDataList[i].nDiscTotalSize.ToString(), szFilePath))
				{
					return false;
				}
				using (StreamWriter streamWriter = File.AppendText(szFilePath))
				{
					streamWriter.WriteLine(" ");
					streamWriter.Close();
				}
			}
			return true;
		}

		/// <summary>
		/// Writes one key to eRyInfo.dat in the install path. This is the file the Calculate, Read
		/// and GetEstimateBurnSize methods read their cached values from.
		/// </summary>
		private bool WriteToeRyInfo(string AppName, string KeyName, string WriteString)
		{
			base.StartLog("BurnAppClass: WriteToeRyInfo()");
			base.StartLog("AppName = " + AppName);
			base.StartLog("KeyName = " + KeyName);
			base.StartLog("WriteString = " + WriteString);
			string szeRyInfoPath = base.szeRyInstallPath + "\\eRyInfo.dat";
			return eRyImport.WritePrivateProfileString(AppName, KeyName, WriteString, szeRyInfoPath);
		}

		/// <summary>
		/// Fills one disc in list order, starting at EndNodeNumber with Sum already used. A node
		/// that fits is added and stamped with the disc number and running total. A node that does
		/// not fit this disc but fits an empty one ends the disc. A node larger than
		/// RemainingDiscSize is flagged invalid and skipped.
		/// </summary>
		private bool CalculateNodeToBurn(ref List<BURN_DATA> BurnDataList, ref int EndNodeNumber, ref long Sum, long RemainingDiscSize, int ThisBurnDiscNumber)
		{
			base.StartLog("BurnAppClass: CalculateNodeToBurn()");
			base.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
			base.StartLog("EndNodeNumber = " + EndNodeNumber.ToString());
			base.StartLog("Sum = " + Sum.ToString());
			base.StartLog("RemainingDiscSize = " + RemainingDiscSize.ToString());
			base.StartLog("ThisBurnDiscNumber = " + ThisBurnDiscNumber.ToString());
			while (EndNodeNumber < BurnDataList.Count)
			{
				if (Sum + BurnDataList[EndNodeNumber].nSize <= RemainingDiscSize)
				{
					Sum += BurnDataList[EndNodeNumber].nSize;
					BurnDataList[EndNodeNumber].nTotalDiscNumber = ThisBurnDiscNumber;
					BurnDataList[EndNodeNumber].nDiscTotalSize = Sum;
					EndNodeNumber++;
				}
				else
				{
					// This branch is reached only when Sum is above zero, because a node that fits
					// an empty disc takes the first branch. So every call places or skips at least
					// one node, and the counting loops always move forward.
					if (BurnDataList[EndNodeNumber].nSize <= RemainingDiscSize)
					{
						break;
					}
					BurnDataList[EndNodeNumber].bValidSize = false;
					base.StronglyLog("Invalid size node. " + BurnDataList[EndNodeNumber].szSourcePath);
					EndNodeNumber++;
				}
			}
			// The loop leaves EndNodeNumber one past the last node placed or skipped. Stepping
			// back makes it that node's index, and the result is true when this is the list's
			// final node.
			EndNodeNumber--;
			return EndNodeNumber == BurnDataList.Count - 1;
		}

		/// <summary>
		/// Writes the nodes from nLogStartNode to nLogEndNode, both included, through StartLog with
		/// keys such as "App_Disc2_Node5".
		/// </summary>
		private bool LogListNodeToFile(List<BURN_DATA> BurnDataList, int nLogStartNode, int nLogEndNode, string AppName, string szLogPath)
		{
			base.StartLog("BurnAppClass: ");
			base.StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
			base.StartLog("nLogStartNode = " + nLogStartNode.ToString());
			base.StartLog("nLogEndNode = " + nLogEndNode.ToString());
			base.StartLog("AppName = " + AppName);
			base.StartLog("szLogPath = " + szLogPath);
			for (int i = nLogStartNode; i <= nLogEndNode; i++)
			{
				string szLogKeyName = AppName + "_Node" + i.ToString();
				base.StartLog(szLogKeyName + " IsFile = " + BurnDataList[i].bIsFile.ToString());
				base.StartLog(szLogKeyName + " Size = " + BurnDataList[i].nSize.ToString());
				base.StartLog(szLogKeyName + " SourcePath = " + BurnDataList[i].szSourcePath);
				base.StartLog(szLogKeyName + " DestinationPath = " + BurnDataList[i].szDestinationPath);
				base.StartLog(szLogKeyName + " TotalDiscNumber = " + BurnDataList[i].nTotalDiscNumber.ToString());
				base.StartLog(szLogKeyName + " DiscTotalSize = " + BurnDataList[i].nDiscTotalSize.ToString());
			}
			return true;
		}

		/// <summary>
		/// Returns the text after the last backslash, or the input unchanged when it has none. For
		/// example, "C:\\A\\Drv" gives "Drv".
		/// </summary>
		private string ParseDirectoryName(string szDirectoryPath)
		{
			if (szDirectoryPath.IndexOf("\\") == -1)
			{
				return szDirectoryPath;
			}
			string szName = szDirectoryPath;
			int startIndex;
			while (true)
			{
				startIndex = szName.IndexOf("\\");
				if (startIndex == -1)
				{
					break;
				}
				szName = szName.Remove(0, startIndex + 1);
			}
			return szName;
		}

		/// <summary>
		/// False only when CDs were found unusable for this content and the current media is a CD.
		/// </summary>
		public bool IsThisDiscBurnAvailable()
		{
			return this.bBurnCDSupport || base.ThisBurnDiscMediaInfo.EnumDiscType != DISC_TYPE.CD;
		}
	}
}

/*
 * Turns folder paths into absolute, backslash-terminated form and lists every file under a folder,
 * recursing through subfolders. EnumAllFiles passes through EnumAllFilesWithFilter to
 * EnumAllFilesWF, which lists the root folder and then each folder that EnumAllDirs finds
 * depth-first, using EnumFilesInDirectoryWithFilter for each one; that method keeps each folder's
 * names in sorted order. Every stage re-runs QualifyPath on its input, which leaves an already
 * qualified drive path unchanged. Mode 1 yields full paths, and mode 0 strips the root so names
 * are relative to it. Exceptions from the DirectoryInfo calls are not caught here.
 */
using System;
using System.IO;
using System.Collections.Specialized;

namespace MSBurningEngine
{
    public class ListDisk
    {
        private bool DirectoryExists(string szDirPath)
        {
            return Directory.Exists(szDirPath);
        }
        private bool EnumFilesInDirectory(string sourceDirectory, ref StringCollection files, int mode)
        {
            return EnumFilesInDirectoryWithFilter("*.*", sourceDirectory, ref files, mode);
        }
        /// <summary>
        /// Adds the files directly inside one folder without entering subfolders. Returns false,
        /// adding nothing, when the path fails QualifyPath or the folder does not exist.
        /// </summary>
        private bool EnumFilesInDirectoryWithFilter(string strFilter, string sourceDirectory, ref StringCollection files, int mode)
        {
            string root_name = sourceDirectory;

            bool result = true;

            result = QualifyPath(ref root_name);
            if (result)
            {
                if (DirectoryExists(root_name))
                {
                    result = true;
                    DirectoryInfo directChild = new DirectoryInfo(root_name);
                    FileInfo[] findFiles = directChild.GetFiles();
                    foreach (FileInfo findFile in findFiles)
                    {
                        bool bFind = false;
                        string filename;
                        filename = findFile.Name;

                        if (1 == mode)
                        {
                            // root_name ends with a backslash after QualifyPath, so D:\sub\ plus
                            // x.bin gives D:\sub\x.bin.
                            filename = root_name + filename;
                        }

                        // Inserts before the first entry that string.Compare, a culture-sensitive
                        // comparison, ranks greater; with [a.txt, c.txt] present, b.txt goes in at
                        // index 1. Callers pass an empty or cleared collection, so each folder's
                        // list comes out sorted.
                        for (int i = 0; i < files.Count; i++)
                        {
                            if (string.Compare(files[i], filename) > 0)
                            {
                                files.Insert(i, filename);
                                bFind = true;
                                break;
                            }
                        }
                        if (!bFind)
                        {
                            files.Add(filename);
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Appends a trailing backslash when the path ends in neither separator, then makes any
        /// path not starting with two backslashes absolute through QualifyFile. For the disc root
        /// E: this gives E:\, which QualifyFile keeps as is because it begins with a drive letter.
        /// </summary>
        public bool QualifyPath(ref string str)
        {
            bool bValid = true;
            str.Replace("/", "\\");

            if ((str.Length > 0) && (!str.EndsWith("\\")) && (!str.EndsWith("/")))
            {
                str = str + "\\";
            }

            if ((str.Length < 2) || (!(str.StartsWith("\\\\"))))
            {
                bValid = QualifyFile(ref str);
            }

            return bValid;
        }

        /// <summary>
        /// Only a path without a drive prefix is rewritten, against the process current directory:
        /// leading ..\ steps climb it, a leading backslash takes its drive, and anything else goes
        /// under it. The split parts are then screened by TestPart.
        /// </summary>
        private bool QualifyFile(ref string str)
        {
            bool bValid = true;

            string tmp_path = "";
            string tmp_dir = "";
            string tmp_name = "";
            string tmp_ext = "";
            string tmp_dot_ext = "";

            str.Replace("/", "\\");

            if (str[1] == ':')
            {
                tmp_path = str.Substring(0, 2);
            }

            if (tmp_path.Equals(""))
            {
                // For ..\data\ the last backslash is the final character, so tmp_dir is ..\data
                // and tmp_name is the lone backslash.
                tmp_dir = str.Substring(0, str.LastIndexOf("\\"));
                tmp_name = str.Substring(str.LastIndexOf("\\"), str.Length - str.LastIndexOf("\\"));
                // A folder path ends with the separator added above, so its name part holds no dot.
                if (tmp_name.LastIndexOf(".") != -1)
                {
                    tmp_dot_ext = tmp_name.Substring(tmp_name.LastIndexOf("."), tmp_name.Length - tmp_name.LastIndexOf("."));
                    tmp_ext = tmp_name.Substring(tmp_name.LastIndexOf("."));
                }

                string szOriPath = tmp_dir;
                string szCurrPath = System.Environment.CurrentDirectory;

                // With current directory C:\work\app, ..\data\ climbs once to C:\work and becomes
                // C:\work\data\.
                if (szOriPath.Length > 2 && szOriPath.Substring(0, 3) == "..\\")
                {
                    while (szOriPath.Length > 2)
                    {
                        if (szOriPath.Substring(0, 3) == "..\\")
                        {
                            // Each .. is applied by changing the process-wide current directory,
                            // which is read back below and then set back to the saved szCurrPath.
                            System.Environment.CurrentDirectory = "..";
                            szOriPath = szOriPath.Substring(3, szOriPath.Length - 3);
                        }
                        else
                            break;
                    }


                    str = System.Environment.CurrentDirectory;

                    str += '\\';
                    str += szOriPath;
                    str += tmp_name;
                    System.Environment.CurrentDirectory = szCurrPath;
                }
                else if (szOriPath.Length > 0 && szOriPath[0] == '\\')
                {
                    // A root-relative path takes the drive of the current directory: \data\ under
                    // C:\work becomes C:\data\.
                    if (szCurrPath[1] == ':')
                    {
                        tmp_path = szCurrPath.Substring(0, 2);
                    }
                    str = tmp_path + str;
                }
                else
                {
                    // A plain relative path goes under the current directory: data\ under C:\work
                    // becomes C:\work\data\.
                    str = '\\' + str;
                    str = szCurrPath + str;
                }
            }

            // tmp_dir, tmp_ext and tmp_dot_ext are filled only for a path without a drive prefix,
            // so a drive path always passes; a colon, asterisk or question mark in any part makes
            // the path invalid.
            if (!(TestPart(tmp_dir) && TestPart(tmp_ext) && TestPart(tmp_dot_ext)))
                bValid = false;

            return bValid;
        }


        /// <summary>
        /// Lists every folder below sourceDirectory through EnumAllDirs; EnumAllFilesWF calls it
        /// with mode 1, which keeps the full paths as EnumAllDirs returns them.
        /// </summary>
        private bool EnumAllDirectories(ref string sourceDirectory, ref StringCollection directories, int mode)
        {
            string root_name = sourceDirectory;

            bool result = true;

            result = QualifyPath(ref root_name);
            if (result)
            {
                result = EnumAllDirs(ref sourceDirectory, ref directories);

                if (mode == 0)
                {
                    StringCollection tmp = new StringCollection();
                    for (int i = 0; i < directories.Count; i++)
                    {

                        string val1 = directories[i];
                        string val2 = val1.Substring(root_name.Length, val1.Length);
                        val2 = val2.Substring(0, val2.Length - 1);
                        tmp.Add(val2);
                    }
                    directories.Clear();
                    for (int i = 0; i < tmp.Count; i++)
                    {
                        directories.Add(tmp[i]);
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Walks the tree depth-first, adding each child's path, the qualified parent plus the
        /// child name with no trailing separator, before recursing into it. For root C:\r\ with
        /// children a and c, and b inside a, returned by GetDirectories in that order, the list is
        /// C:\r\a, C:\r\a\b, C:\r\c.
        /// </summary>
        public bool EnumAllDirs(ref string sourceDirectory, ref StringCollection directories)
        {
            string root_name = sourceDirectory;

            bool result = true;

            result = QualifyPath(ref root_name);
            if (result)
            {
                DirectoryInfo di = new DirectoryInfo(root_name);
                DirectoryInfo[] diTop = di.GetDirectories("*.*");
                Console.WriteLine("Number of directories with a p: {0}", diTop.Length);

                foreach (DirectoryInfo diChild in diTop)
                {
                    string new_path = root_name + diChild.Name;
                    directories.Add(new_path);
                    result = EnumAllDirs(ref new_path, ref directories);
                }
            }
            return result;
        }

        public bool EnumAllFiles(ref string sourceDirectory, ref StringCollection files, int mode)
        {
            return EnumAllFilesWithFilter("*.*", ref sourceDirectory, ref files, mode);
        }
        private bool EnumAllFilesWithFilter(string filter, ref string sourceDirectory, ref StringCollection files, int mode)
        {
            string root_name = sourceDirectory;

            bool result = false;

            // In mode 0 files must hold only entries under root_name, because the stripping step
            // cuts root_name.Length characters off every entry.
            if (QualifyPath(ref root_name))
            {
                result = EnumAllFilesWF(filter, ref root_name, ref files);
                if (result == false)
                {
                    string EnumErrorMsg = "EnumAllFilesWithFilter: EnumAllFilesWF Error, root_name=" + root_name;
                    VerificationProcedure.LogMessage("EnumAllFilesWithFilter", EnumErrorMsg);
                }
                if (mode == 0)
                {
                    StringCollection tmp = new StringCollection();
                    for (int i = 0; i < files.Count; i++)
                    {
                        string val = files[i];
                        // With root D:\, D:\sub\x.bin becomes sub\x.bin. This also runs after
                        // EnumAllFilesWF reports failure, on whatever it collected.
                        val = val.Substring(root_name.Length, val.Length - root_name.Length);
                        tmp.Add(val);
                    }
                    files.Clear();
                    for (int i = 0; i < tmp.Count; i++)
                    {
                        files.Add(tmp[i]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the root folder's files first, then each subfolder's files in EnumAllDirs
        /// order, all as full paths. filestmp2 is emptied after each folder so the sorted insert
        /// starts fresh every time.
        /// </summary>
        private bool EnumAllFilesWF(string filter, ref string sourceDirectory, ref StringCollection files)
        {
            StringCollection dirs = new StringCollection();
            StringCollection filestmp2 = new StringCollection();
            bool result = false;

            string root_name = sourceDirectory;

            if (QualifyPath(ref root_name))
            {
                if (EnumFilesInDirectoryWithFilter(filter, root_name, ref filestmp2, 1))
                {
                    for (int i = 0; i < filestmp2.Count; i++)
                    {
                        string f = filestmp2[i];
                        files.Add(f);
                    }
                    filestmp2.Clear();
                    result = true;
                }
                if (!result)
                {
                    string EnumErrorMsg = "EnumAllFilesWF: EnumFilesInDirectoryWithFilter Error, root_name=" + root_name;
                    VerificationProcedure.LogMessage("EnumAllFilesWF", EnumErrorMsg);
                }

                // result is set again from this step, so a failed root listing is logged but the
                // method still returns true when the subfolder walk succeeds.
                if (EnumAllDirectories(ref sourceDirectory, ref dirs, 1))
                {
                    for (int i = 0; i < dirs.Count; i++)
                    {
                        string _path = dirs[i];
                        // EnumAllDirs paths lack a trailing backslash; this adds it, and the
                        // QualifyPath inside EnumFilesInDirectoryWithFilter then leaves the path
                        // unchanged.
                        QualifyPath(ref _path);
                        if (EnumFilesInDirectoryWithFilter(filter, _path, ref filestmp2, 1))
                        {
                            for (int j = 0; j < filestmp2.Count; j++)
                            {
                                string fname = filestmp2[j];
                                files.Add(fname);
                            }
                            filestmp2.Clear();
                        }
                    }
                    result = true;
                }
                else
                {
                    string EnumErrorMsg = "EnumAllDirectories: EnumFilesInDirectoryWithFilter Error, root_name=" + dirs;
                    VerificationProcedure.LogMessage("EnumAllDirectories", EnumErrorMsg);
                    result = false;
                }

            }

            return result;
        }
        /// <summary>
        /// Returns the text before the last backslash, so D:\sub\x.bin gives D:\sub; with no
        /// backslash, LastIndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetDirectoryName(string str)
        {
            return str.Substring(0, str.LastIndexOf("\\"));
        }
        /// <summary>
        /// Rejects a part containing a colon, asterisk or question mark; an empty part passes.
        /// </summary>
        private bool TestPart(string str)
        {
            if (str.IndexOf(':') != -1)
                return false;

            if (str.IndexOf('*') != -1)
                return false;

            if (str.IndexOf('?') != -1)
                return false;

            return true;
        }
    }
}

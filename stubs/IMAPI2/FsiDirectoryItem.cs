// Stand-in for an IMAPI2FS directory item of a file system image: the tree of folders and files queued for the disc.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace IMAPI2Stub
{
    /// <summary>
    /// One folder of the image. Paths are relative to this folder, parts separated by "\" (a
    /// leading "\" is allowed). Files are kept as their source: a host file or a COM stream.
    /// </summary>
    [ComVisible(true)]
    public class FsiDirectoryItem : IMAPI2FS.IFsiDirectoryItem, IMAPI2FS.IFsiItem
    {
        private readonly string m_FullPath;
        private readonly SortedDictionary<string, FsiDirectoryItem> m_Dirs = new SortedDictionary<string, FsiDirectoryItem>(StringComparer.OrdinalIgnoreCase);
        private readonly SortedDictionary<string, object> m_Files = new SortedDictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public FsiDirectoryItem(string fullPath)
        {
            m_FullPath = fullPath;
        }

        public string FullPath
        {
            get { return m_FullPath; }
        }

        public string Name
        {
            get { return m_FullPath.Substring(m_FullPath.LastIndexOf('\\') + 1); }
        }

        public int Count
        {
            get { return m_Dirs.Count + m_Files.Count; }
        }

        public IMAPI2FS.IFsiItem this[string path]
        {
            get
            {
                FsiDirectoryItem dir = FindDirectory(path);
                if (dir == null)
                {
                    throw new COMException("No folder " + path + " in the image.", unchecked((int)0xC0AAB11C));
                }
                return dir;
            }
        }

        public void AddDirectory(string path)
        {
            string[] parts = Split(path);
            FsiDirectoryItem parent = Walk(parts, parts.Length - 1);
            string name = parts[parts.Length - 1];
            if (parent == null || parent.m_Dirs.ContainsKey(name) || parent.m_Files.ContainsKey(name))
            {
                throw new COMException("Cannot add folder " + path + " to the image.", unchecked((int)0xC0AAB112));
            }
            parent.m_Dirs.Add(name, new FsiDirectoryItem(parent.Child(name)));
        }

        public void AddFile(string path, IMAPI2FS.FsiStream fileData)
        {
            string[] parts = Split(path);
            FsiDirectoryItem parent = Walk(parts, parts.Length - 1);
            string name = parts[parts.Length - 1];
            if (parent == null || parent.m_Dirs.ContainsKey(name) || parent.m_Files.ContainsKey(name))
            {
                throw new COMException("Cannot add file " + path + " to the image.", unchecked((int)0xC0AAB112));
            }
            parent.m_Files.Add(name, fileData);
        }

        /// <summary>
        /// Adds the host folder's files and subfolders below this folder (inside a folder of the
        /// same name when includeBaseDirectory is set); an existing folder is merged into.
        /// </summary>
        public void AddTree(string sourceDirectory, bool includeBaseDirectory)
        {
            DirectoryInfo source = new DirectoryInfo(sourceDirectory);
            if (!source.Exists)
            {
                throw new DirectoryNotFoundException("No folder " + sourceDirectory);
            }
            FsiDirectoryItem target = this;
            if (includeBaseDirectory)
            {
                target = GetOrAddDirectory(source.Name);
            }
            target.AddHostFolder(source);
        }

        private void AddHostFolder(DirectoryInfo source)
        {
            foreach (FileInfo file in source.GetFiles())
            {
                m_Files[file.Name] = file.FullName;
            }
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                GetOrAddDirectory(dir.Name).AddHostFolder(dir);
            }
        }

        private FsiDirectoryItem GetOrAddDirectory(string name)
        {
            FsiDirectoryItem dir;
            if (!m_Dirs.TryGetValue(name, out dir))
            {
                dir = new FsiDirectoryItem(Child(name));
                m_Dirs.Add(name, dir);
            }
            return dir;
        }

        /// <summary>Directory, file or nothing at a path below this folder.</summary>
        public IMAPI2FS.FsiItemType Find(string path)
        {
            string[] parts = Split(path);
            if (parts.Length == 0)
            {
                return IMAPI2FS.FsiItemType.FsiItemDirectory;
            }
            FsiDirectoryItem parent = Walk(parts, parts.Length - 1);
            string name = parts[parts.Length - 1];
            if (parent != null && parent.m_Dirs.ContainsKey(name))
            {
                return IMAPI2FS.FsiItemType.FsiItemDirectory;
            }
            if (parent != null && parent.m_Files.ContainsKey(name))
            {
                return IMAPI2FS.FsiItemType.FsiItemFile;
            }
            return IMAPI2FS.FsiItemType.FsiItemNotFound;
        }

        /// <summary>Calls onDir for every folder below and onFile for every file, paths relative to the root.</summary>
        public void Walk(Action<string> onDir, Action<string, object> onFile)
        {
            foreach (KeyValuePair<string, object> file in m_Files)
            {
                onFile(Child(file.Key).TrimStart('\\'), file.Value);
            }
            foreach (FsiDirectoryItem dir in m_Dirs.Values)
            {
                onDir(dir.m_FullPath.TrimStart('\\'));
                dir.Walk(onDir, onFile);
            }
        }

        private string Child(string name)
        {
            return m_FullPath.TrimEnd('\\') + "\\" + name;
        }

        private FsiDirectoryItem FindDirectory(string path)
        {
            string[] parts = Split(path);
            return Walk(parts, parts.Length);
        }

        private FsiDirectoryItem Walk(string[] parts, int count)
        {
            FsiDirectoryItem dir = this;
            for (int i = 0; i < count && dir != null; i++)
            {
                FsiDirectoryItem next;
                dir = dir.m_Dirs.TryGetValue(parts[i], out next) ? next : null;
            }
            return dir;
        }

        private static string[] Split(string path)
        {
            return path.Replace('/', '\\').Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // Not called by the engine.
        public DateTime CreationTime { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public DateTime LastAccessedTime { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public DateTime LastModifiedTime { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public bool IsHidden { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string FileSystemName(IMAPI2FS.FsiFileSystems fileSystem) { throw new NotImplementedException(); }
        public string FileSystemPath(IMAPI2FS.FsiFileSystems fileSystem) { throw new NotImplementedException(); }
        public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
        public IMAPI2FS.EnumFsiItems EnumFsiItems { get { throw new NotImplementedException(); } }
        public void Add(IMAPI2FS.IFsiItem Item) { throw new NotImplementedException(); }
        public void Remove(string path) { throw new NotImplementedException(); }
        public void RemoveTree(string path) { throw new NotImplementedException(); }
    }
}

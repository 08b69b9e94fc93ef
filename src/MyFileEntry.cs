/*
 * Holds one entry of a file picker's tree: its file info, parent directory entry, child list,
 * modification time and nesting depth. Entries sort by file name through the static Compare, and
 * isDirectory reports false when no file info is set.
 */
using System;
using TMA_Cloud;

namespace FenvaTra 
{ 
    public class MyFileEntry
    {
        #region Variables and Const Declarations -------------------------------------
        public MyFileInfo fileInfo = null;
        public MyFileEntry myParentDir = null;
        public MyArrayList<MyFileEntry> list = null;       // List of directory files.
        public DateTime mod_time;
        public int dirDepth;
        public bool isDisplay = true;       // Does this file entry get displayed for the user?

        public override string ToString()
        {
            return fileInfo.FileName;
        }

        public string SortString()
        {
            return fileName; 
        }

        public DateTime SortTime()
        {
            return mod_time;
        }

        /// <summary>
        /// Casts both arguments to MyFileEntry and orders them by file name with string CompareTo.
        /// An argument of another type throws InvalidCastException, and a null entry or fileInfo
        /// throws when its name is read.
        /// </summary>
        public static int Compare(object n1, object n2)
        {
            MyFileEntry a = (MyFileEntry)n1;
            MyFileEntry b = (MyFileEntry)n2;

            return a.SortString().CompareTo(b.SortString());
        }

        public bool isDirectory
        {
            get
            {
                if (fileInfo == null)
                    return false;
                else
                    return fileInfo.isDirectory;
            }
        }

        private string fileName
        {
            get
            {
                return fileInfo.FileName;
            }
        }
        #endregion

        #region  CONSTRUCTORS ---------------------------------------
        /// <summary>
        /// Stores the depth, parent entry and file info. The list stays null and isDisplay starts
        /// true.
        /// </summary>
        public MyFileEntry(string indent, MyFilePicker picker, MyFileInfo fi, MyFileEntry dir, int theDirDepth)
        {
            dirDepth = theDirDepth;
            myParentDir = dir;
            fileInfo = fi;

            MyRectangle rect = SysConst.kDef_FileExplorer_ItemSize;

        }
        #endregion

    }
}

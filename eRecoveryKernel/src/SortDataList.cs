namespace eRecoveryKernel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// this class use to store the data that want to sort. 
    /// </summary>
    public class SortDataList : IComparer<BURN_DATA>
    {
        #region "SortDataList"
        /// <summary>
        /// this class use to sort paths.according the length of string small to big. then the same lenght string 
        /// compare alphabet order.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(BURN_DATA x, BURN_DATA y)
        {
            // remove file extension string.
            string szXpath = x.szSourcePath.Substring(0, x.szSourcePath.Length - 4);
            // Both paths must be at least 4 characters long, or Substring throws
            // ArgumentOutOfRangeException. The last 4 characters are dropped, so "A\B.swm" becomes
            // "A\B" with length 3.
            string szYpath = y.szSourcePath.Substring(0, y.szSourcePath.Length - 4);

            // get path length.
            int iXLength = szXpath.Length;
            int iYLength = szYpath.Length;

            // Shorter paths sort first. For example, "D2D\a.swm" (length 5 after trimming) comes
            // before "D2D\IMAGES\a.swm".
            if (iXLength > iYLength)
            {
                return 1;
            }
            else if (iXLength < iYLength)
            {
                return -1;
            }
            else
            {
                // Ties are broken on the full path, extension included, using culture-sensitive
                // string comparison.
                return x.szSourcePath.CompareTo(y.szSourcePath);
            }
        }
        #endregion
    }
}

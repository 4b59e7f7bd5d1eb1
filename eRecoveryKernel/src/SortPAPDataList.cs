namespace eRecoveryKernel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// this class use to store the data of pap list in RecoveryPM config file.
    /// </summary>
    public class SortPAPDataList : IComparer<string>
    {
        #region "SortPAPDataList"
        /// <summary>
        /// this class use to sort key.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(string x, string y)
        {
            // Culture-sensitive string comparison. A null x throws NullReferenceException, while a
            // null y sorts before any string.
            return x.CompareTo(y);
        }
        #endregion
    }
}

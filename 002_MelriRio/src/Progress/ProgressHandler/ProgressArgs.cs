using System;
using System.Collections.Generic;

namespace MelriRio.Progress.ProgressHandler
{
    /// <summary>
    /// What a progress run changed, handed to its completion callback: the keys of the rows added,
    /// deleted and updated, the kind of data they belong to, and a free Tag for the caller's own
    /// bookkeeping.
    /// </summary>
    public class ProgressArgs : EventArgs
    {
        private List<string> addedKeys = new List<string>();
        private List<string> deletedKeys = new List<string>();
        private List<string> updatedKeys = new List<string>();

        /// <summary>
        /// The caller's data type (an enum value of the caller's own).
        /// </summary>
        public object DataType { get; set; }

        public object Tag { get; set; }

        public List<string> AddedKeys
        {
            get { return addedKeys; }
            set { addedKeys = value ?? new List<string>(); }
        }

        public List<string> DeletedKeys
        {
            get { return deletedKeys; }
            set { deletedKeys = value ?? new List<string>(); }
        }

        public List<string> UpdatedKeys
        {
            get { return updatedKeys; }
            set { updatedKeys = value ?? new List<string>(); }
        }

        /// <summary>
        /// True when the run added and deleted nothing, so existing rows only need refreshing.
        /// </summary>
        public bool IsOnlyUpdated
        {
            get { return addedKeys.Count == 0 && deletedKeys.Count == 0; }
        }

        /// <summary>
        /// Empties the key lists and the Tag; DataType is kept.
        /// </summary>
        public void Clear()
        {
            addedKeys.Clear();
            deletedKeys.Clear();
            updatedKeys.Clear();
            Tag = null;
        }
    }
}

using System;

namespace Pro.GallaLor.Common
{
    /// <summary>
    /// One progress message of a download (see ProgressDelegate).
    /// </summary>
    public class ProgressDelegateEventArgs : EventArgs
    {
        public ProgressDelegateEventArgs(string desc)
        {
            this.Desc = desc;
        }

        /// <summary>
        /// 进度描述
        /// </summary>
        public string Desc { get; private set; }
    }
}

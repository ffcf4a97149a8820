using System;

namespace ACCWidgets.Models
{
    /// <summary>
    /// The program's private memory in MiB, raised by App's RAM timer.
    /// </summary>
    public class RAMEventArgs : EventArgs
    {
        public RAMEventArgs(long ram)
        {
            RAM = ram;
        }

        public long RAM { get; private set; }
    }
}

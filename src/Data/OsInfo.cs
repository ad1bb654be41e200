/*
 * Holds an operating system description together with a flag for whether it is 64-bit.
 */
using System;

namespace WebLabelingActiveXConfigurator.Data
{
    internal class OsInfo
    {
        #region Properties

        public OperatingSystem OperatingSystem { get; set; }

        public bool Is64Bit { get; set; }

        #endregion
    }
}

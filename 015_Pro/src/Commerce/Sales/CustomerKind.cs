/*
 * Declares an internal two-value customer classification numbered from one rather than zero.
 */
using System.Windows;
using System.Windows.Controls;
using log4net;
using System.Security.Cryptography;
using System.Management;

using Jwsem.MainSDK.V2;
using System.Security.Permissions;

namespace Commerce.Sales
{
    enum CustomerKind
    {
        /// <summary>
        /// Starting at 1 leaves the default value 0 without a named member.
        /// </summary>
        Conv = 1,
        Customer = 2
    }
}

/*
 * Declares the COM interop types for Windows shell shortcut files. IFilePersist carries the IID of
 * IPersistFile and loads or saves a file. IShortcutLink carries the IID of IShellLinkW and reads
 * or writes a shortcut's properties. FindDataRecord is the find-data record that GetPath fills.
 * CreateShellLink creates a COM object and returns it as IShortcutLink. Every method keeps its
 * native HRESULT as the int return value, so callers must check it themselves.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace ShellInterop {
    internal static partial class ShellNative
    {
        /// <summary>
        /// Three distinct single bits, so they can be combined with bitwise OR into one uint flags
        /// value.
        /// </summary>
        internal const uint FlagValueOne = 1u;
        internal const uint FlagValueTwo = 2u;
        internal const uint FlagValueFour = 4u;
        /// <summary>
        /// Casting the new object to a ComImport interface makes the runtime query it for that IID;
        /// an object that lacks it throws InvalidCastException instead of yielding null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ShellNative.IShortcutLink CreateShellLink()
        {
            return (ShellNative.IShortcutLink)new
                ShellNative.Cj8UN98c1O2OGfon5k();
        }
        /// <summary>
        /// With InterfaceIsIUnknown, the runtime maps methods to vtable slots in declaration order
        /// after the IUnknown methods, so reordering, adding or removing a member would call the
        /// wrong native function.
        /// </summary>
        [ComImport]
        [Guid("0000010B-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IFilePersist
        {
            /// <summary>
            /// Listed first because it fills the slot the native interface inherits from IPersist.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetClassId(out Guid classId);

            /// <summary>
            /// The raw HRESULT is 0 when there are unsaved changes and 1 when there are none, so it
            /// cannot be read as a bool.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int IsDirty();

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Load([MarshalAs(UnmanagedType.LPWStr)] string fileName,
                     uint                                     mode);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Save([MarshalAs(UnmanagedType.LPWStr)] string fileName,
                     [MarshalAs(UnmanagedType.Bool)]   bool   remember);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SaveCompleted([MarshalAs(UnmanagedType.LPWStr)] string fileName);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetCurrentFile([Out]                            [MarshalAs(UnmanagedType.LPWStr)]
                               StringBuilder fileName);
        }
        /// <summary>
        /// The same ordering rule as IFilePersist applies: these eighteen methods mirror the native
        /// vtable from GetPath through SetPath.
        /// </summary>
        [ComImport]
        [Guid("000214F9-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IShortcutLink
        {
            /// <summary>
            /// maxLength must not exceed the StringBuilder's capacity, because the native side
            /// writes up to that many characters into the marshaled buffer.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetPath([Out] [MarshalAs(UnmanagedType.LPWStr)] StringBuilder file,
                        int                                                   maxLength,
                        ref                                                   FindDataRecord findData,
                        uint                                                  flags);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetIdList(out nint idList);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetIdList(nint idList);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetDescription([Out]                        [MarshalAs(UnmanagedType.LPWStr)]
                               StringBuilder description,
                               int                                            maxLength);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetDescription([MarshalAs(UnmanagedType.LPWStr)] string description);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetWorkingDirectory([Out]                         [MarshalAs(UnmanagedType.LPWStr)]
                                    StringBuilder directory,
                                    int                                             maxLength);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string directory);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetArguments([Out]                               [MarshalAs(UnmanagedType.LPWStr)]
                             StringBuilder arguments,
                             int                                                  maxLength);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetArguments([MarshalAs(UnmanagedType.LPWStr)] string arguments);

            /// <summary>
            /// The ushort packs the virtual key code in the low byte and the modifier flags in the
            /// high byte.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetHotkey(out ushort hotkey);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetHotkey(ushort hotkey);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetShowCommand(out uint showCommand);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetShowCommand(uint showCommand);

            /// <summary>
            /// iconIndex selects one icon among those stored in the file named by iconPath.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetIconLocation([Out]                          [MarshalAs(UnmanagedType.LPWStr)]
                                StringBuilder iconPath,
                                int                                            maxLength,
                                out                                            int iconIndex);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string iconPath,
                                int                                      iconIndex);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string relativePath,
                                uint                                     reserved);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Resolve(nint windowHandle,
                        uint flags);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetPath([MarshalAs(UnmanagedType.LPWStr)] string file);
        }
        /// <summary>
        /// Mirrors the native find-data layout field for field. Pack 4 and CharSet.Unicode keep the
        /// offsets and the two inline wide-character buffers matching, so fields must not be
        /// reordered or resized.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,
                      Pack = 4,
                      CharSet = CharSet.Unicode)]
        internal struct FindDataRecord
        {
            public                                             uint                           Attributes;
            public                                             FileTimeValue                  CreationTime;
            public                                             FileTimeValue                  LastAccessTime;
            public                                             FileTimeValue                  LastWriteTime;
            /// <summary>
            /// The 64-bit size is (FileSizeHigh &lt;&lt; 32) | FileSizeLow; for example, high 1 and
            /// low 0 give 4294967296 bytes.
            /// </summary>
            public                                             uint                           FileSizeHigh;
            public                                             uint                           FileSizeLow;
            public                                             uint                           ReservedFirst;
            public                                             uint                           ReservedSecond;
            /// <summary>
            /// ByValTStr makes an inline buffer rather than a pointer; under CharSet.Unicode its
            /// 260 characters add 520 bytes to the struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public                                             string                         FileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public                                             string                         AlternateFileName;
        }
        /// <summary>
        /// The two 32-bit halves of a 64-bit count of 100-nanosecond ticks from the Windows
        /// file-time epoch; combine them as ((long)HighDateTime &lt;&lt; 32) | LowDateTime for
        /// DateTime.FromFileTimeUtc.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        internal struct FileTimeValue
        {
            public uint LowDateTime;
            public uint HighDateTime;
        }
    }
}

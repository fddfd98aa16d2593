using System;

namespace Pro.Common.Win32; 

// @formatter:off

[Flags]
public enum FOF : uint {
    /// <summary>
    /// Each value is a single bit, so members can be OR-ed together. A new member must use a free
    /// bit.
    /// </summary>
    MULTIDESTFILES          = 0x0001,
    CONFIRMMOUSE            = 0x0002,
    SILENT                  = 0x0004,  // don't create progress/report
    RENAMEONCOLLISION       = 0x0008,
    NOCONFIRMATION          = 0x0010,  // Don't prompt the user.
    WANTMAPPINGHANDLE       = 0x0020,  // Fill in FILEOP_INFO.hNameMappings.
    ALLOWUNDO               = 0x0040,  // Enable undo including Recycle behavior for IFileOperation::Delete().
    FILESONLY               = 0x0080,  // Only operate on the files.
    SIMPLEPROGRESS          = 0x0100,  // A simplified progress dialog is used.
    NOCONFIRMMKDIR          = 0x0200,  // Don't prompt to make new directory.
    NOERRORUI               = 0x0400,  // don't put up error UI
    NOCOPYSECURITYATTRIBS   = 0x0800,  // dont copy NT file Security Attributes
    NORECURSION             = 0x1000,  // don't recurse into directories.
    NO_CONNECTED_ELEMENTS   = 0x2000,  // don't operate on connected file elements.
    WANTNUKEWARNING         = 0x4000,  // during delete operation, warn if nuking instead of recycling (partially overrides FOF_NOCONFIRMATION)
    /// <summary>
    /// Combines SILENT 0x0004, NOCONFIRMATION 0x0010, NOCONFIRMMKDIR 0x0200 and NOERRORUI 0x0400,
    /// giving 0x0614. A flag added here changes every caller that passes NO_UI.
    /// </summary>
    NO_UI = NOCONFIRMATION | NOCONFIRMMKDIR | NOERRORUI | SILENT,  // don't display any UI at all
}

// @formatter:on

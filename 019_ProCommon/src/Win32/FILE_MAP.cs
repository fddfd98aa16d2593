namespace Pro.Common.Win32;

public enum FILE_MAP : uint {
    //For a file mapping object, the combination of read/write access results in copy-on-write access
    WRITE     = 0x0002, // Write access. A view of the file that is mapped for write access shares page contents with the paging file. 
    READ      = 0x0004, // Read access. This alows viewing file but not modifing contents.
    EXECUTE   = 0x0020, // Execute access. A view of the file mapped with execute access can be executed in the address space of the calling process.

    /// <summary>
    /// The low part 0x1F includes WRITE 0x2 and READ 0x4 but not EXECUTE 0x20, so ALL_ACCESS does
    /// not grant execute.
    /// </summary>
    ALL_ACCESS = 0x000F001F,
}

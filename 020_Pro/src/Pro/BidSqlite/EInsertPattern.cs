/*
 * EInsertPattern names three insert forms, and every other member equals one of them, so only the
 * values 0, 1 and 2 ever occur.
 */
namespace Pro.BidSqlite
{
    public enum EInsertPattern
    {
        Insert = 0,
        InsertOrIgnore = 1,
        InsertOrReplace = 2,
        // Other names callers use for the same three forms.
        Default = Insert,
        Normal = Insert,
        More = Insert,
        Fields = Insert,
        BY_ROW = Insert,
        KAUTO = Insert,
        InsertDefault = Insert,
        single = Insert,
        Ordinary = Insert,
        Empty = Insert,
        NULL = Insert,
        none = Insert,
        Null = Insert,
        Append = Insert,
        EIP_INSERT = Insert,
        ignore = InsertOrIgnore,
        Ignore = InsertOrIgnore,
        IGNORE = InsertOrIgnore,
        /// <summary>
        /// Aliases share a value, so eReplace == REPLACE == InsertOrReplace == 2, and a switch
        /// cannot put two of them in separate cases.
        /// </summary>
        Using_REPLACE = InsertOrReplace,
        eReplace = InsertOrReplace,
        REPLACE = InsertOrReplace,
        IfNotExistsToUpdate = InsertOrReplace
    }
}

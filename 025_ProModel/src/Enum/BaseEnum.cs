namespace Pro.Model.Enum
{
    /// <summary>
    /// Item kinds and import modes of the account editor.
    /// </summary>
    public partial class BaseEnum
    {
        /// <summary>
        /// Kind of an item in upload and import results.
        /// </summary>
        public enum ItemType
        {
            ACCOUNT, SOLUTION, UNIT, KEYWORD, CREATIVE, SUBLINK, PHONE, APP, ADVANCEDAPP, ADVANCEDCSS, ADVANCEDGOLDEN, ADVANCEDIMGLINK, PRODUCTS, ADS, GOLDSPACE, GOLDSPACEIMAGETEXTSUBLINK, URLI
        }

        /// <summary>
        /// How an import treats rows: add new ones, edit existing ones, or both.
        /// </summary>
        public enum ImportType
        {
            NONE, OnlyAdd, OnlyEdit, AddOrEdit,
            None = NONE, All = NONE, Auto = NONE, Add = OnlyAdd, Edit = OnlyEdit, AddEdit = AddOrEdit
        }
    }
}

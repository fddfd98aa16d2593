namespace MelriRio.Filter
{
    /// <summary>
    /// The kind of column filter PopupFilter.Popup shows. Callers name the same kinds in several
    /// ways; the other names are aliases of the five kinds.
    /// </summary>
    public enum FilterEnum
    {
        /// <summary>Free text with a comparison sign chosen from FilterSignSource.</summary>
        Text,
        /// <summary>Any of the items of FilterItemSource.</summary>
        FilterItem,
        /// <summary>A number range, from and to.</summary>
        Range,
        /// <summary>A date range, from and to.</summary>
        FilterDatePicker,
        /// <summary>No new filter: the column already has as many filters as it may hold.</summary>
        FilterTemplateOverLook,

        TEXT = Text, InputText = Text, VvarString = Text, bytextbox = Text, FilterSign = Text, Sign = Text,
        HeaderFilter = Text, HeaderNoChoose = Text, TextAndNumber = Text, Custom = Text,
        Items = FilterItem, LIST = FilterItem, bylist = FilterItem, IsAnyOf = FilterItem, ValueFilter = FilterItem,
        Checked = FilterItem, Button = FilterItem, Double = FilterItem, Tab = FilterItem, Single = FilterItem,
        DataSource = FilterItem, HeaderChoose = FilterItem,
        Number = Range, NumberFilter = Range, Int = Range, StarsFilter = Range,
        Date = FilterDatePicker, DateFilter = FilterDatePicker, DateRange = FilterDatePicker, TIME = FilterDatePicker,
        Time = FilterDatePicker, VvarDate = FilterDatePicker, bydate = FilterDatePicker, NoHeaderDateTime = FilterDatePicker,
        TooMany = FilterTemplateOverLook, URL = FilterTemplateOverLook, NumberDateFilter = FilterTemplateOverLook,
        TextMaxNumber = FilterTemplateOverLook, FixedExtend = FilterTemplateOverLook, Common = FilterTemplateOverLook,
        Limit = FilterTemplateOverLook, ChangeColumn = FilterTemplateOverLook, others = FilterTemplateOverLook,
        Grid = FilterTemplateOverLook, Search = FilterTemplateOverLook, MultText = FilterTemplateOverLook
    }
}

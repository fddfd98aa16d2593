using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Pro.Model.Common;

namespace Pro.ProShenma.Editor.Model
{
    /// <summary>
    /// A row of a batch paste: its texts by column, the plan and group it goes to and the
    /// problem found when it was checked (Errormessage).
    /// </summary>
    public abstract class BatchRowBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected string Get(string name)
        {
            string v;
            return values.TryGetValue(name, out v) ? v : null;
        }

        protected void Set(string name, string value)
        {
            values[name] = value;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        protected void CopyTo(BatchRowBase target)
        {
            if (target == null) return;
            foreach (KeyValuePair<string, string> pair in values) target.Set(pair.Key, pair.Value);
        }

        public string Planname { get { return Get("Planname"); } set { Set("Planname", value); } }
        public string Groupname { get { return Get("Groupname"); } set { Set("Groupname", value); } }
        public string Pause { get { return Get("Pause"); } set { Set("Pause", value); } }
        public string Errormessage { get { return Get("Errormessage"); } set { Set("Errormessage", value); } }
    }

    /// <summary>
    /// A keyword row of a batch paste, with its check result.
    /// </summary>
    public class MKeywordBatchData : BatchRowBase
    {
        public string Keywordname { get { return Get("Keywordname"); } set { Set("Keywordname", value); } }
        public string Matchtype { get { return Get("Matchtype"); } set { Set("Matchtype", value); } }
        public string Price { get { return Get("Price"); } set { Set("Price", value); } }
        public string Visiturl { get { return Get("Visiturl"); } set { Set("Visiturl", value); } }

        /// <summary>Copies this row's texts into another row.</summary>
        public void Copy(MKeywordBatchData target)
        {
            CopyTo(target);
        }
    }

    /// <summary>
    /// An idea row of a batch paste, with its check result.
    /// </summary>
    public class MIdeaBatchData : BatchRowBase
    {
        public string Title { get { return Get("Title"); } set { Set("Title", value); } }
        public string Description1 { get { return Get("Description1"); } set { Set("Description1", value); } }
        public string Visiturl { get { return Get("Visiturl"); } set { Set("Visiturl", value); } }
        public string Showurl { get { return Get("Showurl"); } set { Set("Showurl", value); } }

        /// <summary>Copies this row's texts into another row.</summary>
        public void Copy(MIdeaBatchData target)
        {
            CopyTo(target);
        }
    }

    /// <summary>
    /// A sublink row of a batch paste, with its check result.
    /// </summary>
    public class MSublinkBatchData : BatchRowBase
    {
        public string Description1 { get { return Get("Description1"); } set { Set("Description1", value); } }
        public string Description2 { get { return Get("Description2"); } set { Set("Description2", value); } }
        public string Description3 { get { return Get("Description3"); } set { Set("Description3", value); } }
        public string Description4 { get { return Get("Description4"); } set { Set("Description4", value); } }
        public string DescriptionUrl1 { get { return Get("DescriptionUrl1"); } set { Set("DescriptionUrl1", value); } }
        public string DescriptionUrl2 { get { return Get("DescriptionUrl2"); } set { Set("DescriptionUrl2", value); } }
        public string DescriptionUrl3 { get { return Get("DescriptionUrl3"); } set { Set("DescriptionUrl3", value); } }
        public string DescriptionUrl4 { get { return Get("DescriptionUrl4"); } set { Set("DescriptionUrl4", value); } }

        /// <summary>Copies this row's texts into another row.</summary>
        public void Copy(MSublinkBatchData target)
        {
            CopyTo(target);
        }
    }

    /// <summary>
    /// A group row of a batch paste, with its check result.
    /// </summary>
    public class MGroupBatchData : BatchRowBase
    {
        public string Price { get { return Get("Price"); } set { Set("Price", value); } }
        public string AdPlatformOS { get { return Get("AdPlatformOS"); } set { Set("AdPlatformOS", value); } }

        /// <summary>Copies this row's texts into another row.</summary>
        public void Copy(MGroupBatchData target)
        {
            CopyTo(target);
        }
    }

    /// <summary>
    /// A phone row of a batch paste, with its check result.
    /// </summary>
    public class MPhoneBatchData : BatchRowBase
    {
        public string PhoneNum { get { return Get("PhoneNum"); } set { Set("PhoneNum", value); } }
        public string Devicetype { get { return Get("Devicetype"); } set { Set("Devicetype", value); } }

        /// <summary>Copies this row's texts into another row.</summary>
        public void Copy(MPhoneBatchData target)
        {
            CopyTo(target);
        }
    }

    /// <summary>
    /// A group to add: its name (bound from the name box), price, negative words, the plan
    /// chosen from PlanSource and the message shown when something is missing.
    /// </summary>
    public class MGroupAdd : DependencyObject, INotifyPropertyChanged
    {
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(MGroupAdd), new PropertyMetadata(""));

        private double price;
        private string errorMessage;
        private string negativeKeyword = "";
        private string exactNegativeKeyword = "";
        private MyItem selectPlanItem;
        private List<MyItem> planSource = new List<MyItem>();
        private string totalCount;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public double Price { get { return price; } set { price = value; Notify("Price"); } }
        public string ErrorMessage { get { return errorMessage; } set { errorMessage = value; Notify("ErrorMessage"); } }
        public string NegativeKeyword { get { return negativeKeyword; } set { negativeKeyword = value; Notify("NegativeKeyword"); } }
        public string ExactNegativeKeyword { get { return exactNegativeKeyword; } set { exactNegativeKeyword = value; Notify("ExactNegativeKeyword"); } }
        public MyItem SelectPlanItem { get { return selectPlanItem; } set { selectPlanItem = value; Notify("SelectPlanItem"); } }
        public List<MyItem> PlanSource { get { return planSource; } set { planSource = value; Notify("PlanSource"); } }
        public string TotalCount { get { return totalCount; } set { totalCount = value; Notify("TotalCount"); } }

        private void Notify(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Shows a group's negative words on its button: the phrase and exact words counted, or
    /// "设置" when there are none.
    /// </summary>
    public class NegativeWordsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int phrase = Count(values != null && values.Length > 0 ? values[0] as string : null);
            int exact = Count(values != null && values.Length > 1 ? values[1] as string : null);
            if (phrase == 0 && exact == 0) return "设置";
            return string.Format("短语否定{0}个，精确否定{1}个", phrase, exact);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static int Count(string words)
        {
            if (string.IsNullOrWhiteSpace(words)) return 0;
            // The words are a JSON list ("[]" when a box was emptied) or a comma list.
            return words.Trim().Trim('[', ']').Split(new[] { ',', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}

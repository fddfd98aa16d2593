using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using MelriRio.Filter;
using Pro.Model;
using Pro.Model.Common;

namespace Pro.ProShenma
{
    /// <summary>
    /// Turns the editor's search items and signs into the filter popup's and back. The signs
    /// share their names (FilterSign has SearchSign's primary names), the items their Text and
    /// Value.
    /// </summary>
    public static class TranslateModel
    {
        public static List<FilterSign> SearchSignToFilterSign(this List<SearchSign> signs)
        {
            List<FilterSign> result = new List<FilterSign>();
            if (signs == null) return result;
            foreach (SearchSign sign in signs)
            {
                FilterSign f;
                if (Enum.TryParse(sign.ToString(), out f) && !result.Contains(f)) result.Add(f);
            }
            return result;
        }

        public static SearchSign FilterSignToSearchSign(this FilterSign sign)
        {
            SearchSign s;
            return Enum.TryParse(sign.ToString(), out s) ? s : SearchSign.None;
        }

        public static List<FilterItem> MyItemsToFilterItems(this List<MyItem> items)
        {
            return items == null ? new List<FilterItem>() : items.Select(i => new FilterItem { Text = i.Text, Value = i.Value }).ToList();
        }

        public static List<MyItem> FilterItemsToMyItems(this List<FilterItem> items)
        {
            return items == null ? new List<MyItem>() : items.Select(i => new MyItem { Text = i.Text, Value = i.Value }).ToList();
        }
    }

    /// <summary>
    /// Two result lists of a batch job (repeats to check, tree nodes to refresh), handed to its completion.
    /// </summary>
    public class PKs<T1, T2>
    {
        public PKs(T1 repeatList, T2 freshTreeList)
        {
            RepeatList = repeatList;
            FreshTreeList = freshTreeList;
        }

        public T1 RepeatList { get; set; }
        public T2 FreshTreeList { get; set; }
    }

    /// <summary>
    /// Three result lists of a batch job (repeats to check, tree nodes to refresh, deleted rows).
    /// </summary>
    public class PKs<T1, T2, T3> : PKs<T1, T2>
    {
        public PKs(T1 repeatList, T2 freshTreeList, T3 deleteList) : base(repeatList, freshTreeList)
        {
            DeleteList = deleteList;
        }

        public T3 DeleteList { get; set; }
    }

    /// <summary>
    /// Three result lists of a batch job (deleted, repeated, tree to refresh), handed to its completion.
    /// </summary>
    public class Triple<T1, T2, T3>
    {
        public Triple(T1 deleteList, T2 repeatList, T3 freshTreeList)
        {
            DeleteList = deleteList;
            RepeatList = repeatList;
            FreshTreeList = freshTreeList;
        }

        public T1 DeleteList { get; set; }
        public T2 RepeatList { get; set; }
        public T3 FreshTreeList { get; set; }
    }

    /// <summary>
    /// The rows to check for repeats and the tree nodes to refresh after a batch job.
    /// </summary>
    public class RepeatTreeArg<T1, T2>
    {
        public RepeatTreeArg(T1 repeatList, T2 freshTreeList)
        {
            RepeatList = repeatList;
            FreshTreeList = freshTreeList;
        }

        public T1 RepeatList { get; set; }
        public T2 FreshTreeList { get; set; }
    }

    /// <summary>
    /// What a batch job did to a row (the same numbers as the row's OnlineType tag).
    /// </summary>
    public enum DataHandlerStatus
    {
        None = 0,
        Add = 1,
        Update = 2,
        Delete = 3
    }

    /// <summary>
    /// A job with its arguments, run on a background thread.
    /// </summary>
    public class ParameterThread
    {
        private readonly Action<object[]> work;
        private readonly object[] args;

        public ParameterThread(Action<object[]> work, params object[] args)
        {
            this.work = work;
            this.args = args;
        }

        public void Start()
        {
            Thread thread = new Thread(() => work(args)) { IsBackground = true };
            thread.Start();
        }
    }

    /// <summary>
    /// Display texts of plan settings.
    /// </summary>
    public static class DisplayConvert
    {
        /// <summary>The text shown for a plan that runs in every region.</summary>
        public const string strAllRegions = "全部地域";

        /// <summary>The text shown for a plan that uses the account's regions.</summary>
        public const string strAccountRegions = "使用账户推广地域";
    }

    /// <summary>
    /// One line of a report chart: its points, the property each point reads, colour, axis
    /// maximum and the texts of its tooltip.
    /// </summary>
    public class ChartViewHelper
    {
        public Brush Color { get; set; }
        public System.Collections.IEnumerable Data { get; set; }
        public string LineName { get; set; }
        public double Maximum { get; set; }
        public string ValueBindName { get; set; }
        public string ValueMeaasge { get; set; }
        public string ValueUnit { get; set; }
    }

    /// <summary>
    /// A command of the editor that runs an action with the command parameter.
    /// </summary>
    public class ExcuteCommand : ICommand
    {
        private readonly Action<object> execute;

        public ExcuteCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return execute != null;
        }

        public void Execute(object parameter)
        {
            if (execute != null) execute(parameter);
        }
    }

    /// <summary>
    /// The rows of a validation grid that pages through a large list: the list and the
    /// positions the grid shows.
    /// </summary>
    public class VirtualDataSourceHelper
    {
        public VirtualDataSourceHelper()
        {
            Source = new List<object>();
        }

        public List<object> Source { get; set; }

        public int Count { get { return Source.Count; } }

        public List<object> GetRange(int start, int count)
        {
            if (start < 0) start = 0;
            if (start >= Source.Count) return new List<object>();
            return Source.GetRange(start, Math.Min(count, Source.Count - start));
        }
    }

    /// <summary>
    /// A saved advanced-search template: its name, id and conditions.
    /// </summary>
    public class MAdSearch
    {
        public string Uuid { get; set; }
        public string Name { get; set; }
        public List<MSearchItem> SearchsItems { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

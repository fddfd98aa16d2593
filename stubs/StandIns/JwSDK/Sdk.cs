// Stand-in for the maker's ad-platform SDK core (Jw.SDK): answers, account authorisation, batch limits, retries and the
// progress records of downloads.
using System;
using System.Collections.Generic;
using System.Linq;
using Jw.Common;

namespace Jw.SDK
{
    public enum EStatus { Success = 0, Fail = 1 }

    public class Fail
    {
        public long Code { get; set; }
        public string Message { get; set; }
    }

    /// <summary>What every platform call answers: a status and, on failure, the reasons.</summary>
    public abstract class ReturnBase
    {
        public EStatus Status { get; set; }
        public List<Fail> Fails { get; set; } = new List<Fail>();

        internal void AddFail(long code, string message)
        {
            Status = EStatus.Fail;
            Fails.Add(new Fail { Code = code, Message = message });
        }
    }

    public class Return : ReturnBase
    {
        /// <summary>The answer codes under their older name.</summary>
        public static class EReturnStatus
        {
            public const EStatus Success = EStatus.Success;
            public const EStatus Fail = EStatus.Fail;
        }
    }

    public class Return<T> : Return
    {
        public T Data { get; set; }
    }

    public class ReturnArray<T> : Return
    {
        public T[] Datas { get; set; }
    }

    public enum DataOperation { Read, Write }

    public enum EMaterialType { plan, group, Keyword, 创意 }

    public enum EOperationType { update, Edit, 编辑 }

    /// <summary>Handler of data the platform sends back (lists, deletions); returns 0 when the data was taken.</summary>
    public delegate int DataRoutedEventHandler<T>(Auth auth, T[] datas);

    /// <summary>The authorisation the SDK holds for one ad account.</summary>
    public class Auth
    {
        public EPlatform Platform { get; private set; }
        public long AccountId { get; private set; }
        public DataOperation Operation { get; private set; }

        public string GetUserName() => Feed.Huichuan.Store.Of(AccountId).Info.UserName;

        public static Auth GetAuth(EPlatform platform, long accountId, DataOperation operation = DataOperation.Read) =>
            !Feed.Huichuan.Store.Holds(accountId) ? null : new Auth { Platform = platform, AccountId = accountId, Operation = operation };

        /// <summary>The platform's web sign-in page; the platform is not reachable here, so there is none.</summary>
        public static string GetWebLoginSkipUrl(EPlatform platform) => string.Empty;
    }

    public static class OperManager
    {
        /// <summary>How many items one platform request may carry.</summary>
        public const int QuantityLimit = 100;

        public static int GetQuantityLimit(EPlatform platform, EMaterialType material, EOperationType operation) => QuantityLimit;

        /// <summary>Calls the request until it succeeds, the request says a retry is useless, or the tries run out.</summary>
        public static T ExecuteAutoRetry<T>(Func<(bool canRetry, T result)> request, int tryMaxCount) where T : ReturnBase
        {
            T last = null;
            for (int i = 0; i < Math.Max(1, tryMaxCount); i++)
            {
                var (canRetry, result) = request();
                last = result;
                if (result == null || result.Status == EStatus.Success || !canRetry) break;
            }
            return last;
        }
    }

    public enum ProgressState { Wait, Stop, Running, Success, Fail, Cancel }

    public enum ProgressOver { None, Confirm }

    [Flags]
    public enum EProgressKeyFlag { None = 0, DownloadReport = 1, ByAccId = 2 }

    public interface IProgress
    {
        string Key { get; set; }
        ProgressState State { get; }
        void Cancel();
    }

    /// <summary>A download job made of steps; its state follows theirs.</summary>
    public class ProgressGroup : List<IProgress>, IProgress
    {
        private ProgressState _state = ProgressState.Wait;

        public ProgressGroup(string name, params IProgress[] items)
        {
            Name = name;
            if (items != null) AddRange(items);
        }

        public string Name { get; }
        public string Key { get; set; }
        public object Tag { get; set; }
        public ProgressOver Over { get; set; }

        public ProgressState State
        {
            get => _state;
            set => _state = value;
        }

        public void Cancel()
        {
            ForEach(p => p.Cancel());
            _state = ProgressState.Cancel;
        }
    }

    public static class SDKTools
    {
        public static string GetProgressKey(EPlatform platform, EProgressKeyFlag flag, long accountId) => $"{platform}:{(int)flag}:{accountId}";
    }

    /// <summary>The download history shown to the user.</summary>
    public static class HistoryTask
    {
        private static readonly List<IProgress> Tasks = new List<IProgress>();

        public static Action OpenHistoryTasks { get; set; }

        public static void AddTask(IProgress progress)
        {
            if (progress == null) return;
            lock (Tasks) Tasks.Add(progress);
        }
    }

    /// <summary>What to download of an account.</summary>
    public class AccountDown
    {
        public long[] Ids { get; set; }
        public bool DelLocalData { get; set; }
        public bool IsSM { get; set; }
    }

    public static class DownloadManager
    {
        /// <summary>Downloads the account's structure from the platform and hands it to the registered list handlers.</summary>
        public static void DownloadAccount(Auth auth, AccountDown down, ProgressGroup progress)
        {
            if (auth == null)
            {
                if (progress != null) progress.State = ProgressState.Fail;
                return;
            }
            if (progress != null) progress.State = ProgressState.Running;
            bool ok = Feed.Huichuan.Store.Publish(auth, down?.Ids, down?.DelLocalData ?? false);
            if (progress != null) progress.State = ok ? ProgressState.Success : ProgressState.Fail;
        }
    }
}

/*
 * Defines the plan row model, a small offline-time pair and a weekly schedule type whose
 * AntiSchedule inverts a schedule. MPlan and PlanOfflineTime only hold values. AntiSchedule
 * deserializes a list of weekday hour ranges, marks the covered hours on a 7 by 24 grid, then
 * scans each day for uncovered runs and serializes those back as ranges of the same shape. An
 * empty input therefore yields the full week, and a fully covered week yields an empty list.
 */
using System;
using System.Collections.Generic;

namespace Pro.GallaLor.DalModel.Baidu
{
    /// <summary>
    /// 推广计划
    /// </summary>
    public class MPlan
    {
        /// <summary>
        /// Fields keep their type defaults until set (0, false, null, DateTime.MinValue). A
        /// reflection-built update writes every property that matches a column, so a partly filled
        /// MPlan overwrites unset columns with those defaults.
        /// </summary>
        private long _accountID;
        private string _accountuuid;
        private long _planID;
        /// <summary>
        /// Planuuid is the value the full select in DParentInterface joins child rows on, and that
        /// select pulls in PlanName and Pause, with Pause surfacing as PPause.
        /// </summary>
        private string _planuuid;
        private string _planName;
        private double _budget;
        private string _regionTarget;
        private string _excludeIp;
        private string _negativeWords;
        private string _exactNegativeWords;
        private string _schedule;
        private string _budgetOfflineTime;
        private long _showProb;
        private long _device;
        private double _priceRatio;
        private int _pause;
        private int _status;
        private bool _isdynamicCreative;
        private string _dynCreativeExclusion;
        private int _planType;
        private bool _isDynamicTagSublink;
        private bool _isDynamicTitle;
        private bool _isDynamicHotRedirect;
        private int _rmktStatus;
        private int _rmktPriceRatio;
        private DateTime _createDate;
        public long AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        public string Accountuuid
        {
            get { return _accountuuid; }
            set { _accountuuid = value; }
        }

        public long PlanID
        {
            get { return _planID; }
            set { _planID = value; }
        }

        public string Planuuid
        {
            get { return _planuuid; }
            set { _planuuid = value; }
        }

        public string PlanName
        {
            get { return _planName; }
            set { _planName = value; }
        }

        public double Budget
        {
            get { return _budget; }
            set { _budget = value; }
        }

        public string RegionTarget
        {
            get { return _regionTarget; }
            set { _regionTarget = value; }
        }

        public string ExcludeIp
        {
            get { return _excludeIp; }
            set { _excludeIp = value; }
        }

        public string NegativeWords
        {
            get { return _negativeWords; }
            set { _negativeWords = value; }
        }

        public string ExactNegativeWords
        {
            get { return _exactNegativeWords; }
            set { _exactNegativeWords = value; }
        }

        public string Schedule
        {
            get { return _schedule; }
            set { _schedule = value; }
        }

        public string BudgetOfflineTime
        {
            get { return _budgetOfflineTime; }
            set { _budgetOfflineTime = value; }
        }

        public long ShowProb
        {
            get { return _showProb; }
            set { _showProb = value; }
        }

        public long Device
        {
            get { return _device; }
            set { _device = value; }
        }

        public double PriceRatio
        {
            get { return _priceRatio; }
            set { _priceRatio = value; }
        }

        public int Pause
        {
            get { return _pause; }
            set { _pause = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public bool IsDynamicCreative
        {
            get { return _isdynamicCreative; }
            set { _isdynamicCreative = value; }
        }

        public string DynCreativeExclusion
        {
            get { return _dynCreativeExclusion; }
            set { _dynCreativeExclusion = value; }
        }

        public int PlanType
        {
            get { return _planType; }
            set { _planType = value; }
        }

        public bool IsDynamicTagSublink
        {
            get { return _isDynamicTagSublink; }
            set { _isDynamicTagSublink = value; }
        }

        public bool IsDynamicTitle
        {
            get { return _isDynamicTitle; }
            set { _isDynamicTitle = value; }
        }

        public bool IsDynamicHotRedirect
        {
            get { return _isDynamicHotRedirect; }
            set { _isDynamicHotRedirect = value; }
        }

        public int RmktStatus
        {
            get { return _rmktStatus; }
            set { _rmktStatus = value; }
        }

        public int RmktPriceRatio
        {
            get { return _rmktPriceRatio; }
            set { _rmktPriceRatio = value; }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
   /// <summary>
   /// A plain pair of an int flag and a timestamp, held in auto-properties.
   /// </summary>
   public class PlanOfflineTime
    {
        public int Flag { get; set; }

        public DateTime Time { get; set; }
    }
    /// <summary>
    /// One weekday hour range, as AntiSchedule reads and writes it: WeekDay runs from 1 to 7, and
    /// the hours run from StartHour up to but not including EndHour, within 0 to 24.
    /// </summary>
    public class PlanSchedule
    {
        public long EndHour { get; set; }

        public long StartHour { get; set; }

        public int WeekDay { get; set; }

        /// <summary>
        /// Example: the input [{WeekDay 1, StartHour 9, EndHour 18}] returns {1, 0, 9}, {1, 18, 24}
        /// and {d, 0, 24} for each day d from 2 to 7. That is eight ranges in all, listed by
        /// weekday and then by start hour.
        /// </summary>
        public static string AntiSchedule(string strSchedule)
        {
            PlanSchedule[] psTmp;
            // No ranges means nothing is covered, so the whole week is returned at once. Only
            // null, an empty string or the exact text [] take this path; any other input goes
            // through the scan.
            if (string.IsNullOrEmpty(strSchedule) || strSchedule == "[]")
            {
                psTmp = new PlanSchedule[7];
                for (int k = 0; k < psTmp.Length; k++)
                {
                    psTmp[k] = new PlanSchedule();
                    psTmp[k].WeekDay = k + 1;
                    psTmp[k].StartHour = 0;
                    psTmp[k].EndHour = 24;
                }
                return Pro.Common.MyJson.SerializeObject(psTmp);
            }
            else
            {
                PlanSchedule[] psArray = Pro.Common.MyJson.Deserialize<PlanSchedule[]>(strSchedule);
                // Rows are weekdays (WeekDay 1 is row 0) and columns are hours. A cell becomes 1
                // once any input range covers that hour, so overlapping or repeated ranges are
                // harmless.
                int[,] TimeFlag = new int[7, 24];
                for (int i = 0; i < 7; i++)
                {
                    for (int j = 0; j < 24; j++)
                    {
                        TimeFlag[i, j] = 0;
                    }
                }
                foreach (PlanSchedule ps in psArray)
                {
                    // Ranges are half open, so 9 to 18 marks hours 9 through 17. A range whose
                    // StartHour is not below its EndHour marks nothing, while a WeekDay outside 1
                    // to 7 or an hour outside 0 to 23 throws IndexOutOfRangeException.
                    for (long stmp = ps.StartHour; stmp < ps.EndHour; stmp++)
                    {
                        TimeFlag[ps.WeekDay - 1, stmp] = 1;
                    }
                }
                List<PlanSchedule> listPsAll = new List<PlanSchedule>();

                int weekday = 0;
                int start = -1;
                int end = -1;
                PlanSchedule psTem;
                // start and end describe the current uncovered run as a half open range, with -1
                // meaning no run yet. Both reset for each day, so a run never carries past hour 23
                // into the next weekday.
                for (int i = 0; i < 7; i++)
                {
                    weekday = i + 1;
                    start = -1;
                    end = -1;
                    psTem = new PlanSchedule();
                    psTem.WeekDay = weekday;
                    psTem.StartHour = -1;
                    psTem.EndHour = -1;
                    for (int j = 0; j < 24; j++)
                    {
                        if (TimeFlag[i, j] == 0)
                        {
                            if (start == -1)//第一个值,刚开始第一次走这个循环,还没有记录起始值
                            {
                                start = j;
                                if (end == -1)
                                {
                                    end = j + 1;
                                }
                            }
                            else if ((j - end) == 0)
                            {
                                // An uncovered hour equal to end extends the run by one; for
                                // example, run 0 to 1 becomes 0 to 2 at hour 1.
                                end = j + 1;
                            }
                            else
                            {
                                //这是下一个，并且不连续
                                psTem.WeekDay = weekday;
                                psTem.StartHour = start;
                                psTem.EndHour = end;
                                listPsAll.Add(psTem);

                                start = j;
                                end = j + 1;

                                // A fresh object is required because the list keeps a reference to
                                // the one just added; reusing it would overwrite that stored run.
                                psTem = new PlanSchedule();
                                psTem.WeekDay = weekday;
                                psTem.StartHour = start;
                                psTem.EndHour = end;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // The day's last run has no later gap to flush it, so it is stored here; with
                    // hours 18 to 23 uncovered, this adds {1, 18, 24}. A fully covered day leaves
                    // start at -1 and adds nothing.
                    if (start != -1)
                    {
                        if (end == -1)
                        {
                            end = start + 1;
                        }
                        psTem.WeekDay = weekday;
                        psTem.StartHour = start;
                        psTem.EndHour = end;
                        listPsAll.Add(psTem);
                    }
                }
                return Pro.Common.MyJson.SerializeObject(listPsAll);
            }
        }

    }
}

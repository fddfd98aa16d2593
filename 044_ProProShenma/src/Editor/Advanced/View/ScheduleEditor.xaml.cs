/*
 * Edits a weekly ad schedule on a 7-by-24 grid (Schedule_My) and converts between that grid and a
 * JSON list of PlanSchedule entries. Each entry is a weekday from 1 to 7 with a start hour and an
 * exclusive end hour. Setting ScheduleSource stores the JSON and checks one of two radio buttons.
 * Their Checked handlers fill the grid, with all ones or with the stored entries, and refresh it.
 * Reading ScheduleSource or pressing OK walks the grid again through SerializeSchedule. OK refuses
 * an empty schedule and otherwise returns the JSON through Tag with DialogResult true.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.Common;
using MelriRio;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;

namespace Pro.ProShenma.Editor.Advanced.View
{
    /// <summary>
    /// ScheduleEditor.xaml 的交互逻辑
    /// </summary>
    public partial class ScheduleEditor : FixedWindow
    {
        /// <summary>
        /// Grid cells taken from Schedule_My.ScheduleSource, indexed as [day 0–6, hour 0–23]; a
        /// Value of 1 marks an active hour.
        /// </summary>
        private ScheduleValue[,] arraysource;

        /// <summary>
        /// JSON last given to ScheduleSource; RadioButtonSetSchedule_Checked reads it, so it is
        /// assigned before LoadSchedule runs.
        /// </summary>
        private string scheduleJson = "";



        /// <summary>
        /// 对象赋值使用的属性
        /// </summary>
        public string ScheduleSource
        {
            get
            {
                // Computed from the grid on every read, not from scheduleJson.
                return SerializeSchedule();
            }
            set
            {
                scheduleJson = value;
                LoadSchedule(value);
            }
        }

        public ScheduleEditor()
        {
            InitializeComponent();  
        }

        /// <summary>
        /// Merges each row's runs of consecutive active hours into one entry apiece. Example: a row
        /// with hours 8, 9, 10 and 14 set gives {startHour 8, endHour 11} and {startHour 14,
        /// endHour 15}; a row with no active hour adds nothing.
        /// </summary>
        public string SerializeSchedule()
        {
            arraysource = Schedule_My.ScheduleSource;

            List<PlanSchedule> planScheduleList = new List<PlanSchedule>();
            PlanSchedule scheduleValue;
            int weekDay = 0; int beginHour = -1; int endHour = -1;
            for (int m = 0; m < 7; m++)
            {
                weekDay = m + 1;
                beginHour = -1; endHour = -1;
                scheduleValue = new PlanSchedule();
                scheduleValue.weekDay = weekDay;
                scheduleValue.startHour = -1;
                scheduleValue.endHour = -1;
                for (int n = 0; n < 24; n++)
                {
                    if (arraysource[m, n].Value == 1)
                    {
                        if (beginHour == -1)
                        {//首先进来的时候 标记开始下标
                            beginHour = n;//线的开始
                            if (endHour == -1)
                            {
                                endHour = n + 1;
                                //满足只有1的情况
                            }
                        }
                        else if (n - endHour == 0)
                        {//如果是连着的积累结束时候的下标
                            endHour = n + 1;

                        }
                        else
                        {
                            //不连着的直接保存 //不连着的时候 初始化结束下标
                            scheduleValue.weekDay = weekDay;
                            scheduleValue.startHour = beginHour;
                            scheduleValue.endHour = endHour;
                            planScheduleList.Add(scheduleValue);
                            beginHour = n;
                            endHour = n + 1;
                            scheduleValue = new PlanSchedule();
                            scheduleValue.weekDay = weekDay;
                            scheduleValue.startHour = beginHour;
                            scheduleValue.endHour = endHour;
                        }
                    }
                }
                //循环结束后，跟上述判断是否相等
                if (beginHour != -1)
                {
                    if (endHour == -1)
                    {
                        endHour = beginHour + 1;
                    }
                    scheduleValue.weekDay = weekDay;
                    scheduleValue.startHour = beginHour;
                    scheduleValue.endHour = endHour;
                    planScheduleList.Add(scheduleValue);
                }
            }

            // An all-empty grid serializes to "[]".
            return MyJson.SerializeObject(planScheduleList); ;
        }
        /// <summary>
        /// 点击取消按钮时的处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCancle_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 点击确定按钮的处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSure_Click(object sender, RoutedEventArgs e)
        {
            string strSchedule = SerializeSchedule();
            // An empty schedule is rejected with a message, and the window stays open.
            if (string.IsNullOrEmpty(strSchedule) || strSchedule == "[]")
            {
                Label_ErrorInfo.Content = "请至少选择一个推广时段，如需暂停推广，请直接修改计划状态。";
                return;
            }
            if (string.IsNullOrEmpty(strSchedule))
            {
                strSchedule = @"[{""weekDay"":1,""startHour"":0,""endHour"":24},{""weekDay"":2,""startHour"":0,""endHour"":24},{""weekDay"":3,""startHour"":0,""endHour"":24},{""weekDay"":4,""startHour"":0,""endHour"":24},{""weekDay"":5,""startHour"":0,""endHour"":24},{""weekDay"":6,""startHour"":0,""endHour"":24},{""weekDay"":7,""startHour"":0,""endHour"":24}]";
            }
            Tag = strSchedule;
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// 按照给定的值初始化表格值
        /// </summary>
        /// <param name="intValue"></param>
        private void InitDataSource(int intValue)
        {
            // Overwrites every cell; the callers refresh Schedule_My afterwards so the grid
            // redraws.
            arraysource = Schedule_My.ScheduleSource;
            for (int i = 0; i < 7; i++)
            {
                for (int j = 0; j < 24; j++)
                {
                    arraysource[i, j].Value = intValue;
                }
            }
        }

        /// <summary>
        /// 根据设置值加载选择内容
        /// </summary>
        /// <param name="strjson"></param>
        private void LoadSchedule(string strjson)
        {
            arraysource = Schedule_My.ScheduleSource;
            // Null, empty, "[]" or a string whose hash equals MyTools.ShenmaAllScheduleHashCode
            // selects the all-hours option; anything else selects the set option, whose handler
            // rebuilds the grid from scheduleJson.
            if (strjson == null || strjson =="[]" || string.IsNullOrEmpty(strjson) || strjson.GetHashCode() == MyTools.ShenmaAllScheduleHashCode)
            {
                RadioButtonAllSchedule.IsChecked = true;
            }
            else
            {
                RadioButtonSetSchedule.IsChecked = true;
            }
        }
        
        /// <summary>
        /// “全部时段”的选择处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButtonAllSchedule_Checked(object sender, RoutedEventArgs e)
        {
            // All-hours mode disables the grid and marks every cell, so SerializeSchedule then
            // yields one 0–24 entry per weekday.
            Schedule_My.IsEnabled = false;
            InitDataSource(1);
            Schedule_My.RefreshSchedule();
        }

        /// <summary>
        /// “设置时段”的选择处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButtonSetSchedule_Checked(object sender, RoutedEventArgs e)
        {
            Schedule_My.IsEnabled = true;
            arraysource = Schedule_My.ScheduleSource;
            InitDataSource(0);
            // The grid is cleared first. Then each entry sets hours startHour through endHour − 1
            // on row weekDay − 1; for example, {weekDay 3, startHour 9, endHour 12} sets hours 9,
            // 10 and 11 of the third row. If deserialization gives null, the grid stays cleared
            // and is not refreshed.
            PlanSchedule[] planSchedule = MyJson.Deserialize<PlanSchedule[]>(scheduleJson);
            if (planSchedule == null)
            {
                return;
            }
            else
            {
                foreach (PlanSchedule dx in planSchedule)
                {
                    for (long y = dx.startHour; y < dx.endHour; y++)
                    {
                        // Entries with a weekDay above 7 are skipped.
                        if (dx.weekDay < 8 & y < 25)
                        {
                            arraysource[dx.weekDay - 1, y].Value = 1;
                        }
                    }
                }
            }
            Schedule_My.RefreshSchedule();
        }
    }
}

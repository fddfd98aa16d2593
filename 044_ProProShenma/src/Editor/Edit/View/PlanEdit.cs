using System;
using System.Windows;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProShenma.Editor.Advanced.View;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the plan grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class PlanEdit : GridEditorBase<VPlan>
    {
        public PlanEdit() : base("PlanName|计划名称", "Budget|预算")
        {
            AddButton("推广地域", EditRegions);
            AddButton("推广时段", EditSchedule);
        }

        /// <summary>推广地域 of the selected plans, from the shown plan's regions.</summary>
        private void EditRegions()
        {
            RegionsEditor editor = new RegionsEditor(DataType.Plan) { Owner = Window.GetWindow(this) };
            editor.LoadPlanRegions(Model.Regions);
            if (editor.ShowDialog() == true) SaveFields(new[] { "Regions" }, editor.Tag as string);
        }

        /// <summary>推广时段 of the selected plans, from the shown plan's schedule.</summary>
        private void EditSchedule()
        {
            ScheduleEditor editor = new ScheduleEditor { Owner = Window.GetWindow(this), ScheduleSource = Model.Schedule };
            if (editor.ShowDialog() == true) SaveFields(new[] { "Schedule" }, editor.Tag as string);
        }

        protected override VPlan Reload(string uuid)
        {
            return BPlan.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BPlan.BindingDataUpdate(Key);
            if (BPlan.ProUpdateGridData != null) BPlan.ProUpdateGridData();
        }

        protected override void Save(VPlan model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BPlan.PlanEditor(Key, model, data, done, Columns<EPlan>(changedColumns));
        }
    }
}

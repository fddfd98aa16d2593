using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the plan grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class PlanEdit : GridEditorBase<VPlan>
    {
        public PlanEdit() : base("PlanName|计划名称", "Budget|预算")
        {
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

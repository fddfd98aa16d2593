  /*
   * Adds write paths to the report row model that sit beside its notifying properties. Each Set
   * method and Create store straight into the backing fields, so they neither mark the matching Is
   * flag nor raise PropertyChanged. Copy instead assigns through the properties, so only values
   * that differ from the current ones are flagged and announced. A caller can fill a row quietly
   * with Create or the Set methods, then use Copy or the property setters where changes must be
   * tracked.
   */
  using System;

  namespace Pro.Model.ShenmaReport
  {
      public partial class MReportQueryword
      {
          /// <summary>
          /// 设置设备类型
          /// </summary>
          public void SetDeviceType(long devicetype)
          {
              // Writes the field directly. Unlike the DeviceType setter, this leaves IsDeviceType
              // as it was and raises no event, even when the value differs; every Set method below
              // behaves the same way.
              this._DeviceType = devicetype;
          }
          /// <summary>
          /// 设置推广组ID
          /// </summary>
          public void SetGroupID(long groupid)
          {
              this._GroupID = groupid;
          }
          /// <summary>
          /// 设置推广组名称
          /// </summary>
          public void SetGroupName(string groupname)
          {
              this._GroupName = groupname;
          }
          /// <summary>
          /// 设置描述1
          /// </summary>
          public void SetIdeaDes1(string ideades1)
          {
              this._IdeaDes1 = ideades1;
          }
          /// <summary>
          /// 设置描述2
          /// </summary>
          public void SetIdeaDes2(string ideades2)
          {
              this._IdeaDes2 = ideades2;
          }
          /// <summary>
          /// 设置创意ID
          /// </summary>
          public void SetIdeaID(long ideaid)
          {
              this._IdeaID = ideaid;
          }
          /// <summary>
          /// 设置标题
          /// </summary>
          public void SetIdeaTitle(string ideatitle)
          {
              this._IdeaTitle = ideatitle;
          }
          /// <summary>
          /// 设置关键词名称
          /// </summary>
          public void SetKeywordName(string keywordname)
          {
              this._KeywordName = keywordname;
          }
          /// <summary>
          /// 设置推广计划ID
          /// </summary>
          public void SetPlanID(long planid)
          {
              this._PlanID = planid;
          }
          /// <summary>
          /// 设置推广计划名称
          /// </summary>
          public void SetPlanName(string planname)
          {
              this._PlanName = planname;
          }
          /// <summary>
          /// 设置搜索词名称
          /// </summary>
          public void SetQuerywordName(string querywordname)
          {
              this._QuerywordName = querywordname;
          }
          /// <summary>
          /// 设置点击量
          /// </summary>
          public void SetRClick(long rclick)
          {
              this._RClick = rclick;
          }
          /// <summary>
          /// 设置点击率
          /// </summary>
          public void SetRCtr(long rctr)
          {
              // Takes the rate as the same long type the RCtr property stores. Nothing here scales
              // it, rounds it or derives it from clicks and impressions.
              this._RCtr = rctr;
          }
          /// <summary>
          /// 设置日期
          /// </summary>
          public void SetReportDate(DateTime reportdate)
          {
              // Stores the DateTime exactly as given. CustomReportDate is not updated from it.
              this._ReportDate = reportdate;
          }
          /// <summary>
          /// 设置报表uuid
          /// </summary>
          public void SetReportUuid(string reportuuid)
          {
              this._ReportUuid = reportuuid;
          }
          /// <summary>
          /// 设置显示量
          /// </summary>
          public void SetRImpression(long rimpression)
          {
              this._RImpression = rimpression;
          }
          /// <summary>
          /// 复制 
          /// </summary>
          public void Copy(MReportQueryword model)
          {
              // Returns without any change when model is this same instance, since every
              // assignment below would compare equal anyway.
              if (this == model)
                  return;
              // A null source leaves this object untouched instead of throwing.
              if (model == null)
                  return;
              // Each assignment goes through a property setter, so a field is flagged and
              // announced only when the source value differs. Example: with GroupID 5 here and 7
              // in model, GroupID becomes 7, IsGroupID turns true and PropertyChanged fires for
              // GroupID; with 5 in both, nothing happens to that field.
              this.ReportUuid = model.ReportUuid;
              this.ReportDate = model.ReportDate;
              this.QuerywordName = model.QuerywordName;
              this.KeywordName = model.KeywordName;
              this.IdeaID = model.IdeaID;
              this.IdeaTitle = model.IdeaTitle;
              this.IdeaDes1 = model.IdeaDes1;
              this.IdeaDes2 = model.IdeaDes2;
              this.GroupID = model.GroupID;
              this.GroupName = model.GroupName;
              this.PlanID = model.PlanID;
              this.PlanName = model.PlanName;
              // Counts and the rate are copied as raw values, one by one, with no recalculation
              // between them.
              this.RClick = model.RClick;
              this.RImpression = model.RImpression;
              this.RCtr = model.RCtr;
              // CustomReportDate and the Is flags of model are not copied. The flags on this
              // object change only where a value above differed, and flags that were already true
              // stay true.
              this.DeviceType = model.DeviceType;
  
          }
          /// <summary>
          /// 使用数据创建对象
          /// </summary>
          /// <param name="reportuuid">报表uuid</param>
          /// <param name="ideaid">创意ID</param>
          /// <param name="groupid">推广组ID</param>
          /// <param name="planid">推广计划ID</param>
          /// <param name="reportdate">日期</param>
          /// <param name="querywordname">搜索词名称</param>
          /// <param name="keywordname">关键词名称</param>
          /// <param name="ideatitle">标题</param>
          /// <param name="ideades1">描述1</param>
          /// <param name="ideades2">描述2</param>
          /// <param name="groupname">推广组名称</param>
          /// <param name="planname">推广计划名称</param>
          /// <param name="rclick">点击量</param>
          /// <param name="rimpression">显示量</param>
          /// <param name="rctr">点击率</param>
          /// <param name="devicetype">设备类型</param>
          public void Create(string reportuuid, long ideaid, long groupid, long planid, DateTime reportdate, string querywordname, string keywordname, string ideatitle, string ideades1, string ideades2, string groupname, string planname, long rclick, long rimpression, long rctr, long devicetype)
          {
              // Assigns every field except CustomReportDate directly, so no Is flag is set and no
              // event is raised. On a reused object, the earlier CustomReportDate and all earlier
              // flags survive the call unchanged.
              this._ReportUuid = reportuuid;
              this._IdeaID = ideaid;
              this._GroupID = groupid;
              this._PlanID = planid;
              this._ReportDate = reportdate;
              this._QuerywordName = querywordname;
              this._KeywordName = keywordname;
              this._IdeaTitle = ideatitle;
              this._IdeaDes1 = ideades1;
              this._IdeaDes2 = ideades2;
              this._GroupName = groupname;
              this._PlanName = planname;
              this._RClick = rclick;
              this._RImpression = rimpression;
              this._RCtr = rctr;
              this._DeviceType = devicetype;
          }
      }
  }

/*
 * Imports text lines as keyword records, in two passes per mode: a check pass and a save pass. The
 * check passes (SublinkBatchContain for lines that name their own plan and group,
 * SublinkBatchSelect for lines placed into one plan and group the caller chooses) write nothing to
 * the database. They parse and validate each line, look up existing plan, group and keyword rows
 * by repeat tag, and report each line's outcome as a BatchHelper through the callback. The save
 * passes take the caller's sorted BatchHelper lists and write under one connection held by
 * ManagerConnection.AcquireWrite: plans first, then groups, then keyword inserts and updates. The
 * static DicBatchRepeat is shared by both check methods and is cleared at the start of every check
 * pass.
 */
using DataAccessLayer;
using Pro.Common;
using Pro.DalSqlite.Common;
using Pro.Exceptions;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.PromotePlatformShenma;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.Bll.Shenma
{
	public partial class BSublink
	{
		/// <summary>
		/// Classifies each line without writing anything. Every line gets one callback, tagged
		/// EmptyLine, CheckError, PlanInsert, GroupInsert, ItemInsert or ItemUpdate. A plan or
		/// group that is not yet stored gets a fresh GUID the first time a line names it, and later
		/// lines in the same batch reuse that GUID, so the whole batch agrees on one uuid per new
		/// plan and group. Ids are 0 for anything not yet saved. With a null callback the loop
		/// still runs and fills DicBatchRepeat, but nothing is reported.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SublinkBatchContain(DBKey key, List<string> documentList, bool needreplace, AsyncCallback UpdateAsyncCallbackEvnet)
		{
			// Without this clear, keys from an earlier batch would remain, and
			// SublinkBatchContainCheck would flag every line of a rerun as a duplicate.
			BSublink.DicBatchRepeat.Clear();
			// One result object is reused for every callback. Totality counts all lines, empty
			// ones included, and CurrentNumber goes up by one per reported line.
			UpdateAsyncCallbackEvnetResult updateAsyncCallbackEvnetResult = new UpdateAsyncCallbackEvnetResult();
			updateAsyncCallbackEvnetResult.State = MyAsyncCallbackModel.StateType.Continue;
			updateAsyncCallbackEvnetResult.Totality = documentList.Count;
			// dictionary maps a plan-name repeat tag to the GUID made for a plan that is new in
			// this batch. dictionary2 maps the repeat tag of (plan uuid, group name) to the GUID
			// of a group that is new in this batch.
			Dictionary<long, string> dictionary = new Dictionary<long, string>();
			Dictionary<long, string> dictionary2 = new Dictionary<long, string>();
			try
			{
				for (int i = 0; i < documentList.Count; i++)
				{
					// Null or empty lines are reported as EmptyLine and skipped, so their index
					// still lines up with LineNum.
					if (string.IsNullOrEmpty(documentList[i]))
					{
						if (UpdateAsyncCallbackEvnet != null)
						{
							updateAsyncCallbackEvnetResult.Tag = new BatchHelper
							{
								Type = BatchType.EmptyLine,
								LineNum = i,
								ErrorStr = ""
							};
							updateAsyncCallbackEvnetResult.CurrentNumber++;
							UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
						}
					}
					else
					{
						VSublink vSublink = new VSublink();
						BatchHelper batchHelper = new BatchHelper();
						// Fills vSublink from the raw text. The select pass calls the same parser
						// with true as the first argument.
						BSublink.ParseSublinkLine(false, batchHelper, documentList[i], ref vSublink);
						// An empty string means the line passed. Any other value is sent as
						// ErrorStr with type CheckError, and the line is not looked up.
						string text = BSublink.SublinkBatchContainCheck(vSublink);
						if (!string.IsNullOrEmpty(text))
						{
							if (UpdateAsyncCallbackEvnet != null)
							{
								updateAsyncCallbackEvnetResult.Tag = new BatchHelper
								{
									Type = BatchType.CheckError,
									LineNum = i,
									ErrorStr = text
								};
								updateAsyncCallbackEvnetResult.CurrentNumber++;
								UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
							}
						}
						else
						{
							string vPlanName = vSublink.VPlanName;
							// The plan's repeat tag comes from the plan name alone and is matched
							// against the stored RepeatTag column, which yields the stored plan's
							// uuid if one exists.
							long repeatTag = MyTools.GetRepeatTag(new string[]
							{
								vPlanName
							});
							List<SqlWhere> conditions = new List<SqlWhere>
							{
								new SqlWhere
								{
									ColumnName = EPlan.RepeatTag.ToString(),
									Connection = ConnectionSign.AND,
									Search = SearchSign.Equally,
									Value = repeatTag
								}
							};
							object obj = BPlan.ExecuteScalar(key, EPlan.PlanUuid.ToString(), conditions, null, null, null);
							// The plan is not stored, so it is either already new in this batch
							// (found in dictionary) or seen for the first time on this line.
							if (obj == null || string.IsNullOrEmpty(obj.ToString()))
							{
								string text2 = "";
								// The plan is pending from an earlier line, so the group key pairs
								// that plan's generated uuid with the group name. The same group
								// name under two different plans then gives two keys.
								if (dictionary.TryGetValue(repeatTag, out text2))
								{
									string text3 = vSublink.VGroupName;
									repeatTag = MyTools.GetRepeatTag(new string[]
									{
										text2,
										text3
									});
									string text4 = "";
									if (dictionary2.TryGetValue(repeatTag, out text4))
									{
										if (UpdateAsyncCallbackEvnet != null)
										{
											updateAsyncCallbackEvnetResult.Tag = new BatchHelper
											{
												Type = BatchType.ItemInsert,
												LineNum = i,
												ErrorStr = "",
												Planuuid = text2,
												Planid = 0L,
												Groupuuid = text4,
												Groupid = 0L
											};
											updateAsyncCallbackEvnetResult.CurrentNumber++;
											UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
										}
									}
									else
									{
										// This is a new group under a pending plan. Its GUID is
										// registered so that later lines in the same group become
										// ItemInsert.
										text4 = MyTools.NewGuid();
										dictionary2.Add(repeatTag, text4);
										if (UpdateAsyncCallbackEvnet != null)
										{
											updateAsyncCallbackEvnetResult.Tag = new BatchHelper
											{
												Type = BatchType.GroupInsert,
												LineNum = i,
												ErrorStr = "",
												Planuuid = text2,
												Planid = 0L,
												Groupuuid = text4,
												Groupid = 0L
											};
											updateAsyncCallbackEvnetResult.CurrentNumber++;
											UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
										}
									}
								}
								else
								{
									// This is the first line to name this plan. Both a plan GUID
									// and a group GUID are made and registered, so the PlanInsert
									// report also carries the line's group.
									text2 = MyTools.NewGuid();
									dictionary.Add(repeatTag, text2);
									string text5 = vSublink.VGroupName;
									repeatTag = MyTools.GetRepeatTag(new string[]
									{
										text2,
										text5
									});
									string text6 = MyTools.NewGuid();
									dictionary2.Add(repeatTag, text6);
									if (UpdateAsyncCallbackEvnet != null)
									{
										updateAsyncCallbackEvnetResult.Tag = new BatchHelper
										{
											Type = BatchType.PlanInsert,
											LineNum = i,
											ErrorStr = "",
											Planuuid = text2,
											Planid = 0L,
											Groupuuid = text6,
											Groupid = 0L
										};
										updateAsyncCallbackEvnetResult.CurrentNumber++;
										UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
									}
								}
							}
							else
							{
								// The plan exists, so its numeric id is read by uuid and carried
								// in every report below.
								conditions = new List<SqlWhere>
								{
									new SqlWhere
									{
										ColumnName = EPlan.PlanUuid.ToString(),
										Connection = ConnectionSign.AND,
										Search = SearchSign.Equally,
										Value = obj.ToString()
									}
								};
								object obj2 = BPlan.ExecuteScalar(key, EPlan.PlanId.ToString(), conditions, null, null, null);
								string vGroupName = vSublink.VGroupName;
								// The group lookup matches the group-name tag together with the
								// plan's uuid, so a group is only found under its own plan.
								repeatTag = MyTools.GetRepeatTag(new string[]
								{
									vGroupName
								});
								conditions = new List<SqlWhere>
								{
									new SqlWhere
									{
										ColumnName = EGroup.RepeatTag.ToString(),
										Connection = ConnectionSign.AND,
										Search = SearchSign.Equally,
										Value = repeatTag
									},
									new SqlWhere
									{
										ColumnName = EGroup.PlanUuid.ToString(),
										Connection = ConnectionSign.AND,
										Search = SearchSign.Equally,
										Value = obj.ToString()
									}
								};
								object obj3 = BGroup.ExecuteScalar(key, EGroup.GroupUuid.ToString(), conditions, null, null, null);
								if (obj3 == null || string.IsNullOrEmpty(obj3.ToString()))
								{
									string text7 = "";
									// The pending-group key has the same shape as on the new-plan
									// path, (plan uuid, group name), here with the stored plan's
									// uuid.
									repeatTag = MyTools.GetRepeatTag(new string[]
									{
										obj.ToString(),
										vGroupName
									});
									if (dictionary2.TryGetValue(repeatTag, out text7))
									{
										if (UpdateAsyncCallbackEvnet != null)
										{
											updateAsyncCallbackEvnetResult.Tag = new BatchHelper
											{
												Type = BatchType.ItemInsert,
												LineNum = i,
												ErrorStr = "",
												Planuuid = obj.ToString(),
												Planid = MyConvert.ToLong(obj2),
												Groupuuid = text7,
												Groupid = 0L
											};
											updateAsyncCallbackEvnetResult.CurrentNumber++;
											UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
										}
									}
									else
									{
										text7 = MyTools.NewGuid();
										dictionary2.Add(repeatTag, text7);
										if (UpdateAsyncCallbackEvnet != null)
										{
											updateAsyncCallbackEvnetResult.Tag = new BatchHelper
											{
												Type = BatchType.GroupInsert,
												LineNum = i,
												ErrorStr = "",
												Planuuid = obj.ToString(),
												Planid = MyConvert.ToLong(obj2),
												Groupuuid = text7,
												Groupid = 0L
											};
											updateAsyncCallbackEvnetResult.CurrentNumber++;
											UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
										}
									}
								}
								else
								{
									conditions = new List<SqlWhere>
									{
										new SqlWhere
										{
											ColumnName = EGroup.GroupUuid.ToString(),
											Connection = ConnectionSign.AND,
											Search = SearchSign.Equally,
											Value = obj3.ToString()
										}
									};
									object obj4 = BGroup.ExecuteScalar(key, EGroup.GroupId.ToString(), conditions, null, null, null);
									// The keyword lookup uses the model's own GetRepeatTag and is
									// limited to the found group uuid.
									repeatTag = vSublink.GetRepeatTag();
									conditions = new List<SqlWhere>
									{
										new SqlWhere
										{
											ColumnName = ESublink.RepeatTag.ToString(),
											Connection = ConnectionSign.AND,
											Search = SearchSign.Equally,
											Value = repeatTag
										},
										new SqlWhere
										{
											ColumnName = ESublink.GroupUuid.ToString(),
											Connection = ConnectionSign.AND,
											Search = SearchSign.Equally,
											Value = obj3
										}
									};
									object obj5 = BSublink.ExecuteScalar(key, ESublink.SublinkUuid.ToString(), conditions, null, null, null);
									// There is no stored keyword, or needreplace is set, so the
									// line is reported as ItemInsert with the stored plan and
									// group ids. With needreplace, every match is treated as an
									// insert instead of an update.
									if (obj5 == null || string.IsNullOrEmpty(obj5.ToString()) || needreplace)
									{
										if (UpdateAsyncCallbackEvnet != null)
										{
											updateAsyncCallbackEvnetResult.Tag = new BatchHelper
											{
												Type = BatchType.ItemInsert,
												LineNum = i,
												ErrorStr = "",
												Planuuid = obj.ToString(),
												Planid = MyConvert.ToLong(obj2),
												Groupuuid = obj3.ToString(),
												Groupid = MyConvert.ToLong(obj4)
											};
											updateAsyncCallbackEvnetResult.CurrentNumber++;
											UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
										}
									}
									else
									{
										// The keyword exists, so its numeric id is fetched by uuid
										// and the line is reported as ItemUpdate with both the
										// item uuid and the item id.
										conditions = new List<SqlWhere>
										{
											new SqlWhere
											{
												ColumnName = ESublink.SublinkUuid.ToString(),
												Connection = ConnectionSign.AND,
												Search = SearchSign.Equally,
												Value = obj5.ToString()
											}
										};
										object obj6 = BSublink.ExecuteScalar(key, ESublink.SublinkId.ToString(), conditions, null, null, null);
										if (UpdateAsyncCallbackEvnet != null)
										{
											updateAsyncCallbackEvnetResult.Tag = new BatchHelper
											{
												Type = BatchType.ItemUpdate,
												LineNum = i,
												ErrorStr = "",
												Planuuid = obj.ToString(),
												Planid = MyConvert.ToLong(obj2),
												Groupuuid = obj3.ToString(),
												Groupid = MyConvert.ToLong(obj4),
												Itemuuid = obj5.ToString(),
												Itemid = MyConvert.ToLong(obj6)
											};
											updateAsyncCallbackEvnetResult.CurrentNumber++;
											UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
										}
									}
								}
							}
						}
					}
				}
				// The final report forces CurrentNumber to Totality and sets State to Completion.
				// It is sent after the loop, so it follows the last per-line report.
				updateAsyncCallbackEvnetResult.State = MyAsyncCallbackModel.StateType.Completion;
				updateAsyncCallbackEvnetResult.CurrentNumber = updateAsyncCallbackEvnetResult.Totality;
				if (UpdateAsyncCallbackEvnet != null)
				{
					UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
				}
			}
			catch (Exception exception)
			{
				// Any exception ends the whole pass at the failing line. It is logged, then
				// reported once with State Error. Lines reported before it keep their results.
				MyLog.Bll.Print.Error("SublinkBatchContain", exception);
				updateAsyncCallbackEvnetResult.State = MyAsyncCallbackModel.StateType.Error;
				if (UpdateAsyncCallbackEvnet != null)
				{
					UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
				}
			}
		}

		/// <summary>
		/// Validates one parsed model. It checks plan name, group name and Description1 in that
		/// order, and the first empty one gives its message. A model that passes is recorded in
		/// DicBatchRepeat, so checking the same model twice reports a duplicate the second time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string SublinkBatchContainCheck(VSublink model)
		{
			if (string.IsNullOrEmpty(model.VPlanName))
			{
				return "计划名是空";
			}
			if (string.IsNullOrEmpty(model.VGroupName))
			{
				return "组名是空";
			}
			if (string.IsNullOrEmpty(model.Description1))
			{
				return "关键词是空";
			}
			// The key is plain concatenation. Example: plan "A", group "B" and RepeatTag 12 give
			// "AB12".
			string key = model.VPlanName + model.VGroupName + model.RepeatTag;
			if (BSublink.DicBatchRepeat.ContainsKey(key))
			{
				return "计划和组和词重复了";
			}
			BSublink.DicBatchRepeat.Add(key, model.RepeatTag);
			return "";
		}

		/// <summary>
		/// Writes what the check pass classified. Totality is the sum of the four list counts.
		/// UpdateAsyncCallbackEvnet must be non-null, because the in-progress report before each
		/// line calls it directly. Each entry's model is read from its own list at position
		/// LineNum, so LineNum must be a valid index into that list. All writes use the single
		/// connection passed through AcquireWrite.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SublinkBatchContainSave(DBKey key, List<string> documentList, bool needreplace, List<BatchHelper> PlanInsertLines, List<BatchHelper> GroupInsertLines, List<BatchHelper> SublinkInsertLines, List<BatchHelper> SublinkUpdateLines, AsyncCallback UpdateAsyncCallbackEvnet)
		{
			IDbConnection connection = DalRegistry.ShenmaSublink.GetDbConnection(key);
			UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
			result.State = MyAsyncCallbackModel.StateType.Continue;
			result.Totality = PlanInsertLines.Count + GroupInsertLines.Count + SublinkInsertLines.Count + SublinkUpdateLines.Count;
			// The whole save runs inside this delegate while AcquireWrite holds the connection.
			// Every query, insert, update and delete below shares that connection.
			ManagerConnection.AcquireWrite(ref connection, delegate
			{
				int app_ID = key.Wall.App_ID;
				// dictionary maps order_id to the stored columns. dictionary2 maps a plan-name tag
				// to plan_id. dictionary3 maps a tag of plan name plus group name to group_id.
				// dictionary4 maps a keyword repeat tag, as text, to its order, plan and group
				// ids.
				Dictionary<long, Dictionary<string, string>> dictionary = new Dictionary<long, Dictionary<string, string>>();
				Dictionary<string, long> dictionary2 = new Dictionary<string, long>();
				Dictionary<string, long> dictionary3 = new Dictionary<string, long>();
				Dictionary<string, Dictionary<string, object>> dictionary4 = new Dictionary<string, Dictionary<string, object>>();
				// Only rows whose app_id equals key.Wall.App_ID are loaded. The int is joined
				// straight into the SQL text.
				string sql = "SELECT order_id,plan_id,group_id,phrase,schema_type,plan_name,group_name FROM " + Constant.TableName.Shenma.vsublink + " WHERE app_id = " + app_ID;
				DBKey key2 = key;
				IDbConnection connection2 = connection;
				DataTable dataTable = null;
				BDataBase.Query(sql, key2, connection2, ref dataTable);
				foreach (DataRow dataRow in dataTable.Rows)
				{
					long repeatTag;
					// If an order_id appears more than once, only its first row is recorded.
					if (!dictionary.ContainsKey(BConvert.ToLong(dataRow["order_id"])))
					{
						Dictionary<string, string> dictionary5 = new Dictionary<string, string>();
						dictionary5.Add("plan_id", dataRow["plan_id"].ToString());
						dictionary5.Add("group_id", dataRow["group_id"].ToString());
						dictionary5.Add("phrase", dataRow["phrase"].ToString());
						dictionary5.Add("schema_type", dataRow["schema_type"].ToString());
						dictionary5.Add("plan_name", dataRow["plan_name"].ToString());
						dictionary5.Add("group_name", dataRow["group_name"].ToString());
						dictionary.Add(BConvert.ToLong(dataRow["order_id"]), dictionary5);
						string text = dataRow["plan_name"].ToString();
						repeatTag = MyTools.GetRepeatTag(new string[]
						{
							text
						});
						// Indexer assignment is used, so several rows with the same plan name
						// overwrite one another instead of throwing.
						dictionary2[repeatTag] = BConvert.ToLong(dataRow["plan_id"]);
						// The group tag here hashes the joined string plan name + group name as
						// one value. Example: plan "A" and group "B" give the tag of "AB". The
						// group save loop below builds the same key, so the two match.
						text = dataRow["plan_name"].ToString() + dataRow["group_name"].ToString();
						repeatTag = MyTools.GetRepeatTag(new string[]
						{
							text
						});
						dictionary3[repeatTag] = BConvert.ToLong(dataRow["group_id"]);
						string vSchemaType = dataRow["schema_type"].ToString();
						string vGroupName = dataRow["group_name"].ToString();
						string vPlanName = dataRow["plan_name"].ToString();
						string vPhrase = dataRow["phrase"].ToString();
						VSublink vSublink = new VSublink();
						// The overload rebuilds a model from stored columns, so that GetRepeatTag
						// can be taken from it.
						BSublink.ParseSublinkLine(true, vSublink, vSchemaType, vGroupName, vPlanName, vPhrase);
						repeatTag = vSublink.GetRepeatTag();
						dictionary4[repeatTag.ToString()] = new Dictionary<string, object>
						{
							{
								"order_id",
								BConvert.ToLong(dataRow["order_id"])
							},
							{
								"plan_id",
								dataRow["plan_id"].ToString()
							},
							{
								"group_id",
								dataRow["group_id"].ToString()
							}
						};
					}
				}
				// Plans are saved first so that dictionary2 holds an id for every plan before
				// groups and keywords look plans up.
				foreach (BatchHelper current in PlanInsertLines)
				{
					// Cancel is checked before each line. Once set, every later loop also breaks
					// at its first line, and the final State becomes Stop.
					if (result.Cancel)
					{
						break;
					}
					result.Tag = new BatchHelper
					{
						Type = BatchType.PlanSave,
						LineNum = current.LineNum,
						ErrorStr = "正在保存计划"
					};
					result.CurrentNumber++;
					UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
					Dictionary<string, object> dictionary6 = new Dictionary<string, object>();
					MMaster mModel = PlanInsertLines[current.LineNum].MModel;
					string text2 = mModel.MasterName;
					long repeatTag = MyTools.GetRepeatTag(new string[]
					{
						text2
					});
					// The plan name is neither stored nor inserted earlier in this save. It is
					// inserted with a new GUID, the current time, its tag and stopped status, and
					// its id is read from the "id" entry of the insert output.
					if (!dictionary2.ContainsKey(repeatTag))
					{
						mModel.MasterUUID = MyTools.NewGuid();
						mModel.Adddate = DateTime.Now;
						mModel.RepeatTag = repeatTag;
						mModel._Status = EStatus.Stop;
						DBKey bDSN;
						IDbConnection conn;
						CompetingLauncher.Insert(mModel, null, null, false, out dictionary6, bDSN = key, conn = connection, null, false);
						mModel.MasterId = BConvert.ToLong(dictionary6["id"]);
						// Registering the new id makes a later plan line with the same name take
						// the else branch instead of inserting again.
						dictionary2.Add(repeatTag, mModel.MasterId);
						// After SaveChanges, MasterId is replaced with the "id" value from that
						// call's output.
						BGroup.SaveChanges(mModel, out dictionary6, key, connection);
						mModel.MasterId = BConvert.ToLong(dictionary6["id"]);
						PlanInsertLines[current.LineNum].Planid = mModel.MasterId;
						PlanInsertLines[current.LineNum].Planuuid = mModel.MasterUUID;
						if (UpdateAsyncCallbackEvnet != null)
						{
							result.Tag = new BatchHelper
							{
								Type = current.Type,
								LineNum = current.LineNum,
								ErrorStr = "保存",
								Planuuid = mModel.MasterUUID,
								Planid = mModel.MasterId
							};
							result.CurrentNumber++;
							UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
						}
					}
					else
					{
						// The plan already exists, so no insert is made. The stored or
						// just-inserted id is reused and reported as a retrieved id.
						mModel.MasterId = dictionary2[repeatTag];
						PlanInsertLines[current.LineNum].Planid = mModel.MasterId;
						if (UpdateAsyncCallbackEvnet != null)
						{
							result.Tag = new BatchHelper
							{
								Type = current.Type,
								LineNum = current.LineNum,
								ErrorStr = "取得Id",
								Planid = mModel.MasterId
							};
							result.CurrentNumber++;
							UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
						}
					}
				}
				// Groups are saved after all plans and before any keyword, so dictionary3 is
				// complete when keyword lines look groups up.
				foreach (BatchHelper current2 in GroupInsertLines)
				{
					if (result.Cancel)
					{
						break;
					}
					result.Tag = new BatchHelper
					{
						Type = BatchType.GroupSave,
						LineNum = current2.LineNum,
						ErrorStr = "正在保存组"
					};
					result.CurrentNumber++;
					UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
					Dictionary<string, object> dictionary7 = new Dictionary<string, object>();
					// If the parsed group URL has an empty creativeid, one new GUID fills both
					// creativeid and adgroupid. The pairs are then written back as Groupurl before
					// the insert.
					Dictionary<string, string> dictionary8 = MyTools.ParseUrl(GroupInsertLines[current2.LineNum].Model.Groupurlvalue);
					string text3 = dictionary8["creativeid"];
					if (string.IsNullOrEmpty(text3))
					{
						text3 = MyTools.NewGuid();
						dictionary8["creativeid"] = text3;
						dictionary8["adgroupid"] = text3;
					}
					string groupurl = MyTools.ToStringValue(dictionary8);
					GroupInsertLines[current2.LineNum].Model.Groupurl = groupurl;
					VGroup mModel2 = GroupInsertLines[current2.LineNum].Model;
					// Keyed by plan name then group name, as the stored groups are above and as the sublink lines look them up below.
					string text4 = mModel2.VPlanName + mModel2.GroupName;
					long repeatTag = MyTools.GetRepeatTag(new string[]
					{
						text4
					});
					// The group key is plan name plus group name, as in the stored rows. As with
					// plans, a new id is registered so duplicates in this list reuse it.
					if (!dictionary3.ContainsKey(repeatTag))
					{
						mModel2.GroupUUID = MyTools.NewGuid();
						mModel2.Adddate = DateTime.Now;
						mModel2.RepeatTag = repeatTag;
						mModel2._Status = EStatus.Stop;
						DBKey bDSN;
						IDbConnection conn;
						CompetingLauncher.Insert(mModel2, null, null, false, out dictionary7, bDSN = key, conn = connection, null, false);
						mModel2.GroupId = BConvert.ToLong(dictionary7["id"]);
						dictionary3.Add(repeatTag, mModel2.GroupId);
						BGroup.SaveChanges(mModel2, out dictionary7, key, connection);
						mModel2.GroupId = BConvert.ToLong(dictionary7["id"]);
						GroupInsertLines[current2.LineNum].Groupid = mModel2.GroupId;
						GroupInsertLines[current2.LineNum].Groupuuid = mModel2.GroupUUID;
						if (UpdateAsyncCallbackEvnet != null)
						{
							result.Tag = new BatchHelper
							{
								Type = current2.Type,
								LineNum = current2.LineNum,
								ErrorStr = "保存",
								Planid = BConvert.ToLong(GroupInsertLines[current2.LineNum].Model.Masterparentid),
								Planuuid = GroupInsertLines[current2.LineNum].Model.Masterparentuuid,
								Groupuuid = mModel2.GroupUUID,
								Groupid = mModel2.GroupId
							};
							result.CurrentNumber++;
							UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
						}
					}
					else
					{
						mModel2.GroupId = dictionary3[repeatTag];
						GroupInsertLines[current2.LineNum].Groupid = mModel2.GroupId;
						if (UpdateAsyncCallbackEvnet != null)
						{
							result.Tag = new BatchHelper
							{
								Type = current2.Type,
								LineNum = current2.LineNum,
								ErrorStr = "取得Id",
								Planid = BConvert.ToLong(GroupInsertLines[current2.LineNum].Model.Masterparentid),
								Planuuid = GroupInsertLines[current2.LineNum].Model.Masterparentuuid,
								Groupid = mModel2.GroupId,
								Groupuuid = mModel2.GroupUUID
							};
							result.CurrentNumber++;
							UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
						}
					}
				}
				// Keyword inserts run after plans and groups. The dictionary2 and dictionary3
				// lookups below throw KeyNotFoundException for a plan or group that was neither
				// loaded nor inserted above.
				foreach (BatchHelper current3 in SublinkInsertLines)
				{
					if (result.Cancel)
					{
						break;
					}
					result.Tag = new BatchHelper
					{
						Type = BatchType.ItemUpdate,
						LineNum = current3.LineNum,
						ErrorStr = "正在保存关键词"
					};
					result.CurrentNumber++;
					UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
					Dictionary<string, object> dictionary9 = new Dictionary<string, object>();
					VSublink mModel3 = SublinkInsertLines[current3.LineNum].Model;
					// For a replaced line, the stored row is deleted by OrderId. That OrderId must
					// be one loaded at the start, or the dictionary lookups that follow throw.
					if (current3.NeedReplace)
					{
						SqlDelete.Delete(new List<long>
						{
							BConvert.ToLong(mModel3.OrderId)
						}, key, connection, null, false);
						SublinkInsertLines[current3.LineNum].EPPlusStringValue = dictionary[BConvert.ToLong(mModel3.OrderId)]["schema_type"];
						SublinkInsertLines[current3.LineNum].Planuuid = dictionary[BConvert.ToLong(mModel3.OrderId)]["plan_name"];
						SublinkInsertLines[current3.LineNum].Planid = BConvert.ToLong(dictionary[BConvert.ToLong(mModel3.OrderId)]["plan_id"]);
						SublinkInsertLines[current3.LineNum].Groupuuid = dictionary[BConvert.ToLong(mModel3.OrderId)]["group_name"];
						SublinkInsertLines[current3.LineNum].Groupid = BConvert.ToLong(dictionary[BConvert.ToLong(mModel3.OrderId)]["group_id"]);
						SublinkInsertLines[current3.LineNum].Itemuuid = dictionary[BConvert.ToLong(mModel3.OrderId)]["phrase"];
						SublinkInsertLines[current3.LineNum].Itemid = 0L;
					}
					string text5 = mModel3.VPlanName;
					long repeatTag2 = MyTools.GetRepeatTag(new string[]
					{
						text5
					});
					mModel3.Master.MasterUUID = dictionary2[repeatTag2].ToString();
					text5 = mModel3.VPlanName + mModel3.VGroupName;
					repeatTag2 = MyTools.GetRepeatTag(new string[]
					{
						text5
					});
					mModel3.Group.GroupUUID = dictionary3[repeatTag2].ToString();
					VSublink vSublink2 = new VSublink();
					// The item URL's master_id parameter is set to the plan name before the model
					// is copied.
					Dictionary<string, string> dictionary10 = MyTools.ParseUrl(mModel3.Itemurlvalue);
					dictionary10["master_id"] = mModel3.VPlanName;
					mModel3.Itemurlvalue = MyTools.ToStringValue(dictionary10);
					// The insert uses a fresh copy of the model. RepeatTag and status are set on
					// the copy explicitly after CopyModel.
					BKeyWord.CopyModel(vSublink2, mModel3, false);
					vSublink2.RepeatTag = mModel3.RepeatTag;
					vSublink2._Status = mModel3.Status_;
					// The returned value becomes the line's OrderId.
					mModel3.OrderId = (long)((int)CompetingLauncher.Insert(vSublink2, null, null, false, out dictionary9, key, connection, null, false));
					mModel3.Adddate = DateTime.Now;
					// A price row is written only when CustomPrice is non-empty. It is linked
					// through the "id" entry of the keyword insert's output, and that output
					// dictionary is then overwritten by the price insert.
					if (!string.IsNullOrEmpty(mModel3.CustomPrice))
					{
						VSublinkPrice vSublinkPrice = new VSublinkPrice();
						vSublinkPrice.Order_Id = BConvert.ToLong(dictionary9["id"]);
						vSublinkPrice.Price = mModel3.Price;
						vSublinkPrice.Quality_Score = mModel3.Quality_Score;
						vSublinkPrice.Show_URL = mModel3.Show_URL;
						vSublinkPrice.Mobile_Show_URL = mModel3.Mobile_Show_URL;
						CompetingLauncher.Insert(vSublinkPrice, null, null, false, out dictionary9, key, connection, null, false);
					}
					// The final values are written back into the caller's list entry. The name
					// fields go into the uuid slots, and OrderId goes into Itemid.
					SublinkInsertLines[current3.LineNum].EPPlusStringValue = mModel3.SchemaType;
					SublinkInsertLines[current3.LineNum].Planuuid = mModel3.VPlanName;
					SublinkInsertLines[current3.LineNum].Planid = BConvert.ToLong(mModel3.Master.MasterId);
					SublinkInsertLines[current3.LineNum].Groupuuid = mModel3.VGroupName;
					SublinkInsertLines[current3.LineNum].Groupid = BConvert.ToLong(mModel3.Group.GroupId);
					SublinkInsertLines[current3.LineNum].Itemuuid = mModel3.Phrase;
					SublinkInsertLines[current3.LineNum].Itemid = BConvert.ToLong(mModel3.OrderId);
				}
				// Updates rewrite the existing row by OrderId and create no plan or group, so they
				// need no dictionary lookups.
				foreach (BatchHelper current4 in SublinkUpdateLines)
				{
					if (result.Cancel)
					{
						break;
					}
					result.Tag = new BatchHelper
					{
						Type = BatchType.ItemUpdate,
						LineNum = current4.LineNum,
						ErrorStr = "正在保存关键词"
					};
					result.CurrentNumber++;
					UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
					Dictionary<string, object> dictionary11 = new Dictionary<string, object>();
					VSublink mModel4 = SublinkUpdateLines[current4.LineNum].Model;
					mModel4.Master.MasterUUID = mModel4.VPlanName;
					mModel4.Group.GroupUUID = mModel4.VGroupName;
					VSublink vSublink3 = new VSublink();
					Dictionary<string, string> dictionary12 = MyTools.ParseUrl(mModel4.Itemurlvalue);
					dictionary12["master_id"] = mModel4.VPlanName;
					mModel4.Itemurlvalue = MyTools.ToStringValue(dictionary12);
					BKeyWord.CopyModel(vSublink3, mModel4, false);
					vSublink3.RepeatTag = mModel4.RepeatTag;
					vSublink3._Status = mModel4.Status_;
					CompetingLauncher.Update(vSublink3, mModel4.OrderId, null, null, false, out dictionary11, key, connection, null, false);
					vSublink3.PriceModel = null;
					if (!string.IsNullOrEmpty(mModel4.CustomPrice))
					{
						VSublinkPrice vSublinkPrice2 = new VSublinkPrice();
						vSublinkPrice2.Order_Id = mModel4.OrderId;
						vSublinkPrice2.Price = mModel4.Price;
						vSublinkPrice2.Quality_Score = mModel4.Quality_Score;
						vSublinkPrice2.Show_URL = mModel4.Show_URL;
						vSublinkPrice2.Mobile_Show_URL = mModel4.Mobile_Show_URL;
						// Here the price row is written through its own Insert method, not through
						// CompetingLauncher.
						vSublinkPrice2.Insert(key, connection);
					}
					SublinkUpdateLines[current4.LineNum].EPPlusStringValue = mModel4.SchemaType;
					SublinkUpdateLines[current4.LineNum].Planuuid = mModel4.VPlanName;
					SublinkUpdateLines[current4.LineNum].Planid = BConvert.ToLong(mModel4.Master.MasterId);
					SublinkUpdateLines[current4.LineNum].Groupuuid = mModel4.VGroupName;
					SublinkUpdateLines[current4.LineNum].Groupid = BConvert.ToLong(mModel4.Group.GroupId);
					SublinkUpdateLines[current4.LineNum].Itemuuid = mModel4.Phrase;
					SublinkUpdateLines[current4.LineNum].Itemid = BConvert.ToLong(mModel4.OrderId);
				}
				// The VSublink cache is cleared after all writes, including when the loops broke
				// because of Cancel.
				BGroup.ClearCache(typeof(VSublink), key, connection);
				// The state is Stop if Cancel was set at any point, otherwise Completion.
				// CurrentNumber is forced to Totality for the last report.
				result.State = ((!result.Cancel) ? MyAsyncCallbackModel.StateType.Completion : MyAsyncCallbackModel.StateType.Stop);
				result.CurrentNumber = result.Totality;
				if (UpdateAsyncCallbackEvnet != null)
				{
					UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
				}
			});
		}

		/// <summary>
		/// Checks lines that all go into one plan and group given by the caller. No plan or group
		/// is looked up or created. Each valid line is reported as ItemInsert or ItemUpdate and
		/// carries the caller's planuuid, planid, groupuuid and groupid unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SublinkBatchSelect(DBKey key, List<string> documentList, string planuuid, long planid, string groupuuid, long groupid, bool needreplace, AsyncCallback UpdateAsyncCallbackEvnet)
		{
			BSublink.DicBatchRepeat.Clear();
			UpdateAsyncCallbackEvnetResult updateAsyncCallbackEvnetResult = new UpdateAsyncCallbackEvnetResult();
			updateAsyncCallbackEvnetResult.State = MyAsyncCallbackModel.StateType.Continue;
			updateAsyncCallbackEvnetResult.Totality = documentList.Count;
			try
			{
				for (int i = 0; i < documentList.Count; i++)
				{
					if (string.IsNullOrEmpty(documentList[i]))
					{
						if (UpdateAsyncCallbackEvnet != null)
						{
							updateAsyncCallbackEvnetResult.Tag = new BatchHelper
							{
								Type = BatchType.EmptyLine,
								LineNum = i,
								ErrorStr = ""
							};
							updateAsyncCallbackEvnetResult.CurrentNumber++;
							UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
						}
					}
					else
					{
						VSublink vSublink = new VSublink();
						BatchHelper batchHelper = new BatchHelper();
						// The text is parsed with true as the first argument, unlike the contain
						// pass.
						BSublink.ParseSublinkLine(true, batchHelper, documentList[i], ref vSublink);
						// Only the keyword text is required here. Plan and group names may be
						// empty, because the target comes from the parameters.
						string text = BSublink.SublinkBatchSelectCheck(vSublink);
						if (!string.IsNullOrEmpty(text))
						{
							if (UpdateAsyncCallbackEvnet != null)
							{
								updateAsyncCallbackEvnetResult.Tag = new BatchHelper
								{
									Type = BatchType.CheckError,
									LineNum = i,
									ErrorStr = text
								};
								updateAsyncCallbackEvnetResult.CurrentNumber++;
								UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
							}
						}
						else
						{
							// An existing keyword is matched by the model's repeat tag within the
							// caller's group uuid only.
							long repeatTag = vSublink.GetRepeatTag();
							List<SqlWhere> conditions = new List<SqlWhere>
							{
								new SqlWhere
								{
									ColumnName = ESublink.RepeatTag.ToString(),
									Connection = ConnectionSign.AND,
									Search = SearchSign.Equally,
									Value = repeatTag
								},
								new SqlWhere
								{
									ColumnName = ESublink.GroupUuid.ToString(),
									Connection = ConnectionSign.AND,
									Search = SearchSign.Equally,
									Value = groupuuid
								}
							};
							object obj = BSublink.ExecuteScalar(key, ESublink.SublinkUuid.ToString(), conditions, null, null, null);
							// With needreplace set, an existing match is still reported as
							// ItemInsert.
							if (obj == null || string.IsNullOrEmpty(obj.ToString()) || needreplace)
							{
								if (UpdateAsyncCallbackEvnet != null)
								{
									// Calling planuuid.ToString() and groupuuid.ToString() on null
									// throws. That ends the pass through the catch with State
									// Error.
									updateAsyncCallbackEvnetResult.Tag = new BatchHelper
									{
										Type = BatchType.ItemInsert,
										LineNum = i,
										ErrorStr = "",
										Planuuid = planuuid.ToString(),
										Planid = planid,
										Groupuuid = groupuuid.ToString(),
										Groupid = groupid
									};
									updateAsyncCallbackEvnetResult.CurrentNumber++;
									UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
								}
							}
							else
							{
								conditions = new List<SqlWhere>
								{
									new SqlWhere
									{
										ColumnName = ESublink.SublinkUuid.ToString(),
										Connection = ConnectionSign.AND,
										Search = SearchSign.Equally,
										Value = obj.ToString()
									}
								};
								// The numeric id of the matched keyword is fetched so the
								// ItemUpdate report carries both its uuid and its id.
								object obj2 = BSublink.ExecuteScalar(key, ESublink.SublinkId.ToString(), conditions, null, null, null);
								if (UpdateAsyncCallbackEvnet != null)
								{
									updateAsyncCallbackEvnetResult.Tag = new BatchHelper
									{
										Type = BatchType.ItemUpdate,
										LineNum = i,
										ErrorStr = "",
										Planuuid = planuuid,
										Planid = planid,
										Groupuuid = groupuuid.ToString(),
										Groupid = groupid,
										Itemuuid = obj.ToString(),
										Itemid = MyConvert.ToLong(obj2)
									};
									updateAsyncCallbackEvnetResult.CurrentNumber++;
									UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
								}
							}
						}
					}
				}
				updateAsyncCallbackEvnetResult.State = MyAsyncCallbackModel.StateType.Completion;
				updateAsyncCallbackEvnetResult.CurrentNumber = updateAsyncCallbackEvnetResult.Totality;
				if (UpdateAsyncCallbackEvnet != null)
				{
					UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
				}
			}
			catch (Exception exception)
			{
				// As in the contain pass, one exception stops the remaining lines and is reported
				// once as Error.
				MyLog.Bll.Print.Error("SublinkBatchSelect", exception);
				updateAsyncCallbackEvnetResult.State = MyAsyncCallbackModel.StateType.Error;
				if (UpdateAsyncCallbackEvnet != null)
				{
					UpdateAsyncCallbackEvnet(new MyAsyncResult(updateAsyncCallbackEvnetResult));
				}
			}
		}

		/// <summary>
		/// Requires only Description1. The duplicate key has the same shape as in
		/// SublinkBatchContainCheck, but the names may be empty. Example: empty names with
		/// RepeatTag 5 give the key "5". It shares DicBatchRepeat, which SublinkBatchSelect clears
		/// first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string SublinkBatchSelectCheck(VSublink model)
		{
			if (string.IsNullOrEmpty(model.Description1))
			{
				return "关键词是空";
			}
			string key = model.VPlanName + model.VGroupName + model.RepeatTag;
			if (BSublink.DicBatchRepeat.ContainsKey(key))
			{
				return "计划和组和词重复了";
			}
			BSublink.DicBatchRepeat.Add(key, model.RepeatTag);
			return "";
		}

		/// <summary>
		/// The save pass for select lines. It inserts and updates keywords only, under one write
		/// connection. Every line is attached to one plan and group id picked from the loaded rows,
		/// or from the first line when no rows exist. The callback must be non-null, and LineNum
		/// must index each entry's own list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SublinkBatchSelectSave(DBKey key, List<string> documentList, bool needreplace, List<BatchHelper> SublinkInsertLines, List<BatchHelper> SublinkUpdateLines, AsyncCallback UpdateAsyncCallbackEvnet)
		{
			IDbConnection connection = DalRegistry.ShenmaSublink.GetDbConnection(key);
			UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
			result.State = MyAsyncCallbackModel.StateType.Continue;
			result.Totality = SublinkInsertLines.Count + SublinkUpdateLines.Count;
			ManagerConnection.AcquireWrite(ref connection, delegate
			{
				int app_ID = key.Wall.App_ID;
				// One dictionary holds two kinds of keys, each mapped to a row's ids. order_id
				// keys use Add, so a repeated order_id throws. Repeat-tag keys use the indexer, so
				// the last row with a given tag wins.
				Dictionary<string, Dictionary<string, object>> dictionary = new Dictionary<string, Dictionary<string, object>>();
				string sql = "SELECT order_id,schema_type,plan_name,plan_id,group_id,repeat_tag,group_name,phrase FROM " + Constant.TableName.Shenma.vsublink + " WHERE app_id = " + app_ID;
				DBKey key2 = key;
				IDbConnection connection2 = connection;
				DataTable dataTable = null;
				BDataBase.Query(sql, key2, connection2, ref dataTable);
				foreach (DataRow dataRow in dataTable.Rows)
				{
					long repeatTag;
					dictionary.Add(BConvert.ToLong(dataRow["order_id"]).ToString(), new Dictionary<string, object>
					{
						{
							"plan_id",
							BConvert.ToLong(dataRow["plan_id"])
						},
						{
							"plan_name",
							dataRow["plan_name"].ToString()
						},
						{
							"group_id",
							BConvert.ToLong(dataRow["group_id"])
						},
						{
							"schema_type",
							dataRow["schema_type"].ToString()
						},
						{
							"repeat_tag",
							BConvert.ToLong(dataRow["repeat_tag"])
						},
						{
							"order_id",
							BConvert.ToLong(dataRow["order_id"])
						}
					});
					string vSchemaType = dataRow["schema_type"].ToString();
					string vGroupName = dataRow["group_name"].ToString();
					string vPlanName = dataRow["plan_name"].ToString();
					string vPhrase = dataRow["phrase"].ToString();
					VSublink vSublink = new VSublink();
					BSublink.ParseSublinkLine(true, vSublink, vSchemaType, vGroupName, vPlanName, vPhrase);
					repeatTag = vSublink.GetRepeatTag();
					dictionary[repeatTag.ToString()] = new Dictionary<string, object>
					{
						{
							"plan_id",
							BConvert.ToLong(dataRow["plan_id"])
						},
						{
							"plan_name",
							dataRow["plan_name"].ToString()
						},
						{
							"group_id",
							BConvert.ToLong(dataRow["group_id"])
						},
						{
							"schema_type",
							dataRow["schema_type"].ToString()
						},
						{
							"order_id",
							BConvert.ToLong(dataRow["order_id"])
						}
					};
				}
				// When the query returned no rows, the plan and group ids come from the first
				// line's helper. Otherwise the plan, group and schema values below come from
				// whichever entry Keys.FirstOrDefault yields and are applied to every line.
				string key3 = dictionary.Keys.FirstOrDefault<string>();
				// firstLine is the first insert line, or the first update line if there are no
				// inserts. It is read only when the query returned no rows.
				BatchHelper firstLine = SublinkInsertLines.Concat(SublinkUpdateLines).FirstOrDefault<BatchHelper>();
				// key4 is a plan id as text and key6 is a group id as text. key5 and key7 are the
				// plan name and schema type. All four are empty when the table has no rows and
				// there are no lines.
				string key4 = (key3 != null) ? dictionary[key3]["plan_id"].ToString() : ((firstLine != null) ? firstLine.Planid.ToString() : "");
				string key5 = (key3 != null) ? dictionary[key3]["plan_name"].ToString() : "";
				string key6 = (key3 != null) ? dictionary[key3]["group_id"].ToString() : ((firstLine != null) ? firstLine.Groupid.ToString() : "");
				string key7 = (key3 != null) ? dictionary[key3]["schema_type"].ToString() : "";
				// Each insert line reports its progress first, then inserts a copy of its model.
				foreach (BatchHelper current in SublinkInsertLines)
				{
					if (result.Cancel)
					{
						break;
					}
					result.Tag = new BatchHelper
					{
						Type = BatchType.ItemUpdate,
						LineNum = current.LineNum,
						ErrorStr = "正在保存关键词"
					};
					result.CurrentNumber++;
					UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
					Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
					VSublink mModel = SublinkInsertLines[current.LineNum].Model;
					// A replaced line is deleted first; the insert below then runs for every
					// line.
					if (current.NeedReplace)
					{
						SqlDelete.Delete(new List<long>
						{
							BConvert.ToLong(mModel.OrderId)
						}, key, connection, null, false);
						SublinkInsertLines[current.LineNum].EPPlusStringValue = key7;
						SublinkInsertLines[current.LineNum].Planuuid = key5;
						SublinkInsertLines[current.LineNum].Planid = BConvert.ToLong(key4);
						SublinkInsertLines[current.LineNum].Groupuuid = key5;
						SublinkInsertLines[current.LineNum].Groupid = BConvert.ToLong(key5);
						SublinkInsertLines[current.LineNum].Itemuuid = key5;
						SublinkInsertLines[current.LineNum].Itemid = 0L;
					}
					{
						// Every inserted line is attached to the same plan and group ids chosen
						// above, whatever names the line itself holds.
						mModel.Master.MasterUUID = key4;
						mModel.Group.GroupUUID = key6;
						VSublink vSublink2 = new VSublink();
						Dictionary<string, string> dictionary3 = MyTools.ParseUrl(mModel.Itemurlvalue);
						dictionary3["master_id"] = mModel.VPlanName;
						mModel.Itemurlvalue = MyTools.ToStringValue(dictionary3);
						BKeyWord.CopyModel(vSublink2, mModel, false);
						vSublink2.RepeatTag = mModel.RepeatTag;
						vSublink2._Status = mModel.Status_;
						// The value returned by Insert becomes the line's OrderId, and the price
						// row below uses the insert's "id" output.
						mModel.OrderId = (long)((int)CompetingLauncher.Insert(vSublink2, null, null, false, out dictionary2, key, connection, null, false));
						mModel.Adddate = DateTime.Now;
						// A price row is added only when CustomPrice is set.
						if (!string.IsNullOrEmpty(mModel.CustomPrice))
						{
							VSublinkPrice vSublinkPrice = new VSublinkPrice();
							vSublinkPrice.Order_Id = BConvert.ToLong(dictionary2["id"]);
							vSublinkPrice.Price = mModel.Price;
							vSublinkPrice.Quality_Score = mModel.Quality_Score;
							vSublinkPrice.Show_URL = mModel.Show_URL;
							vSublinkPrice.Mobile_Show_URL = mModel.Mobile_Show_URL;
							CompetingLauncher.Insert(vSublinkPrice, null, null, false, out dictionary2, key, connection, null, false);
						}
						SublinkInsertLines[current.LineNum].EPPlusStringValue = mModel.SchemaType;
						SublinkInsertLines[current.LineNum].Planuuid = mModel.VPlanName;
						SublinkInsertLines[current.LineNum].Planid = BConvert.ToLong(mModel.Master.MasterId);
						SublinkInsertLines[current.LineNum].Groupuuid = mModel.VGroupName;
						SublinkInsertLines[current.LineNum].Groupid = BConvert.ToLong(mModel.Group.GroupId);
						SublinkInsertLines[current.LineNum].Itemuuid = mModel.Phrase;
						SublinkInsertLines[current.LineNum].Itemid = BConvert.ToLong(mModel.OrderId);
					}
				}
				// Updates rewrite each row by its OrderId with the same shared plan and group ids.
				// No row is deleted.
				foreach (BatchHelper current2 in SublinkUpdateLines)
				{
					if (result.Cancel)
					{
						break;
					}
					result.Tag = new BatchHelper
					{
						Type = BatchType.ItemUpdate,
						LineNum = current2.LineNum,
						ErrorStr = "正在保存关键词"
					};
					result.CurrentNumber++;
					UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
					Dictionary<string, object> dictionary4 = new Dictionary<string, object>();
					VSublink mModel2 = SublinkUpdateLines[current2.LineNum].Model;
					mModel2.Master.MasterUUID = key4;
					mModel2.Group.GroupUUID = key6;
					VSublink vSublink3 = new VSublink();
					Dictionary<string, string> dictionary5 = MyTools.ParseUrl(mModel2.Itemurlvalue);
					dictionary5["master_id"] = mModel2.VPlanName;
					mModel2.Itemurlvalue = MyTools.ToStringValue(dictionary5);
					BKeyWord.CopyModel(vSublink3, mModel2, false);
					vSublink3.RepeatTag = mModel2.RepeatTag;
					vSublink3._Status = mModel2.Status_;
					// The copy, with its URL now carrying the plan name, replaces the stored row
					// identified by OrderId.
					CompetingLauncher.Update(vSublink3, mModel2.OrderId, null, null, false, out dictionary4, key, connection, null, false);
					vSublink3.PriceModel = null;
					if (!string.IsNullOrEmpty(mModel2.CustomPrice))
					{
						VSublinkPrice vSublinkPrice2 = new VSublinkPrice();
						vSublinkPrice2.Order_Id = mModel2.OrderId;
						vSublinkPrice2.Price = mModel2.Price;
						vSublinkPrice2.Quality_Score = mModel2.Quality_Score;
						vSublinkPrice2.Show_URL = mModel2.Show_URL;
						vSublinkPrice2.Mobile_Show_URL = mModel2.Mobile_Show_URL;
						vSublinkPrice2.Insert(key, connection);
					}
					SublinkUpdateLines[current2.LineNum].EPPlusStringValue = mModel2.SchemaType;
					SublinkUpdateLines[current2.LineNum].Planuuid = mModel2.VPlanName;
					SublinkUpdateLines[current2.LineNum].Planid = BConvert.ToLong(mModel2.Master.MasterId);
					SublinkUpdateLines[current2.LineNum].Groupuuid = mModel2.VGroupName;
					SublinkUpdateLines[current2.LineNum].Groupid = BConvert.ToLong(mModel2.Group.GroupId);
					SublinkUpdateLines[current2.LineNum].Itemuuid = mModel2.Phrase;
					SublinkUpdateLines[current2.LineNum].Itemid = BConvert.ToLong(mModel2.OrderId);
				}
				// The cache is cleared once after both loops, whether they finished or broke on
				// Cancel.
				BGroup.ClearCache(typeof(VSublink), key, connection);
				// The final state is Stop if Cancel was set during the loops, otherwise
				// Completion. CurrentNumber is forced to Totality.
				result.State = ((!result.Cancel) ? MyAsyncCallbackModel.StateType.Completion : MyAsyncCallbackModel.StateType.Stop);
				result.CurrentNumber = result.Totality;
				if (UpdateAsyncCallbackEvnet != null)
				{
					UpdateAsyncCallbackEvnet(new MyAsyncResult(result));
				}
			});
		}
	}
}

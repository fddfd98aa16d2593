/*
 * Runs tag edits for plans and keywords through TaskCommand objects, each shown with an
 * EditorProgressBar. Each public Run method creates a command bound to one private handler, passes
 * its arguments to Excute, then calls ShowDialog on the bar. The handler reads the same arguments
 * back from Params by position, so the order in both places must match. Handlers write through the
 * business classes, refresh the keyword binding cache for the DBKey, and end the command with
 * Complate carrying true, false, or null for a cancel. The rename/add/delete handler calls the
 * remote tag service before writing locally, and binds keywords in batches of 5000.
 */
using log4net;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BidKeywordTabs
{
	/// <summary>
	/// Static entry points; every Run method returns true once the dialog closes, whatever the
	/// handler's outcome, and false only when no command was created or an exception was thrown.
	/// </summary>
	internal class TabTaskRunner
	{
		//计划标签
		public static bool RunEditTabs(DBKey dbkey, List<MTabs> selectedList, Action successAction)
		{
			try
			{
				TaskCommand task = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "更新计划标签", "", UpdateTabsByTask_CommandFunEventHandler, true, false);
				if (task != null)
				{
					EditorProgressBar bar = new EditorProgressBar(task);
					// Argument order here must be DBKey, tab list, success action, matching
					// Params[0..2] in the handler.
					task.Excute(dbkey, selectedList,successAction);             //执行命令块
					bar.ShowDialog();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
				return false;
			}
		}
		private static void UpdateTabsByTask_CommandFunEventHandler(TaskCommand command, params object[] Params)
		{
			try
			{
				// A command cancelled before it starts completes with a null result and does no
				// work.
				if (command.IsCancel)
				{
					command.Complate(null, null, "用户取消");
					return;
				}
				// The as casts yield null rather than throwing when a slot holds an unexpected
				// type.
				DBKey DBKey = Params[0] as DBKey;
				List<MTabs> selectedList = Params[1] as List<MTabs>;
                Action successAction = Params[2] as Action;

                bool edit_result = false;

				edit_result = BTabs.Edit(command, DBKey, selectedList);
				// The binding cache is refreshed whether or not the edit succeeded, so the grid
				// reflects the database either way.
				BBidKeyword.BindingDataUpdate(DBKey);
				if (edit_result)
				{
					command.Complate(true, null, "执行完毕");
                    // The success action runs only after a successful completion.
                    successAction?.Invoke();
                    
                }
				else
				{
					command.Complate(false, null, "执行错误");
				}
			}
			catch (Exception ex)
			{
				InvokeHelper.Invoke(SetMainManager.MainForm, () =>
				{
					MessageDialog.Show("编辑计划失败，操作无效", "提示", MessageBoxButton.OK);
				});
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		//关键词标签
		public static bool RunUpdateKeywordTabs(DBKey dbkey, List<long> keywordIds, long TabsIndex, int total_count, List<long> newtablist, Action<List<long>, long> callback)
		{
			try
			{
				TaskCommand task = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "更新关键词标签", "", UpdateTagsByTask_CommandFunEventHandler, true, false);
				if (task != null)
				{
					EditorProgressBar bar = new EditorProgressBar(task);
					task.Excute(dbkey, keywordIds, TabsIndex, total_count, newtablist, callback);             //执行命令块
					bar.ShowDialog();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
				return false;
			}
		}
		private static void UpdateTagsByTask_CommandFunEventHandler(TaskCommand command, params object[] Params)
		{
			try
			{
				if (command.IsCancel)
				{
					command.Complate(null, null, "用户取消");
					return;
				}
				DBKey DBKey = Params[0] as DBKey;
				List<long> keywordIds = Params[1] as List<long>;
				// These unboxing casts need the exact boxed types; RunUpdateKeywordTabs declares
				// TabsIndex as long and total_count as int, which satisfies them. Any other type
				// throws InvalidCastException, which the catch below handles.
				long tabRelationIndex = (long)Params[2];
				int total_count = (int)Params[3];
				List<long> newTabsList = Params[4] as List<long>;
				Action<List<long>, long> callback = Params[5] as Action<List<long>, long>;

				bool edit_result = false;

				edit_result = BBidKeywordRules.UpdateKeywordsTabs(command, DBKey, keywordIds, tabRelationIndex, total_count);
				BBidKeyword.BindingDataUpdate(DBKey);
				if (edit_result)
				{
					command.Complate(true, null, "执行完毕");
					// After success, each keyword's in-memory grid row takes the new relation
					// index, then the callback receives the new tab list and that index.
					foreach (var keywordId in keywordIds)
					{
						BidKeywordDataGridDicData dicdata = BBidKeyword.BindingDataIndex.GetDicData(keywordId);
						dicdata.TabsIndex = tabRelationIndex;
					}
					callback?.Invoke(newTabsList, tabRelationIndex);
				}
				else
				{
					command.Complate(false, null, "执行错误");
				}
			}
			catch (Exception ex)
			{
				Application.Current.Dispatcher.Invoke(() =>
				{
					MessageDialog.Show("编辑计划失败，操作无效", "提示", MessageBoxButton.OK);
				});
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		/// <summary>
		/// 设置编辑标签
		/// </summary>
		public static bool RunTagEdit(DBKey dbkey, MTagEdit arg)
		{
			try
			{
				TaskCommand task = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "更新计划标签", "", UpdateTabsByRenameAdd_CommandFunEventHandler, true, false);
				if (task != null)
				{
					EditorProgressBar bar = new EditorProgressBar(task);
					task.Excute(dbkey, arg);             //执行命令块
					bar.ShowDialog();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
				return false;
			}
		}
		private static void UpdateTabsByRenameAdd_CommandFunEventHandler(TaskCommand command, params object[] Params)
		{
			try
			{
				if (command.IsCancel)
				{
					command.Complate(null, null, "用户取消");
					return;
				}
				DBKey DBKey = Params[0] as DBKey;
				MTagEdit arg = Params[1] as MTagEdit;

				// The tag service is authorised with the header for this account, whose key is
				// converted to long.
				var tagService = new Jwsem.qh360api.Api.TagService(AppGlobal.GetAuthHeader(MyConvert.ToLong(DBKey.Key)));

				//重命名保存
				if (arg?.WaitUpdate != null && arg.WaitUpdate.Count > 0)
				{
					command.Report(0, arg.WaitUpdate.Count, "重命名更新计划标签", null);
					// Only tabs with a positive TabID are sent for remote rename. The progress
					// count and the local BTabs.Edit use the whole WaitUpdate list.
					var result = tagService.batchupdate(arg.WaitUpdate.FindAll(p => p.TabID > 0).Select(p =>
						new Jwsem.qh360api.Model.MTagInfo.UpdateTagItem()
						{
							id = p.TabID.ToString(),
							title = p.TabName
						}).ToList());
					if (result.status != Jwsem.qh360api.Common.ResultStatus.Success)
					{
						// The failure message shows the first failure's code and description when
						// there are any; otherwise it shows the result code.
						command.Complate(false, null, $"重命名更新计划标签失败{(result.failures != null && result.failures.Count > 0 ? $"[{result.failures[0].code}]{result.failures[0].desc}" : $"[{result.resultCode}]")}");
						return;
					}
					command.Report(arg.WaitUpdate.Count, arg.WaitUpdate.Count, "重命名更新计划标签", null);
					// The local rename runs only after the remote batch succeeded; its return
					// value is not checked.
					BTabs.Edit(command, DBKey, arg.WaitUpdate);
				}

                //添加保存
                if (arg?.WaitAdd != null && arg.WaitAdd.Count > 0)
				{
					command.Report(0, arg.WaitAdd.Count, "添加更新计划标签", null);
					int ii = 0;
					foreach (var v in arg.WaitAdd)
					{
						// A negative TabID marks a tab not yet created remotely. After a
						// successful add, the server id replaces it and the tab is inserted
						// locally. Other tabs are skipped but still advance the progress count.
						if (v.TabID < 0)
						{
							var result = tagService.add(v.TabName);
							if (result.status != Jwsem.qh360api.Common.ResultStatus.Success)
							{
								command.Complate(false, null, $"添加更新计划标签失败{(result.failures != null && result.failures.Count > 0 ? $"[{result.failures[0].code}]{result.failures[0].desc}" : $"[{result.resultCode}]")}");
								return;
							}
							v.TabID = result.body.id;
							BTabsBase.Insert(DBKey, v);
						}
						command.Report(++ii, arg.WaitAdd.Count, "添加更新计划标签", null);
                    }
				}

                //删除保存
                if (arg?.WaitDelete != null && arg.WaitDelete.Count > 0)
				{
					command.Report(0, arg.WaitDelete.Count, "删除计划标签", null);
					// Positive ids are sent as int to the remote batch delete, whose result is not
					// inspected before the local deletes run.
					tagService.batchdelete(arg.WaitDelete.FindAll(p => p.TabID > 0).Select(p => (int)p.TabID).ToList());
					command.Report(arg.WaitDelete.Count, arg.WaitDelete.Count, "删除计划标签", null);

					int ii = 0;
					command.Report(0, arg.WaitDelete.Count, "删除数据库计划标签", null);
					foreach (var v in arg.WaitDelete)
					{
						if (v.TabID > 0)
							BTabs.DelTab(DBKey, v.TabID);           //直接删除，删除之前检查有无绑定关键词
						command.Report(++ii, arg.WaitDelete.Count, "删除数据库计划标签", null);
					}
				}


				//重新设置关键词的计划标签
				if (arg.KeywordIds == null || arg.KeywordIds.Count <= 0)
				{
					//内存中已重新设置选中计划标签，无需再检查关键词关系
					command.Complate(true, null, "执行完毕");
					// With no keywords to rebind, the work ends after the tab changes.
					return;
				}
				// Sorting makes the lookup independent of selection order; selecting tabs 7 then 3
				// looks up [3, 7].
				List<long> tabs_ids = arg.Selected.Select(p => p.TabID)?.ToList();
				if (tabs_ids == null) tabs_ids = new List<long>();
				tabs_ids.Sort();
				// An empty selection is looked up as the single id 0, the relation meaning no tab.
				// The -1 sentinel from GetOrCreateTabRelation aborts the command.
				long TabsIndex = GetOrCreateTabRelation(DBKey, tabs_ids.Count > 0 ? tabs_ids : new List<long>() { 0 });
				if (TabsIndex == -1)
				{
					command.Complate(false, null, "获取计划标签关系失败");
					return;
				}
				// Every keyword in a batch is bound to the same list of tab ids as strings.
				var listSplits = tabs_ids.Select(p => p.ToString()).ToList();
				List<long> kws = new List<long>();
				foreach (long tagKeyWordsId in arg.KeywordIds)
				{
					kws.Add(tagKeyWordsId);
					// Keywords are sent in groups of 5000. With 12000 keywords, two full groups go
					// out inside the loop and the remaining 2000 go out after it.
					if (kws.Count >= 5000)
					{
						var result = tagService.bindtag(new Jwsem.qh360api.Model.MTagInfo.bindTagReq()
						{
							action = Jwsem.qh360api.Model.MTagInfo.bindKeywordAction.ADD,
							pattern = Jwsem.qh360api.Model.MTagInfo.bindKeywordPattern.BATCH,
							kwData = kws.Select(p => new KeyValuePair<string, List<string>>(p.ToString(), listSplits)).ToDictionary(p => p.Key, p => p.Value)
						});
						if (result.status != Jwsem.qh360api.Common.ResultStatus.Success)
						{
							command.Complate(false, null, $"绑定关键词标签失败{(result.failures != null && result.failures.Count > 0 ? $"[{result.failures[0].code}]{result.failures[0].desc}" : $"[{result.resultCode}]")}");
							return;
						}
						// The tab count passed is 0 when the only id is 0, otherwise the number of
						// selected tabs. For [3, 7] it is 2.
						if (!BBidKeywordRules.UpdateKeywordsTabs(command, DBKey, kws, TabsIndex, tabs_ids.Count == 1 && tabs_ids[0] == 0 ? 0 : tabs_ids.Count))
						{
							command.Complate(false, null, "执行错误");
							return;
						}
						kws.Clear();
                    }
                }
				if (kws.Count > 0)
				{
					var result = tagService.bindtag(new Jwsem.qh360api.Model.MTagInfo.bindTagReq()
					{
						action = Jwsem.qh360api.Model.MTagInfo.bindKeywordAction.ADD,
						pattern = Jwsem.qh360api.Model.MTagInfo.bindKeywordPattern.BATCH,
						kwData = kws.Select(p => new KeyValuePair<string, List<string>>(p.ToString(), listSplits)).ToDictionary(p => p.Key, p => p.Value)
					});
					if (result.status != Jwsem.qh360api.Common.ResultStatus.Success)
					{
						command.Complate(false, null, $"绑定关键词标签失败{(result.failures != null && result.failures.Count > 0 ? $"[{result.failures[0].code}]{result.failures[0].desc}" : $"[{result.resultCode}]")}");
						return;
					}
					// The final partial group is written through BBidKeyword.UpdateKeywordsTabs,
					// which takes no command argument.
					if (!BBidKeyword.UpdateKeywordsTabs(DBKey, kws, TabsIndex, tabs_ids.Count == 1 && tabs_ids[0] == 0 ? 0 : tabs_ids.Count))
					{
						command.Complate(false, null, "执行错误");
						return;
					}
				}
				// The cache is refreshed once, after every group has been written.
				BBidKeyword.BindingDataUpdate(DBKey);//更新缓存
				command.Complate(true, null, "执行完毕");
				// The in-memory rows are updated after completion. The main window then receives
				// the keywords' tab lists and the new relation index.
				foreach (var keywordId in arg.KeywordIds)
				{
					BidKeywordDataGridDicData dicdata = BBidKeyword.BindingDataIndex.GetDicData(keywordId);
					dicdata.TabsIndex = TabsIndex;
				}
				SetMainManager.ArrangementRelation(BBidKeyword.GetTabsList(DBKey, arg.KeywordIds), TabsIndex);
			}
			catch (Exception ex)
			{
				Application.Current.Dispatcher.Invoke(() =>
				{
					MessageDialog.Show("编辑计划失败，操作无效", "提示", MessageBoxButton.OK);
				});
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}

		/// <summary>
		/// 获取计划标签关系ID，不存在创建一个
		/// </summary>
		public static long GetOrCreateTabRelation(DBKey dBKey, List<long> tabs_ids)
		{
			// This returns an existing relation unless it is null or carries the -1 id. Otherwise
			// it creates one, and returns -1 if creation fails.
			MTabRelation tabRelation = BTabRelation.GetTabRelationByTabs(dBKey, tabs_ids);
			if (tabRelation != null && tabRelation.TabRelationID != -1)
			{
				return tabRelation.TabRelationID;
			}
			else
			{
				if (BTabRelation.CreateNewTabRelation(dBKey, tabs_ids, out tabRelation))
				{
					return tabRelation.TabRelationID;
				}
				else
				{
					BidQH360ClientLog.Client.Print.Error("拆分获取计划标签关系ID，创建标签关系失败");
					return -1;
				}
			}
		}

		/// <summary>
		/// 设置编辑标签（备份还原使用）
		/// </summary>
		public static bool RunRestoreTabsBackup(DBKey dbkey, TabsBackupItem back)
		{
			try
			{
				TaskCommand task = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "更新计划标签", "", UpdateTabsByEditBackup_CommandFunEventHandler, true, false);
				if (task != null)
				{
					EditorProgressBar bar = new EditorProgressBar(task);
					task.Excute(dbkey, back);             //执行命令块
					bar.ShowDialog();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
				return false;
			}
		}
		private static void UpdateTabsByEditBackup_CommandFunEventHandler(TaskCommand command, params object[] Params)
		{
			try
			{
				if (command.IsCancel)
				{
					command.Complate(null, null, "用户取消");
					return;
				}
                // Params order is DBKey, then the backup item, as passed by RunRestoreTabsBackup.
                DBKey DBKey = Params[0] as DBKey;
				TabsBackupItem back = Params[1] as TabsBackupItem;

				bool edit_result = false;

                //更新设置
                edit_result = BBidKeywordRules.UpdateKeywordsTabs(command, DBKey, back.Tabs, back.TabRelations, back.RulesBackupDetails);             
                // The restore writes tabs, relations and per-keyword details together. The cache
                // is refreshed before the outcome is logged.
                BBidKeyword.BindingDataUpdate(DBKey);//更新缓存
				if (edit_result)
				{
					// The logged count is the number of keyword entries in the backup details, not
					// a count of rows actually changed.
					OperatorLog.SetDisplayLog($"计划标签关系重置完成，共恢复重置{back.RulesBackupDetails.Count}个关键词");//记录日志
					command.Complate(true, null, "执行完毕");
                    return;
                }else
				{
					OperatorLog.SetDisplayLog("计划标签关系重置失败");//记录日志
					command.Complate(false, null, "执行错误");
                    return;
				}

			}
			catch (Exception ex)
			{
				// A failure shows a message on the main form and is logged.
				InvokeHelper.Invoke(SetMainManager.MainForm, () =>
				{
					MessageDialog.Show("还原计划标签失败，操作无效", "提示", MessageBoxButton.OK);
				});
				BidQH360ClientLog.BidKeyword.Print.Error(ex);
			}
		}



    }
}

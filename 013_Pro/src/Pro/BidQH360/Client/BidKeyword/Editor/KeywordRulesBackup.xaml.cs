/*
 * A popup that either creates a keyword-rule snapshot for the selected keywords or renames an
 * existing one. In create mode the constructor gives the shared model a new identifier and
 * timestamps, then queues GenerateFile on the thread pool; it counts rules, registers a file task,
 * generates the file and posts the size, or an error that sets IsDisable, back through the main
 * form. Saving checks the trimmed name (1 to 40 characters) and the permission, then inserts the
 * snapshot details and queues LogReport to upload the data and invoke the list-reload callback. In
 * rename mode the save updates the remote description first and the local record only if that
 * succeeds.
 */
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using Pro.Common.Tools;
using RightChecks;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pro.BidQH360.Client.BidKeyword.Editor;

/// <summary>
/// KeywordRulesBackup.xaml 的交互逻辑
/// </summary>
public partial class KeywordRulesBackup : PopupWindow
{
    /// <summary>
    /// Set only by the rename constructor; it sends the save down the rename branch, which returns
    /// before any create step runs.
    /// </summary>
    bool isUpdate = false;
    /// <summary>
    /// Filled only in rename mode; create mode keys everything on _model.Backupuuid instead.
    /// </summary>
    string BackupUUID = string.Empty;
    List<long> SelArrKeywordIds = new List<long>();
    /// <summary>
    /// Set on the UI thread when background file generation fails; from then on every save click
    /// returns at once.
    /// </summary>
    bool IsDisable = false;
    DBKey _key;
    /// <summary>
    /// Shared by GenerateFile, the save handler and LogReport, so its Backupuuid ties the file
    /// task, the inserted details and the upload together.
    /// </summary>
    MKRulesBackup _model = new MKRulesBackup();

    /// <summary>
    /// 添加规则快照
    /// </summary>
    /// <param name="key"></param>
    /// <param name="selectedKeyords"></param>
    public KeywordRulesBackup(DBKey key, List<long> selectedKeyords)
    {
        InitializeComponent();
        Label_keyword_num.Content = selectedKeyords.Count;
        Button_Save.Click += Button_Save_Click;
        Button_Cancle.Click += Button_Cancle_Click;
        TextBox_BackupName.TextChanged += TextBox_BackupName_TextChanged;
        _key = key;
        SelArrKeywordIds.AddRange(selectedKeyords);
        // Assigned before GenFileReq so the pool thread already sees the identifier it registers
        // the file task under.
        _model.Backupuuid = MyTools.NewGuid();
        _model.CreateTime = _model.UpdateTime = DateTime.Now;
        // Generation starts as soon as the window is built, before any save; its result fills
        // Label_FileSize and may set IsDisable.
        GenFileReq();
    }

    /// <summary>
    /// 修改快照名称
    /// </summary>
    /// <param name="key"></param>
    /// <param name="backupuuid"></param>
    public KeywordRulesBackup(DBKey key, string backupuuid)
    {
        InitializeComponent();
        isUpdate = true;
        this.Title = "修改快照";
        // No file generation is queued in this mode, so IsDisable stays false and the size panels
        // are hidden.
        StackPanel_Display.Visibility = StackPanel_Cal.Visibility = Visibility.Collapsed;
        Button_Save.Click += Button_Save_Click;
        Button_Cancle.Click += Button_Cancle_Click;
        TextBox_BackupName.TextChanged += TextBox_BackupName_TextChanged;
        BackupUUID = backupuuid;
        _key = key;
    }

    /// <summary>
    /// Any edit clears the last validation or failure message.
    /// </summary>
    private void TextBox_BackupName_TextChanged(object sender, TextChangedEventArgs e) => Lable_ErrorTs.Content = string.Empty;

    private void Button_Cancle_Click(object sender, RoutedEventArgs e) => Close();

    private void Button_Save_Click(object sender, RoutedEventArgs e)
    {
        //生成文件失败时禁止保存
        if (IsDisable) return;
        string backupName = TextBox_BackupName.Text.Trim();
        // The length is taken after trimming, so a name of only spaces gives 0 and is rejected
        // like an empty one.
        if (backupName.Length <= 0)
        {
            Lable_ErrorTs.Content = "快照名称由1~40个字符组成，请重新输入！";
            TextBox_BackupName.Focus();
            return;
        }
        if (backupName.Length > 40)
        {
            Lable_ErrorTs.Content = "快照名称由1~" + 40.ToString() + "个字符组成，请重新输入！";
            TextBox_BackupName.Focus();
            return;
        }
        //检验权限
        if (!RightPermissionChecks.HasCbpPermissionSecond(true)) return;

        if (isUpdate)
        {
            //修改快照
            MKRulesBackup model = new MKRulesBackup();
            model.BackupName = backupName;
            model.pinyin = PinYinConverter.GetFirst(backupName);
            model.SetBackupuuid(BackupUUID);
            FileSoftDataDescriptEdit_Req fileSoft = new FileSoftDataDescriptEdit_Req
            {
                fid = BackupUUID,
                dc = backupName
            };
            // The local record is updated only when the remote call reports ok, so a remote
            // failure leaves the local name unchanged; both failure paths show the same message.
            Result APIResult = APIServiceV2.UpdateSoftDataDesc(fileSoft);
            if (APIResult.status == ResutStatus.ok)
            {
                if (BKRulesBackupBase.Update(_key, model))
                {
                    DialogResult = true;
                    return;
                }
                else
                {
                    Lable_ErrorTs.Content = "修改快照失败，接口请求失败！";
                    return;
                }
            }
            else
            {
                Lable_ErrorTs.Content = "修改快照失败，接口请求失败！";
                return;
            }
        }

        // Reached only in create mode.
        TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.KeywordPage, (long)EClickIdV2.KeywordPage_关键词规则快照窗口_保存按钮, "", "");

        _model.BackupName = backupName;
        _model.pinyin = PinYinConverter.GetFirst(backupName);
        _model.Descript = "";
        // The rule count is read again at save time rather than taken from the background count;
        // zero blocks the insert, and the count is quoted in the success log.
        long ruleCount = BBidKeywordRules.HaveRuleCount(_key, SelArrKeywordIds);
        if (ruleCount <= 0)
        {
            Lable_ErrorTs.Content = "所选择关键词都没有任何规则，无法创建备份！";
            Lable_ErrorTs.Visibility = Visibility.Visible;
            return;
        }

        if (BKRulesBackup.InsertRulesBackupDetails(_key, _model, SelArrKeywordIds))
        {
            // The upload is queued before the window closes, so it keeps running with _model after
            // the dialog is gone.
            ThreadPool.QueueUserWorkItem(LogReport);
            OperatorLog.SetDisplayLog("成功创建了" + ruleCount.ToString() + "词规则的快照备份!快照名称为：" + backupName + "。");
            DialogResult = true;
            Close();
        }
        else
        {
            Lable_ErrorTs.Content = "创建快照备份失败！请联系客服协助解决此问题。";
            Lable_ErrorTs.Visibility = Visibility;
        }
    }

    /// <summary>
    /// 生成文件
    /// </summary>
    private void GenFileReq()
    {
        ThreadPool.QueueUserWorkItem(GenerateFile);
    }
    private void SetFileCapacityView(double filesize, double ResCapacity, double SumCapacity)
    {
        // Marshalled to the main form's thread; only filesize is shown, formatted to two decimals,
        // e.g. 1.5 becomes "1.50 MB" and 0.004 becomes "0.00 MB".
        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
        {
            Image_Wait.Visibility = Visibility.Collapsed;
            Label_FileSize.Content = string.Format("{0} MB", filesize.ToString("#0.00"));
        }, string.Empty);
    }
    #region thread
    /// <summary>
    /// Runs on a pool thread, so every control change is posted through InvokeHelper rather than
    /// made directly.
    /// </summary>
    void GenerateFile(object state)
    {
        try
        {
            long ruleCount = BBidKeywordRules.HaveRuleCount(_key, SelArrKeywordIds);
            if (ruleCount <= 0)
            {
                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    Image_Wait.Visibility = Visibility.Collapsed;
                    Label_FileSize.Content = string.Format("{0} MB", 0);
                    Lable_ErrorTs.Content = "所选择关键词都没有任何规则，无法创建备份！";
                    Lable_ErrorTs.Visibility = Visibility.Visible;
                }, string.Empty);
                return;
            }

            // When the task cannot be registered the method returns without touching the UI.
            if (!SetMainManager.AddCreateFileTask(_model.Backupuuid)) return;
            //生成文件
            _model.SelKeywordIds = SelArrKeywordIds;
            var genResult = KeywordRulesBackupHelper.GenAndCheckFile(_key, new List<MKRulesBackup>() { _model });
            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
                if (!genResult.IsSuccess)
                {
                    Image_Wait.Visibility = Visibility.Collapsed;
                    Label_FileSize.Content = string.Format("{0} MB", 0);
                    Lable_ErrorTs.Content = "创建快照生成文件失败，请联系客服协助解决此问题。";
                    Lable_ErrorTs.Visibility = Visibility.Visible;
                    IsDisable = true;
                    return;
                }
                SetFileCapacityView(genResult.FileSize, genResult.ResCapacity, genResult.SumCapacity);
            }, string.Empty);
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.BidKeyword.Print.Error("生成快照文件线程异常", ex);
        }
    }
    void LogReport(object state)
    {
        // If the task cannot be added, nothing is uploaded and the reload callback is not invoked.
        if (!KeywordPriceBackupHelper.AddBackupTask(_model.Backupuuid, EBackupStatus.Create)) return;
        try
        {
            KeywordRulesBackupHelper.PutSoftData(_key, _model);
        }
        catch (Exception ex)
        {
            BidQH360ClientLog.BidKeyword.Print.Error("上传快照文件线程异常", ex);
        }
        finally
        {
            // The task is removed once PutSoftData finishes, whether it returns or throws; an
            // exception is logged and does not escape this pool-thread callback.
            KeywordRulesBackupHelper.RemoveBackupTask(_model.Backupuuid);
        }
        // Invoked after the finally block whether or not the upload succeeded; the
        // null-conditional call skips it when no callback is set.
        InvokeHelper.Invoke(SetMainManager.MainForm, () =>
        {
            KeywordPriceBackupHelper.LoadLeftData?.Invoke(null);
        }, string.Empty);
    }
    #endregion
}

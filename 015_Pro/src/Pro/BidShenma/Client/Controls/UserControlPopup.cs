/*
 * Hosts a validated form inside a Jw popup window and turns its button clicks into validation,
 * handler calls and closing. Before Initialize is called, SetDesc and SetButton store their values
 * in fields. Initialize attaches the popup, wires its buttons and Closing event, then applies
 * those stored values. A submit-type click first runs the subclass's ResultFilter, then the
 * ClickSubmit and ClickSubmitAsyn handlers, showing any failure messages in the popup's error
 * area. While an async submit runs, canClose blocks both the cancel button and window closing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.Client.Common;

namespace Pro.BidShenma.Client.Controls
{
    public abstract class UserControlPopup : UserControl, IUserControlPopup
    {
        /// <summary>
        /// Cleared only while a ClickSubmitAsyn call is pending; WinPopup_Closing and
        /// ButtonCancel_Click both check it.
        /// </summary>
        private bool canClose = true;
        /// <summary>
        /// Button settings requested before a popup exists, replayed in insertion order by
        /// Initialize, so a later entry for the same button overrides an earlier one.
        /// </summary>
        private List<ButtonSetting> listCache = new List<ButtonSetting>();
        private string desc = "";
        /// <summary>
        /// Null until Initialize runs; SetDesc, SetError, SetButton and Close all check for null
        /// before using it.
        /// </summary>
        private Jw.Control.JwWindowPopup winPopup;
        public event ButtonClickEventHandler ClickSubmit;
        public event ButtonClickEventHandler ClickSubmitAsyn;
        public event ButtonClickEventHandler ClickCancel;
        public event CompleteEventHandler CompletedEvent;
        /// <summary>
        /// Called on every closing attempt, including ones that canClose cancels.
        /// </summary>
        public Action CloseCancle;

        /// <summary>
        /// Subclasses validate their content here; a null return or a non-Success State stops the
        /// submit and shows an error instead of calling any handler.
        /// </summary>
        public abstract IResult ResultFilter();

        /// <summary>
        /// Must run before any button click, because ButtonSubmit_Click reads the ButtonType from
        /// the Tag set here. ButtonBar is read only at this point, so later changes do not reach
        /// the popup.
        /// </summary>
        public void Initialize(Jw.Control.JwWindowPopup windowPopup)
        {
            winPopup = windowPopup;
            windowPopup.ButtonSubmit.Tag = UserControlPopup.ButtonType.Submit;
            windowPopup.ButtonExtend1.Tag = UserControlPopup.ButtonType.Extend1;
            windowPopup.ButtonExtend2.Tag = UserControlPopup.ButtonType.Extend2;
            windowPopup.ButtonExtend3.Tag = UserControlPopup.ButtonType.Extend3;
            windowPopup.ButtonSubmit.Click += ButtonSubmit_Click;
            windowPopup.ButtonExtend1.Click += ButtonSubmit_Click;
            windowPopup.ButtonExtend2.Click += ButtonSubmit_Click;
            windowPopup.ButtonExtend3.Click += ButtonSubmit_Click;
            windowPopup.ButtonCancel.Click += ButtonCancel_Click;
            windowPopup.ShowButtonBar = ButtonBar;
            windowPopup.Desc = desc;
            windowPopup.Closing += WinPopup_Closing;
            // Replayed after the wiring above, so cached settings override the popup's own button
            // defaults; the cache is not cleared afterwards.
            foreach (var item in listCache)
            {
                SetButton(item.Type, item.Visibility, item.Text, item.GetStyle(), item.IsEnabled);
            }
        }

        private void WinPopup_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!canClose)
            {
                // Vetoes closing while an async submit is still running, for example when the
                // window's own close control is used.
                e.Cancel = true;
            }
            CloseCancle?.Invoke();
        }

        /// <summary>
        /// Shared by Submit and all three Extend buttons, which differ only by their Tag. Any
        /// exception thrown on this path is logged rather than rethrown.
        /// </summary>
        private void ButtonSubmit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears the previous error first, so stale messages do not stay after a retry.
                SetError("");
                UserControlPopup.ButtonType butType = (UserControlPopup.ButtonType)((Jw.Control.JwButton)sender).Tag;
                IResult result = ResultFilter();
                if (result == null)
                {
                    SetError("IResult未赋值");
                    return;
                }
                else if (result.State != ResultState.Success)
                {
                    SetResultFail(result);
                    return;
                }
                else if (ClickSubmit == null && ClickSubmitAsyn == null)
                {
                    Close(true);
                    CompletedEvent?.Invoke(butType, this);
                }
                else
                {
                    // When both handlers are set, the synchronous one runs first, and a failure
                    // there returns before the async handler starts.
                    if (ClickSubmit != null)
                    {
                        result = ClickSubmit(butType, this);
                        if (result.State != ResultState.Success)
                        {
                            SetResultFail(result);
                            return;
                        }
                        else
                        {
                            Close(true);
                            CompletedEvent?.Invoke(butType, this);
                        }
                    }
                    if (ClickSubmitAsyn != null)
                    {
                        // Shows the submit button as loading and locks cancelling and closing
                        // until the callback below resets them.
                        winPopup.ButtonSubmit.IsLoading = true;
                        winPopup.ButtonCancel.IsEnabled = false;
                        canClose = false;
                        ThreadPoolHelper.Work(() =>
                        {
                            try
                            {
                                // An exception here is logged, and result keeps the value it had
                                // before this call.
                                result = ClickSubmitAsyn(butType, this);
                            }
                            catch (Exception ex)
                            {
                                Common.BidShenmaClientLog.Controls.Print.Error("弹窗内容点击确定按钮", ex);
                            }
                            // The state reset and the failure display run in the callback passed
                            // to InvokeHelper.Invoke with MainForm. On success this path neither
                            // closes the popup nor raises CompletedEvent.
                            Pro.BidShenma.Client.Common.InvokeHelper.Invoke(Pro.BidShenma.Client.BidKeyword.SetMainManager.MainForm, () =>
                            {
                                winPopup.ButtonSubmit.IsLoading = false;
                                winPopup.ButtonCancel.IsEnabled = true;
                                canClose = true;
                                if (result.State != ResultState.Success)
                                {
                                    SetResultFail(result);
                                    return;
                                }
                            }, "", 0);
                        }, "");
                    }
                }
            }
            catch (Exception ex)
            {
                Common.BidShenmaClientLog.Controls.Print.Error("弹窗内容点击确定按钮", ex);
            }
        }
        /// <summary>
        /// Ignored while an async submit is pending. Unlike submit, CompletedEvent is raised before
        /// Close here.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!canClose) return;
                if (ClickCancel == null)
                {
                    CompletedEvent?.Invoke(UserControlPopup.ButtonType.Cancel, this);
                    Close(false);
                }
                else
                {
                    // Only a non-null result whose State is Cancel lets the popup close; null or
                    // any other state keeps it open.
                    IResult result = ClickCancel(ButtonType.Cancel, this);
                    if (result != null && result.State == ResultState.Cancel)
                    {
                        CompletedEvent?.Invoke(UserControlPopup.ButtonType.Cancel, this);
                        Close(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.BidShenmaClientLog.Controls.Print.Error("弹窗内容点击取消按钮", ex);
            }
        }
        /// <summary>
        /// Joins each failure message with a newline, e.g. messages "A" and "B" give "A\nB". An
        /// empty Fails list yields an empty string, which clears the error.
        /// </summary>
        private void SetResultFail(IResult result)
        {
            string error = string.Empty;
            foreach (ResultFail item in result.Fails)
            {
                error += (string.IsNullOrEmpty(error) ? "" : "\n") + item.Message;
            }
            SetError(error);
        }
        /// <summary>
        /// 是否显示按钮栏
        /// </summary>
        public bool ButtonBar { get; set; } = true;

        /// <summary>
        /// Before Initialize, the text is kept in desc and handed to the popup there; afterwards it
        /// goes straight to the popup.
        /// </summary>
        public void SetDesc(string text)
        {
            if (winPopup == null)
                desc = text;
            else if (winPopup != null) winPopup.Desc = text;
        }
        /// <summary>
        /// 设置错误信息
        /// </summary>
        /// <param name="mess"></param>
        public void SetError(string mess)
        {
            // Before Initialize there is no popup, and the message is dropped, not cached.
            if (winPopup != null) winPopup.Error = mess;
        }
        /// <summary>
        /// 设置按钮文本
        /// <param name="button">按钮</param>
        /// <param name="text">文本内容</param>
        /// </summary>
        public void SetButton(ButtonType button, string text)
        {
            // Makes the button visible and keeps its current style and enabled state.
            SetButton(button, Visibility.Visible, text, null);
        }
        /// <summary>
        /// 设置按钮文本、是否显示和样式
        /// </summary>
        /// <param name="button">设置哪个按钮</param>
        /// <param name="visibility">是否显示</param>
        /// <param name="text">可为null或""，表示不改动</param>
        /// <param name="style">可为Null，表示不改动</param>
        /// <param name="IsEnabled">是否有效</param>
        public void SetButton(ButtonType button, Visibility visibility, string text = "", Jw.Control.JwButtonStyleTag? style = null, bool? IsEnabled = null)
        {
            try
            {
                // Without a popup, the request is queued in listCache, and the text, style and
                // enabled flag keep their "no change" meaning until Initialize replays them.
                if (winPopup == null)
                {
                    ButtonSetting setting = new ButtonSetting() { Type = button, Visibility = visibility, Text = text, IsEnabled = IsEnabled };
                    setting.SetStyle(style);
                    listCache.Add(setting);
                    return;
                }
                // Each case applies the same rules: empty text and null style or IsEnabled leave
                // that property as it is, while visibility is always set.
                switch (button)
                {
                    case UserControlPopup.ButtonType.Submit:
                        if (!string.IsNullOrEmpty(text))
                            winPopup.ButtonSubmit.Content = text;
                        winPopup.ButtonSubmit.Visibility = visibility;
                        if (style != null)
                            winPopup.ButtonSubmit.SetStyle = style.Value;
                        if (IsEnabled != null)
                            winPopup.ButtonSubmit.IsEnabled = IsEnabled.Value;
                        break;
                    case UserControlPopup.ButtonType.Cancel:
                        if (!string.IsNullOrEmpty(text))
                            winPopup.ButtonCancel.Content = text;
                        winPopup.ButtonCancel.Visibility = visibility;
                        if (style != null)
                            winPopup.ButtonCancel.SetStyle = style.Value;
                        if (IsEnabled != null)
                            winPopup.ButtonCancel.IsEnabled = IsEnabled.Value;
                        break;
                    case UserControlPopup.ButtonType.Extend1:
                        if (!string.IsNullOrEmpty(text))
                            winPopup.ButtonExtend1.Content = text;
                        winPopup.ButtonExtend1.Visibility = visibility;
                        if (style != null)
                            winPopup.ButtonExtend1.SetStyle = style.Value;
                        if (IsEnabled != null)
                            winPopup.ButtonExtend1.IsEnabled = IsEnabled.Value;
                        break;
                    case UserControlPopup.ButtonType.Extend2:
                        if (!string.IsNullOrEmpty(text))
                            winPopup.ButtonExtend2.Content = text;
                        winPopup.ButtonExtend2.Visibility = visibility;
                        if (style != null)
                            winPopup.ButtonExtend2.SetStyle = style.Value;
                        if (IsEnabled != null)
                            winPopup.ButtonExtend2.IsEnabled = IsEnabled.Value;
                        break;
                    case UserControlPopup.ButtonType.Extend3:
                        if (!string.IsNullOrEmpty(text))
                            winPopup.ButtonExtend3.Content = text;
                        winPopup.ButtonExtend3.Visibility = visibility;
                        if (style != null)
                            winPopup.ButtonExtend3.SetStyle = style.Value;
                        if (IsEnabled != null)
                            winPopup.ButtonExtend3.IsEnabled = IsEnabled.Value;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.BidShenmaClientLog.Controls.Print.Error("设置按钮文本", ex);
            }
        }
        /// <summary>
        /// DialogResult is assigned only while this control is visible, and Close on the popup runs
        /// either way. Before Initialize this does nothing.
        /// </summary>
        public void Close(bool result)
        {
            if (winPopup != null)
            {
                if (IsVisible)
                    winPopup.DialogResult = result;
                winPopup.Close();
            }
        }
        /// <summary>
        /// Initialize stores Submit and the three Extend values in button Tags; Cancel is passed
        /// only by the cancel path and is never read from a Tag.
        /// </summary>
        public enum ButtonType
        {
            Submit = 0,
            Cancel = 1,
            Extend1 = 2,
            Extend2 = 3,
            Extend3 = 4
        }
        /// <summary>
        /// Handlers return an IResult whose State decides whether the popup closes or shows the
        /// failure messages.
        /// </summary>
        public delegate IResult ButtonClickEventHandler(ButtonType button, UserControlPopup sender);
        public delegate void CompleteEventHandler(ButtonType button, UserControlPopup data);
        public delegate IResult ResultDataFilterEventHandler(ButtonType button, UserControlPopup sender);
        /// <summary>
        /// Entry in listCache holding one deferred SetButton call, with null fields meaning "leave
        /// unchanged".
        /// </summary>
        private class ButtonSetting
        {
            private Jw.Control.JwButtonStyleTag? style;

            public ButtonType Type { get; set; }
            public Visibility Visibility { get; set; }
            public string Text { get; set; }
            public bool? IsEnabled { get; set; }

            public Jw.Control.JwButtonStyleTag? GetStyle()
            {
                return style;
            }

            public void SetStyle(Jw.Control.JwButtonStyleTag? value)
            {
                style = value;
            }
        }
    }

    /// <summary>
    /// One failure entry in an IResult's Fails list; SetResultFail reads only its Message.
    /// </summary>
    public class ResultFail
    {
        /// <summary>错误码</summary>
        public int Code { get; set; } = 0;

        /// <summary>错误描述</summary>
        public string Message { get; set; }

        /// <summary>发生错误的位置</summary>
        public int Index { get; set; }

        /// <summary>
        /// Leaves Code at 0 and Message null; a null Message joins into the error text as an empty
        /// string.
        /// </summary>
        public ResultFail()
        {
        }

        public ResultFail(string message)
        {
            Message = message;
        }

        /// <summary>
        /// Index is never set by these constructors and stays 0 unless assigned afterwards.
        /// </summary>
        public ResultFail(int code, string message)
        {
            Code = code;
            Message = message;
        }
    }
}

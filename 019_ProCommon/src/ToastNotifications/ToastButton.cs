/*
 * Pairs button content text with a callback Action as a record.
 */
using System;

namespace Pro.Common.ToastNotifications;

public record ToastButton(string Content, Action Callback);

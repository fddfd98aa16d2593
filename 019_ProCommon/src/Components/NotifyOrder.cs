/*
 * Chooses whether actions or property change notices are raised first.
 */
namespace Pro.Common.Components;

public enum NotifyOrder { ActionsFirst, PropertyChangesFirst }

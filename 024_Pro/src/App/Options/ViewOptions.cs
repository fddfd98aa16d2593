/*
 * Holds a view's enabled and visible switches, title and label behind plain pass-through
 * properties, plus two public status flags; a new instance starts all flags false and both strings
 * empty.
 */
namespace App.Options;

internal class ViewOptions
{
    /// <summary>
    /// No property setter here touches these flags, so callers must set IsDirty and IsLoaded
    /// themselves.
    /// </summary>
    public bool IsDirty;
    public bool IsLoaded;
    private bool enabled;
    private bool visible;
    private string title;
    private string label;

      public bool Enabled
      {
        get => this.enabled;
        set => this.enabled = value;
      }

      public bool Visible
      {
        get => this.visible;
        set => this.visible = value;
      }

      public string Title
      {
        get => this.title;
        set => this.title = value;
      }

      public string Label
      {
        get => this.label;
        set => this.label = value;
      }

      /// <summary>
      /// Title and Label start as empty strings, not null, until assigned.
      /// </summary>
      public ViewOptions()
      {
        this.IsDirty = false;
        this.IsLoaded = false;
        this.enabled = false;
        this.visible = false;
        this.title = string.Empty;
        this.label = string.Empty;
      }
}

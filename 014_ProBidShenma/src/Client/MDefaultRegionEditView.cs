using Pro.BidShenma.Model.BidData;
using System.ComponentModel;

#nullable disable
namespace Pro.BidShenma.Client
{
  /// <summary>
  /// Equality and hashing go by PlanId's string form, so two views of the same plan count as equal
  /// in hash-based collections.
  /// </summary>
  public class MDefaultRegionEditView : MPlan, INotifyPropertyChanged
  {
    private bool? _IsCheck;

    public bool? IsCheck
    {
      get => this._IsCheck;
      set
      {
        this._IsCheck = value;
        this.NotifyPropertyChanged(nameof (IsCheck));
      }
    }

    /// <summary>
    /// Starts unchecked (false) rather than null, so a bound three-state checkbox begins cleared.
    /// </summary>
    public MDefaultRegionEditView() => this._IsCheck = new bool?(false);

    public override string ToString() => this.PlanId.ToString();

    public override int GetHashCode() => this.ToString().GetHashCode();

    public override bool Equals(object obj)
    {
      return obj != null && typeof (MDefaultRegionEditView) == obj.GetType() && this.GetHashCode() == obj.GetHashCode();
    }
  }
}

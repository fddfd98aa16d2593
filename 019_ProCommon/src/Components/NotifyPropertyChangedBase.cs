using System.ComponentModel;
using Pro.Common.Collections;
using Pro.Common.Operations;

namespace Pro.Common.Components
{
  /// <summary>
  /// An abstract implementor of <see cref="INotifyPropertyChanged"/>.
  /// </summary>
  public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
  {
    /// <summary>
    /// Raised when this class has changed properties.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Notifies bound objects that this class has had property changes.
    /// </summary>
    /// <param name="propertyName">The name of the property that changed.</param>
    protected void OnPropertyChanged(string propertyName)
    {
      // The event is read once through ?., so the subscriber list cannot go null between the check
      // and the call.
      PropertyChanged?.Invoke(this, new(propertyName));
    }

    /// <summary>
    /// Notifies bound objects that this class has had property changes.
    /// </summary>
    /// <param name="args">The arguments for the property change.</param>
    protected void OnPropertyChanged(PropertyChangedEventArgs args)
    {
      PropertyChanged?.Invoke(this, args);
    }

    /// <summary>
    /// Sets a backing variable if the supplied new value is different (by reference, unless override) and if a supplied validation callback passes or returns true. If the new value passes validation,
    /// <para />this method will call property changed for the <paramref name="propertyName"/>, and then it will
    /// <para />call <paramref name="changedCallback"/>.
    /// </summary>
    /// <typeparam name="T">The type of the property and supplied values.</typeparam>
    /// <param name="propertyName">The name of the property that will have its value changed.</param>
    /// <param name="storageVariable">The variable to write to if reference equality or allowed changed passes.</param>
    /// <param name="value">The value to write to the <paramref name="storageVariable"/>.</param>
    /// <param name="changedCallback">The callback to invoke when the <paramref name="value"/> has been changed in the <paramref name="storageVariable"/> and change notification has already been sent.</param>
    /// <param name="validationCallback">
    /// The callback to validate whether or not the new value is acceptable.
    /// If this value is null or returns <see langword="true"/>, this method will attempt to validate.
    /// </param>
    /// <param name="referenceComparison">If true, does <see cref="object.ReferenceEquals(object, object)"/> to check if the value has changed. Otherwise does <see cref="object.Equals(object)"/>. Defaults to false.</param>
    protected void SetValue<T>(string propertyName, ref T storageVariable, T value, Action changedCallback, Predicate<T> validationCallback = null, bool referenceComparison = false)
    {
      // Adapts a parameterless callback to the (old, new) form; a null callback is skipped.
      SetValue(propertyName, ref storageVariable, value, (_, _) => changedCallback?.Invoke(), validationCallback, referenceComparison);
    }

    /// <summary>
    /// Sets a backing variable if the supplied new value is different (by reference, unless override) and if a supplied validation callback passes or returns true. If the new value passes validation,
    /// <para />this method will call property changed for the <paramref name="propertyName"/>, all of the properties in <paramref name="otherProperties"/>, and then it will
    /// <para />call each callback in order.
    /// </summary>
    /// <typeparam name="T">The type of the property and supplied values.</typeparam>
    /// <param name="propertyName">The name of the property that will have its value changed.</param>
    /// <param name="storageVariable">The variable to write to if reference equality or allowed changed passes.</param>
    /// <param name="value">The value to write to the <paramref name="storageVariable"/>.</param>
    /// <param name="validationCallback">
    /// The callback to validate whether or not the new value is acceptable.
    /// If this value is null or returns <see langword="true"/>, this method will attempt to validate.
    /// </param>
    /// <param name="referenceComparison">If true, does <see cref="object.ReferenceEquals(object, object)"/> to check if the value has changed. Otherwise does <see cref="object.Equals(object)"/>. Defaults to false.</param>
    /// <param name="otherProperties">The other properties names.</param>
    protected void SetValue<T>(string propertyName, ref T storageVariable, T value, Predicate<T> validationCallback = null, bool referenceComparison = false, params string[] otherProperties)
    {
      // The other names are raised only after the main property, and only when the value actually
      // changed. A null params array is tolerated.
      SetValue(
        propertyName,
        ref storageVariable,
        value,
        () => otherProperties?.ForEach(OnPropertyChanged),
        validationCallback, referenceComparison);
    }

    /// <summary>
    /// Sets a backing variable if the supplied new value is different (by reference, unless override) and if a supplied validation callback passes or returns true. If the new value passes validation,
    /// <para /> <paramref name="propertyName"/> has changed notification sent, then <paramref name="changedCallback"/> is finally called.
    /// </summary>
    /// <typeparam name="T">The type of the property and supplied values.</typeparam>
    /// <param name="propertyName">The name of the property that will have its value changed.</param>
    /// <param name="storageVariable">The variable to write to if reference equality or allowed changed passes.</param>
    /// <param name="value">The value to write to the <paramref name="storageVariable"/>.</param>
    /// <param name="changedCallback">The callback to invoke when the <paramref name="value"/> has been changed in the <paramref name="storageVariable"/> and change notification has already been sent.</param>
    /// <param name="validationCallback">
    /// The callback to validate whether or not the new value is acceptable.
    /// If this value is null or returns <see langword="true"/>, this method will attempt to validate.
    /// </param>
    /// <param name="referenceComparison">If true, does <see cref="object.ReferenceEquals(object, object)"/> to check if the value has changed. Otherwise does <see cref="object.Equals(object)"/>. Defaults to false.</param>
    protected void SetValue<T>(string propertyName, ref T storageVariable, T value, Action<T, T> changedCallback = null, Predicate<T> validationCallback = null, bool referenceComparison = false)
    {
      // Equal values, or a validator returning false, leave storage unchanged and raise nothing. A
      // null validator counts as passing because only an explicit false rejects.
      if ((referenceComparison ? ReferenceEquals(storageVariable, value) : storageVariable.Equal(value)) || validationCallback?.Invoke(value) == false)
      {
        return;
      }

      // The old value is captured before the overwrite so the callback can receive both values.
      T originalValue = storageVariable;

      storageVariable = value;

      // Storage is written before the notice so handlers reading the property see the new value;
      // the callback runs last.
      OnPropertyChanged(propertyName);
      changedCallback?.Invoke(originalValue, value);
    }

    /// <summary>
    /// Test the <paramref name="currentValue"/> and <paramref name="newValue"/> using <paramref name="referenceComparison"/> then call <paramref name="changedCallback"/> if it test passes.
    /// </summary>
    /// <typeparam name="T">The type of the property and supplied values.</typeparam>
    /// <param name="currentValue">The current value to test against.</param>
    /// <param name="newValue">The new value to test against <paramref name="currentValue"/>.</param>
    /// <param name="changedCallback">The callback to invoke when the <paramref name="newValue"/> is different from <paramref name="currentValue"/>.</param>
    /// <param name="validationCallback">
    /// The callback to validate whether or not the new value is acceptable.
    /// If this value is null or returns <see langword="true"/>, this method will attempt to validate.
    /// </param>
    /// <param name="referenceComparison">If true, does <see cref="object.ReferenceEquals(object, object)"/> to check if the value has changed. Otherwise does <see cref="object.Equals(object)"/>. Defaults to false.</param>
    protected void SetValue<T>(T currentValue, T newValue, Action changedCallback, Predicate<T> validationCallback = null, bool referenceComparison = false)
    {
      SetValue(
        currentValue,
        newValue,
        (_, _) =>
        {
          // changedCallback is invoked without a null check, so passing null here throws once the
          // values differ.
          changedCallback();
        },
        validationCallback, referenceComparison
      );
    }

    /// <summary>
    /// Test the <paramref name="currentValue"/> and <paramref name="newValue"/> using <paramref name="referenceComparison"/> then call <paramref name="changedCallback"/> if it test passes.
    /// </summary>
    /// <typeparam name="T">The type of the property and supplied values.</typeparam>
    /// <param name="currentValue">The current value to test against.</param>
    /// <param name="newValue">The new value to test against <paramref name="currentValue"/>.</param>
    /// <param name="changedCallback">The callback to invoke when the <paramref name="newValue"/> is different from <paramref name="currentValue"/>.</param>
    /// <param name="validationCallback">
    /// The callback to validate whether or not the new value is acceptable.
    /// If this value is null or returns <see langword="true"/>, this method will attempt to validate.
    /// </param>
    /// <param name="referenceComparison">If true, does <see cref="object.ReferenceEquals(object, object)"/> to check if the value has changed. Otherwise does <see cref="object.Equals(object)"/>. Defaults to false.</param>
    protected void SetValue<T>(T currentValue, T newValue, Action<T, T> changedCallback, Predicate<T> validationCallback = null, bool referenceComparison = false)
    {
      // Same equality and validation rules as the storing overload, but nothing is written or
      // raised; only the callback runs.
      if ((referenceComparison ? ReferenceEquals(currentValue, newValue) : currentValue.Equal(newValue)) || validationCallback?.Invoke(newValue) == false)
      {
        return;
      }

      changedCallback?.Invoke(currentValue, newValue);
    }
  }
}

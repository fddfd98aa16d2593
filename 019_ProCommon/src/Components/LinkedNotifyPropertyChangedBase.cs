using System.Collections.Generic;
using System.ComponentModel;
using Pro.Common.Collections;
using Pro.Common.Utility;

namespace Pro.Common.Components
{
  ///<summary>
  /// An abstract base that implements <see cref="INotifyPropertyChanged"/>
  /// and supports declarative cascade-notification.  Implementors
  /// declare things like:
  /// LinkProperties("Final", "Scaled");
  /// and this base class will raise property changed
  /// notifications accordingly.  This is useful for
  /// display-oriented classes, and helps to not require
  /// the implementor to know details about the classes
  /// that use theirs.
  ///</summary>
  public class LinkedNotifyPropertyChangedBase : NotifyPropertyChangedBase
  {
    /// <summary>
    /// Gets or sets the raise order to use when both of <see cref="PropertyChanged"/> events and action callbacks
    /// are triggered by a property change.
    /// <para />
    /// Changing this after objects are linked has no impact on how those objects are linked thereafter.
    /// </summary>
    protected NotifyOrder NotifyOrder { get; set; } = NotifyOrder.PropertyChangesFirst;

    /// <summary>
    /// Keyed by property name plus an optional source type; a key with a null type acts as the
    /// fallback for any sender type. Created lazily, so it stays null until the first link.
    /// </summary>
    private Dictionary<SourceProperty, List<string>> _linkedPropertiesMap;
    /// <summary>
    /// One action per key: linking the same name and tag again replaces the earlier action rather
    /// than adding to it.
    /// </summary>
    private Dictionary<SourceProperty, Action> _linkedActionMap;

    /// <summary>
    /// Links two properties specified by name (<see cref="PropertyChangedEventArgs.PropertyName"/>) so that they share
    /// notification behavior. <paramref name="sourceProperty"/> is the name of the property that will
    /// be watched; if and when the value in that property changes,
    /// a notification will be raised stating that the value in <paramref name="targetProperty"/> has also changed.
    /// <para />
    /// This method is the same as calling <see cref="LinkProperties(System.Collections.Generic.IEnumerable{string},System.Collections.Generic.IEnumerable{string},System.Type)"/>
    /// with exactly one source property and one target property.
    /// </summary>
    protected void LinkProperties(
      string sourceProperty, string targetProperty,
      Type tag = null)
    {
      // Link the source property to the target property
      LinkProperties([sourceProperty], [targetProperty], tag);
    }

    /// <summary>
    /// Links a property specified by name (<see cref="PropertyChangedEventArgs.PropertyName"/>) so that it shares
    /// notification behavior with a number of others. <paramref name="sourceProperty"/> is the name of the property that will
    /// be watched; if and when the value in that property changes,
    /// a notification will be raised stating that each of the values in <paramref name="targetProperties"/> have also have their values changed.
    /// <para />
    /// This method is the same as calling <see cref="LinkProperties(System.Collections.Generic.IEnumerable{string},System.Collections.Generic.IEnumerable{string},System.Type)"/>
    /// with exactly one source property.
    /// </summary>
    protected void LinkProperties(
      string sourceProperty, IEnumerable<string> targetProperties,
      Type tag = null)
    {
      // Link the source property to the target properties
      LinkProperties([sourceProperty], targetProperties, tag);
    }

    /// <summary>
    /// Links a number of properties specified by name (<see cref="PropertyChangedEventArgs.PropertyName"/>) so that
    /// they share notification behavior with a particular other.
    /// <paramref name="sourceProperties"/> is the collection of names of properties that will
    /// be watched; if and when the value in those properties change
    /// (or explicitly reraised via <see cref="RaiseLinkedValues(object, PropertyChangedEventArgs)"/>),
    /// a notification will be raised stating that the value in <paramref name="targetProperty"/> has also changed.
    /// <para />
    /// This method is the same as calling <see cref="LinkProperties(System.Collections.Generic.IEnumerable{string},System.Collections.Generic.IEnumerable{string},System.Type)"/>
    /// with exactly one target property.
    /// </summary>
    protected void LinkProperties(
      IEnumerable<string> sourceProperties, string targetProperty,
      Type tag = null)
    {
      // Link the source properties to the target property
      LinkProperties(sourceProperties, [targetProperty], tag);
    }

    /// <summary>
    /// Links a number of properties specified by name (<see cref="PropertyChangedEventArgs.PropertyName"/>) so that
    /// they share notification behavior with a number of others.
    /// <paramref name="sourceProperties"/> is the collection of names of properties that will
    /// be watched; if and when the value in those properties change
    /// (or explicitly reraised via <see cref="RaiseLinkedValues(object, PropertyChangedEventArgs)"/>),
    /// a notification will be raised stating that each of the values in <paramref name="targetProperties"/> have also changed.
    /// </summary>
    protected void LinkProperties(
      IEnumerable<string> sourceProperties, IEnumerable<string> targetProperties,
      Type tag = null)
    {
      // Created on first use, so objects that never link properties carry no dictionary.
      if (_linkedPropertiesMap == null)
      {
        _linkedPropertiesMap = [];
      }

      foreach (var sourceProperty in sourceProperties)
      {
        // The tag becomes part of the key, so "Name" linked with a tag and "Name" linked without
        // one are separate entries.
        SourceProperty compoundKey = new(sourceProperty, tag);

        // Repeated calls for the same source reuse its list, so targets accumulate across calls.
        if (!_linkedPropertiesMap.TryGetValue(compoundKey, out var list))
        {
          list = [];
          _linkedPropertiesMap.Add(compoundKey, list);
        }

        // The true argument is passed so the list's add rules apply; the order in which targets
        // are added is the order they are raised.
        Pro.Common.Collections.CollectionExtensions.AddRange(list, targetProperties, true);
      }
    }

    /// <summary>
    /// Raises the <see cref="INotifyPropertyChanged.PropertyChanged"/> notification mechanism
    /// for <paramref name="e"/> as well as every property that has been passed to <see cref="LinkProperties(string,string,Type)"/>
    /// as the source and notifies the counterpart property of the current change.
    /// </summary>
    protected void RaiseLinkedValues(object sender, PropertyChangedEventArgs e)
    {
      // The sender's runtime type is the tag, so links made with a type only fire for events from
      // objects of exactly that type. A null sender gives a null tag and only matches untagged
      // links.
      RaiseLinkedValues(e, sender?.GetType());
    }

    /// <summary>
    /// Follows a <paramref name="next"/> object for property changes and
    /// raises the link between these property changes and this class' reflection
    /// of those changes when they take place.
    /// </summary>
    protected void Follow<T>(ref T followed, T next)
      where T : class, INotifyPropertyChanged
    {
      // Re-following the same object returns early, which keeps the handler from being attached
      // twice and raising duplicate notices.
      if (ReferenceEquals(followed, next))
      {
        return;
      }

      if (followed != null)
      {
        // Detach from the old object before replacing the reference, or it would keep raising
        // notices into this object after it is no longer followed.
        followed.PropertyChanged -= RaiseLinkedValues;
      }

      // Assigning through the ref updates the caller's field, so the caller's field is always the
      // object the handler is attached to.
      followed = next;

      if (followed != null)
      {
        followed.PropertyChanged += RaiseLinkedValues;
      }
    }

    /// <summary>
    /// Sends notification of a property change to source properties linked to
    /// the target <paramref name="e"/>. For example, if a property
    /// called "Final" is linked to "Checksum", then
    /// calling RaiseLinkedValues(new PropertyChangedEventArgs("Final"))
    /// will send notification for the property named "Checksum".
    /// </summary>
    protected void RaiseLinkedValues(PropertyChangedEventArgs e, Type tag = null)
    {
      // Any NotifyOrder value other than these two raises nothing.
      switch (NotifyOrder)
      {
        case NotifyOrder.ActionsFirst:
          RaiseActions(e, tag);
          RaisePropertyChanges(e, tag);
          break;

        case NotifyOrder.PropertyChangesFirst:
          RaisePropertyChanges(e, tag);
          RaiseActions(e, tag);
          break;
      }
    }

    private void RaisePropertyChanges(PropertyChangedEventArgs e, Type tag)
    {
      if (_linkedPropertiesMap != null && e.PropertyName is not null)
      {
        // An exact name-and-type match wins; only if none exists is the untagged entry used. The
        // two are never both raised for one event.
        if
        (
            _linkedPropertiesMap.TryGetValue(new SourceProperty(e.PropertyName, tag), out var list) ||
            _linkedPropertiesMap.TryGetValue(new SourceProperty(e.PropertyName, null), out list)
        )
        {
          // Each target is raised from this object, not the original sender. A target that is
          // itself a linked source is not cascaded further here.
          list.ForEach(OnPropertyChanged);
        }
      }
    }

    /// <summary>
    /// Uses the same lookup rule as RaisePropertyChanges: a tagged match first, then the untagged
    /// fallback.
    /// </summary>
    private void RaiseActions(PropertyChangedEventArgs e, Type tag)
    {
      if (_linkedActionMap != null && e.PropertyName is not null)
      {
        if
        (
            _linkedActionMap.TryGetValue(new SourceProperty(e.PropertyName, tag), out var action) ||
            _linkedActionMap.TryGetValue(new SourceProperty(e.PropertyName, null), out action)
        )
        {
          // A null action may be stored by LinkAction, so it is invoked conditionally.
          action?.Invoke();
        }
      }
    }

    /// <summary>
    /// Registers <paramref name="targetAction"/> to be invoked when <paramref name="sourceProperty"/> changes.
    /// </summary>
    /// <param name="sourceProperty">The property monitored for linkage properties.</param>
    /// <param name="targetAction">The action to invoke on property change.</param>
    /// <param name="tag">An optional tag to differentiate property scope. For example, a property called "MyProperty" on two different objects was used so both use "MyProperty" as the property name, if we linked both of them then MyProperty on object A would also invoke the linked action for object b.
    /// <para/>
    /// In this scenario, we need a way to identify object A is on B so we can differentiate them despite them having the same property name, hence why tag exists.
    /// </param>
    protected void LinkAction(string sourceProperty, Action targetAction, Type tag = null)
    {
      LinkAction([sourceProperty], targetAction, tag);
    }

    /// <summary>
    /// Registers <paramref name="targetAction"/> to be invoked when any of <paramref name="sourceProperties"/> change.
    /// </summary>
    /// <param name="sourceProperties">The properties monitored for linkage properties.</param>
    /// <param name="targetAction">The action to invoke on property change.</param>
    /// <param name="tag">An optional tag to differentiate property scope. For example, a property called "MyProperty" on two different objects was used so both use "MyProperty" as the property name, if we linked both of them then MyProperty on object A would also invoke the linked action for object b.
    /// <para/>
    /// In this scenario, we need a way to identify object A is on B so we can differentiate them despite them having the same property name, hence why tag exists.
    /// </param>
    protected void LinkAction(IEnumerable<string> sourceProperties, Action targetAction, Type tag = null)
    {
      _linkedActionMap ??= [];
      sourceProperties.ForEach(s =>
      {
        // The indexer overwrites, so the last action linked for a name and tag is the only one
        // kept.
        _linkedActionMap[new SourceProperty(s, tag)] = targetAction;
      });
    }

    /// <summary>
    /// Represents a property from a particular source object type.
    /// </summary>
    private sealed class SourceProperty : IEquatable<SourceProperty>
    {
      public string Name { get; }
      public Type Type { get; }
      private readonly int _hashCode;

      public SourceProperty(string name, Type type)
      {
        Name = name;
        Type = type;
        _hashCode = HashCodeHelper.GenerateHashCode(Name, Type);
      }

      public override int GetHashCode()
      {
        return _hashCode;
      }

      public override bool Equals(object obj)
      {
        return obj is SourceProperty other && Equals(other);
      }

      public bool Equals(SourceProperty other)
      {
        // A null other gives false unless Name is also null; other.Type is then not reached
        // because the && short-circuits.
        return Name == other?.Name && Type == other.Type;
      }

      public static bool operator ==(SourceProperty lhs, SourceProperty rhs)
      {
        return IEquatableExtensions.NullableEquals(lhs, rhs);
      }

      public static bool operator !=(SourceProperty lhs, SourceProperty rhs)
      {
        return !(lhs == rhs);
      }
    }
  }
}

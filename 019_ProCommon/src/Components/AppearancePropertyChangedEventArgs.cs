/*
 * A distinct PropertyChangedEventArgs subtype, so handlers can tell these notifications apart by
 * their type.
 */
using System.ComponentModel;

namespace Pro.Common.Components;

public class AppearancePropertyChangedEventArgs : PropertyChangedEventArgs
{
    public AppearancePropertyChangedEventArgs(string propertyName)
        : base(propertyName)
    {
    }
}

using System;

namespace Pro.Common.Components;

public interface IIdentifiable
{
    /// <summary>
    /// Unique identifier. Recommended you generate this
    /// in the constructor of the implementing class.
    /// </summary>
    Guid ID { get; }

    /// <summary>
    /// A name which may or may-not be unique.
    /// </summary>
    string Name { get; }
}

using System;

/// <summary>
/// Marks a list or array field whose items the inspector must not reorder; no runtime behaviour.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class NotReorderableAttribute : Attribute
{
}

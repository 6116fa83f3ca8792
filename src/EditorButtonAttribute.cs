using System;

/// <summary>
/// Marks a method of a MonoBehaviour to show as a button in the inspector; no runtime behaviour.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class EditorButtonAttribute : Attribute
{
}

using System;

/// <summary>
/// Marks a method of a ScriptableObject to show as a button in the inspector; no runtime behaviour.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class EditorButtonAttributeScriptableObject : Attribute
{
}

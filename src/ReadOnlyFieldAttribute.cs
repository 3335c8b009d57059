/*
 * Empty marker attribute placed on serialized fields, as in SeparatedTrigger.
 */
using UnityEngine;

public class ReadOnlyFieldAttribute : PropertyAttribute
{
}

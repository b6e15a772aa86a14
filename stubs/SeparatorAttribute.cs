// Stand-in for the inspector decoration package's Separator attribute: a titled line between
// fields in the inspector, nothing at run time.
using System;

[AttributeUsage (AttributeTargets.Field)]
public class SeparatorAttribute : Attribute {
	public SeparatorAttribute (string title) { }
}

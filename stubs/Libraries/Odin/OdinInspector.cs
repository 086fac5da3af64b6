// Stands in for Sirenix Odin Inspector's attributes (Sirenix.OdinInspector): editor-only marks, nothing at run time.
using System;

namespace Sirenix.OdinInspector
{
	/// <summary>
	/// The inspector flags the field while it is empty.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class RequiredAttribute : Attribute
	{
	}

	/// <summary>
	/// A heading the inspector shows above the field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class TitleAttribute : Attribute
	{
		public TitleAttribute(string title)
		{
			Title = title;
		}

		public string Title { get; private set; }
	}
}

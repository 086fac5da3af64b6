/// <summary>
/// A localized label that takes its key's text only while its condition holds; otherwise it
/// keeps the text it has.
/// </summary>
public abstract class ConditionalLocalizationForUGUI : LocalizationForUGUI
{
	protected abstract bool CheckCondition();

	protected override void Apply()
	{
		if (CheckCondition())
		{
			base.Apply();
		}
	}
}

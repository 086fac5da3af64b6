/// <summary>
/// Where InputBroker reads the buttons and axes from; DoUpdate runs once a frame before the reads.
/// </summary>
public interface IInputSource
{
	void DoUpdate();

	bool GetButton(BCode buttonCode);

	bool GetButtonDown(BCode buttonCode);

	bool GetButtonUp(BCode buttonCode);

	float GetAxis(ACode axisCode);
}

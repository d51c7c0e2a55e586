/// <summary>
/// Base class for game states driven by GameStateManager. The enter and exit hooks do nothing by
/// default, and Tick is called each frame while the state is current.
/// </summary>
public abstract class State
{
	public virtual void OnStateEnter()
	{
	}

	public virtual void OnStateExit()
	{
	}

	public abstract void Tick();
}

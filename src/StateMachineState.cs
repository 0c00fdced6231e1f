/// <summary>
/// Base of the player states. TState names the state (stateName), TOwner is the class whose state
/// machine runs it. Invoke runs when the state is entered, Reset when it is entered again while
/// current, Run once per frame while current, and Stop when it is left.
/// </summary>
public abstract class StateMachineState<TState, TOwner>
{
    protected TState stateName;

    public abstract void Reset();

    public abstract void Invoke();

    public abstract void Run();

    public abstract void Stop();
}

/// <summary>
/// State contract for role states, with Enter, Execute and Exit hooks.
/// </summary>
public interface IFSM
{
    void Enter();
    void Execute();
    void Exit();
}

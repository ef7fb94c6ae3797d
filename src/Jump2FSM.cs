/// <summary>
/// Second jump state that reuses Jump1FSM's Jump animation and fall check.
/// </summary>
public class Jump2FSM : Jump1FSM
{
}

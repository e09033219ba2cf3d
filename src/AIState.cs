/// <summary>
/// Four AI states, valued zero to three in declaration order.
/// </summary>
public enum AIState
{
    Idle,
    Chase,
    Behit,
    Dead
}

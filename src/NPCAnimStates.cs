/// <summary>
/// Four idle facings, then four walks in the same facing order, so each walk value equals its idle
/// value plus four.
/// </summary>
public enum NPCAnimStates
{
    IdleRight,
    IdleLeft,
    IdleFront,
    IdleBack,
    WalkRight,
    WalkLeft,
    WalkFront,
    WalkBack
}

using System;
using UnityEngine.Events;

/// <summary>
/// Clock event: the new value of the unit and how many units were carried into it.
/// </summary>
[Serializable]
public class TickEvent : UnityEvent<int, int>
{
}

/*
 * A callback type with no parameters and no return value, for timers to invoke.
 */
using UnityEngine;

public delegate void TimerCallback();

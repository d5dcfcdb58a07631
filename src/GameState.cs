/*
 * Phases a round can be in, held as plain enum values.
 */
using UnityEngine;

 public enum GameState
{
    Play, // 0
    Pause, // 1
    End //2
}

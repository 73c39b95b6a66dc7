/*
 * Integer result codes that mission checks return to their caller.
 */
using UnityEngine;

public class MissionResponse
{
    public static int OK = 0;
    public static int FAILED = 1;
    public static int GAMEOVER = 2;
}

using UnityEngine;
using UnityEngine.UI;
using static Layout;

public static partial class Scenes
{
    static void Instruction() { }
    static void Race(string scene) { }
    static void RaceOver() { }
}

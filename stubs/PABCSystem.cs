// Stand-in for the PABCSystem unit: the set and random-number routines that the program calls.
using System.Collections.Generic;

namespace PABCSystem {

public class PABCSystem
{
    public static bool IsConsoleApplication;
    internal static System.Random generator;

    public static HashSet<object> CreateSet(object[] items) { return new HashSet<object>(items); }
    public static bool InSet(object x, HashSet<object> set) { return set.Contains(x); }

    /// <summary>
    /// A whole number from a to b, both ends included.
    /// </summary>
    public static int Random(int a, int b) { return generator.Next(a, b + 1); }
}
}
namespace ab {

public class ax
{
    public static void ei() {
        PABCSystem.PABCSystem.generator = new System.Random();
    }
}
}

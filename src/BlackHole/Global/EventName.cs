/*
 * Holds event-name strings as static fields, each value equal to its field name.
 */
using UnityEngine;

namespace BlackHole.Global
{
    public class EventName
    {
        public static string Test_Msg = "Test_Msg";
    }
}

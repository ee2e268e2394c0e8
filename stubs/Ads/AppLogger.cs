// Analytics stand-ins (plain, not rebuilt): Tianti.AppLogger and Obberel.AppLogger write one Debug.Log line a call.
using UnityEngine;

namespace Tianti
{
    public static class AppLogger
    {
        public static void init(string appKey, string channel) => Debug.Log("[Tianti] init " + channel);
        public static void onEvent(string name, string value) => Debug.Log("[Tianti] onEvent " + name + " " + value);
        public static void onLevelUp(string type, string from, string to, string value) => Debug.Log("[Tianti] onLevelUp " + type + " " + from + " " + to);
    }
}

namespace Obberel
{
    public static class AppLogger
    {
        public static void onSubStart(string level) => Debug.Log("[Obberel] onSubStart " + level);
        public static void onSubEnd(string level) => Debug.Log("[Obberel] onSubEnd " + level);
        public static void onPassFail(bool pass) => Debug.Log("[Obberel] onPassFail " + pass);
    }
}

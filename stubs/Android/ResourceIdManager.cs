// Stand-in for the Android runtime (Mono.Android), which can't be had here: only the member that
// the generated Resource designer calls. On a phone it fixes up the resource ids; with no Android
// resources here there are none to fix up.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

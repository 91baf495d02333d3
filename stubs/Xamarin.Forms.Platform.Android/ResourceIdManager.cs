// Stand-in for Android's runtime: Resource.Designer.cs calls this; there are no Android resource
// ids to update here.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

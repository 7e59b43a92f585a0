// Stand-in for Unity Ads. Nothing of it is used; this empty type exists only so that
// `using UnityEngine.Advertisements;` compiles.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}

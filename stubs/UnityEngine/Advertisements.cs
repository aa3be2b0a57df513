// Stand-in for the Unity Ads service: reaches no network and shows nothing; it only counts what it was asked to show.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int shown;

        public static void Show(string placementId) => shown++;

        public static class Banner
        {
            public static int shown;

            public static void Show(string placementId) => shown++;
        }
    }
}

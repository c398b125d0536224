// Stand-in for Unity Ads (UnityEngine.Advertisements and UnityEngine.Monetization); there is no ad
// network here. A placement is ready once initialised, and showing it prints which one was shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static string gameId { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
        }
    }
}

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        public static string gameId { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Monetization.gameId = gameId;
        }

        public static bool IsReady(string placementId)
        {
            return gameId != null;
        }

        public static ShowAdPlacementContent GetPlacementContent(string placementId)
        {
            return new ShowAdPlacementContent(placementId);
        }
    }

    public class ShowAdPlacementContent
    {
        private readonly string placementId;

        public ShowAdPlacementContent(string placementId)
        {
            this.placementId = placementId;
        }

        public void Show()
        {
            Console.WriteLine("ad shown: " + placementId);
        }
    }
}

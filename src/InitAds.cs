/*
 * Initializes the Monetization and Advertisement services on start; ShowAd runs a coroutine that
 * checks every 0.25 seconds until the video placement is ready, then shows its content if it is a
 * ShowAdPlacementContent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Monetization;
using UnityEngine.Advertisements;

public class InitAds : MonoBehaviour
{
    string gameId = "YOUR_UNITY_GAME_ID";
    bool testMode = false;
    string placementId = "video";

    void Start()
    {
        Monetization.Initialize(gameId, testMode);
        Advertisement.Initialize(gameId, testMode);
    }

    public void ShowAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady()
    {
        while (!Monetization.IsReady(placementId))
        {
            yield return new WaitForSeconds(0.25f);
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show();
        }
    }
}

// Stands in for the ad service that InGameGUI reaches through the object tagged "ads_obj". Ads are not rebuilt:
// it logs what would be shown, and the remove-ads purchase answers unpaid.
using UnityEngine;

public class ad_service : MonoBehaviour
{
    public void start_ad()
    {
        Debug.Log("ads: an interstitial ad would show here");
    }

    public void show_fb_custom_banner()
    {
        Debug.Log("ads: the banner would show here");
    }

    public void dispose_custom_banner()
    {
        Debug.Log("ads: the banner would close here");
    }

    public void buy_remove_ads()
    {
        Debug.Log("ads: remove ads was not purchased; ads stay on");
    }
}

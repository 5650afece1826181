/*
 * Component that exposes a public ShowBanner method for other code to call.
 */
using UnityEngine;

public class AdMob_Interstitial : MonoBehaviour
{
    private void Awake() {
    }

    private void Start() {
    }

    public void ShowBanner()
    {
    }
}

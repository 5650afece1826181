/*
 * Component whose Start calls ShowBanner; HideBanner is public so other code can call it.
 */
using UnityEngine;

public class AdMob_Banner : MonoBehaviour {
    private void Awake() {
    }

    private void Start() {
        ShowBanner();
    }

    private void OnDestroy()
    {
    }

    public void ShowBanner()
    {
    }

    public void HideBanner()
    {
    }
}

/*
 * Forwards full-screen ad and banner show or hide requests to the ManagerAds instance in Ins,
 * silently doing nothing whenever Ins is null.
 */
using UnityEngine;

public class DemoQc : MonoBehaviour
{
    public void ShowFull()
    {
        if (ManagerAds.Ins != null)
        {
            ManagerAds.Ins.ShowFull();
        }
            
    }

    public void HideBanner()
    {
        if(ManagerAds.Ins != null)
        {
            ManagerAds.Ins.bannerView.Hide();
        }
    }

    public void ShowBanner()
    {
        if (ManagerAds.Ins != null)
        {
            ManagerAds.Ins.bannerView.Show();
        }
    }
}

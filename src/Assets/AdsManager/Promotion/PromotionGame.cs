using UnityEngine;

namespace Assets.AdsManager.Promotion
{
    public class PromotionGame : MonoBehaviour
    {
        public void OpenGameDetails(bool useAppOpen = false)
        {
            if (useAppOpen)
                Application.OpenURL(string.Format("market://details?id={0}", AllAdsId.DetailsId));
            else
                Application.OpenURL(string.Format("https://play.google.com/store/apps/details?id={0}",AllAdsId.DetailsId));
        }

        public void OpenGameDev(bool useAppOpen = false)
        {
            if (useAppOpen)
                Application.OpenURL(string.Format("market://dev?id={0}", AllAdsId.DevId));
            else
                Application.OpenURL(string.Format("https://play.google.com/store/apps/dev?id={0}", AllAdsId.DevId));
        }

        /// <summary>
        /// With no arguments, index defaults to 1, so the page opened is Details1Id rather than
        /// DetailsId.
        /// </summary>
        public void OpenOtherGameDetails(bool useAppOpen = false, int index = 1)
        {
            string otherId = string.Empty;

            switch (index)
            {
                case 1: otherId = AllAdsId.Details1Id; break;
                case 2: otherId = AllAdsId.Details2Id; break;
                // Any index other than 1 or 2 (for example 0 or 3) falls back to DetailsId, which
                // is the same page OpenGameDetails opens.
                default: otherId = AllAdsId.DetailsId; break;
            }

            if (useAppOpen)
                Application.OpenURL(string.Format("market://details?id={0}", otherId));
            else
                Application.OpenURL(string.Format("https://play.google.com/store/apps/details?id={0}", otherId));
        }

        public void OpenPrivacyPolicy()
        {
            Application.OpenURL(AllAdsId.PrivacyPolicyUrl);
        }
    }
}

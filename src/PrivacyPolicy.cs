using UnityEngine;

/// <summary>
/// Opens the privacy policy and the user agreement pages in the browser.
/// </summary>
public static class PrivacyPolicy
{
    // Page addresses; the defaults point at this machine (a setting, as for the game's other servers).
    public static string PrivacyPolicyUrl = "http://localhost/privacy-policy";
    public static string UserAgreementUrl = "http://localhost/user-agreement";

    public static void OpenPrivacyPolicy()
    {
        Application.OpenURL(PrivacyPolicyUrl);
    }

    public static void OpenUserAgreement()
    {
        Application.OpenURL(UserAgreementUrl);
    }
}

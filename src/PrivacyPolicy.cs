/*
 * Button handler that opens the privacy policy URL read from settings.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour
{
    public void PolicyButton()
    {
        Application.OpenURL(Singleton.Setting("PrivacyPolicyURL"));
    }
}

using UnityEngine;

public class PrivacyPolicy : MonoBehaviour
{
    public void PolicyButton()
    { }
}

/*
 * Keeps one persistent music holder across scene loads: it attaches itself to the main camera when
 * unparented, and any later duplicate destroys itself.
 */
using UnityEngine;

public class MusicBase : MonoBehaviour
{
    public static MusicBase Instance;
    public AudioClip[] music;

    void Awake()
    {
        if (transform.parent == null)
        {
            transform.parent = Camera.main.transform;
            transform.localPosition = Vector3.zero;
        }

        DontDestroyOnLoad(gameObject);

        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
}

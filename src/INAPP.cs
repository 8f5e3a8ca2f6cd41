/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public class INAPP : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}

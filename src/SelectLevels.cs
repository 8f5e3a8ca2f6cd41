using UnityEngine;

/// <summary>
/// Holds no fields, and both of its Unity callbacks leave it idle.
/// </summary>
public class SelectLevels : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

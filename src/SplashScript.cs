using UnityEngine;
public class SplashScript : MonoBehaviour
{
    private float SplshTm;
    // Use this for initialization
    void Start()
    {
        SplshTm = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        // Real time ignores timeScale, so the three-second wait holds even when paused.
        if ((Time.realtimeSinceStartup) - SplshTm > 3)
        {
            Application.LoadLevel(1);
        }
    }
}

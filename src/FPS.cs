/*
 * Shows the measured frame rate in a UI Text. Each Update counts a frame, and once more than
 * updateInterval seconds of real time have passed, it divides the count by the elapsed time and
 * starts counting again. Awake keeps the first instance as Instance and caps the target rate at
 * 30.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fps : MonoBehaviour
{ 
    public Text text;

    public float updateInterval = 0.5F;

    private double lastInterval;

    private int frames = 0;

    private float fps;

    private static Fps mfps;

    public static Fps Instance
    {
        get { return mfps; }
    }

    public void Awake()
    {
        if (mfps == null)
        {
            mfps = this;
        }
        Application.targetFrameRate = 30;
    }
    // Use this for initialization
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ++frames;

        float timeNow = Time.realtimeSinceStartup;

        if (timeNow > lastInterval + updateInterval)
        {
            // The rate is frames over real elapsed seconds. For example, 16 frames over 0.53 s
            // gives about 30.19, which is shown as "30.19".
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }

        text.text = fps.ToString("f2");
    }
}

/*
 * Keeps a static instance reachable through GetInst, plus colors and star sprites set in the
 * inspector. Awake appends the five color fields to colors.
 */
using System.Collections.Generic;
using UnityEngine;

public class Upgrade : MonoBehaviour
{
    public Color color1 = Color.gray;
    public Color color2 = Color.green;
    public Color color3 = Color.yellow;
    public Color color4 = Color.black;
    public Color color5 = Color.cyan;

    public List<Color> colors = new List<Color>();

    public Sprite activeStar;
    public Sprite unActiveStar;

    static Upgrade inst;
    public static Upgrade GetInst()
    {
        return inst;
    }
    // Use this for initialization
    void Awake()
    {
        inst = this;

        // The colors are appended, not assigned, so they sit at indexes 0 to 4 only when the
        // serialized list starts empty.
        colors.Add(color1);
        colors.Add(color2);
        colors.Add(color3);
        colors.Add(color4);
        colors.Add(color5);
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

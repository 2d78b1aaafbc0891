/*
 * Scrolls the material texture sideways. The offset is pos times elapsed time, and pos rises 0.01
 * each frame, wrapping at 1.
 */
using UnityEngine;

public class la_puta_madre : MonoBehaviour {

    float pos;

    void Start()
    {
	
	}

    void Update()
    {
        pos = pos + .01f;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(pos * Time.time, 0);
        if (pos >= 1)
        {
            pos = 0;
        }
	}

	
}

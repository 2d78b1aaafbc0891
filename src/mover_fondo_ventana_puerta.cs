/*
 * Moves a background window or door left at 3 units per second, frame-rate independent. It is
 * destroyed past x = -15, about 9.3 s after spawning at x = 13.
 */
using UnityEngine;


public class mover_fondo_ventana_puerta : MonoBehaviour {

    float direccion = -1;
    
    bool mover_obstaculo_while = true;
    float velocidad_x = 3;
    void Start()
    {
    }

    void Update()
    {
        if (mover_obstaculo_while)
        {
            transform.Translate(direccion * (velocidad_x) * Time.deltaTime, 0f, 0f);
            if (transform.position.x <= -15)
            {
                Destroy(gameObject);
            }
        }
    }
}

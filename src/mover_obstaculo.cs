/*
 * Moves an obstacle left at 4 units per second and destroys it past x = -15. It stops and plays
 * its sound when a collision calls parar.
 */
using UnityEngine;

public class mover_obstaculo : MonoBehaviour {

    float direccion = -1;
    float velocidad_nivel = 1;
    bool mover_obstaculo_while = true;
     float velocidad_x = 3;
    void Start()
    {
        InvokeRepeating("incrementar_velocidad", 0f, .1f);
    }

    void Update()
    {
        if (mover_obstaculo_while)
        {
            // At 1 + 3 units per second, the 28 units from x = 13 to -15 take 7 s.
            transform.Translate(direccion * (velocidad_nivel + velocidad_x) * Time.deltaTime, 0f, 0f);
            if (transform.position.x <= -15)
            {
                Destroy(gameObject);
            }
        }
    }
    public void incrementar_velocidad()
    {
        velocidad_nivel = velocidad_nivel ;
    }

    /// <summary>
    /// Needs an AudioSource on the same object. It is called by detectar_choque on contact.
    /// </summary>
    public void parar()
    {
        mover_obstaculo_while = false;
        GetComponent<AudioSource>().Play();
    }


}

/*
 * Moves player one up and down between centro - top and centro + top, telling its child
 * cambiar_angulo at each turn. Vertical speed is a base plus a level that climbs over time.
 * "acelerar" boosts the base while held. "centrar" narrows the bounce around the current height
 * for 3 s, then restores it and starts a 5 s cooldown. parar freezes play and returns to "inicio"
 * after 3 s.
 */
using UnityEngine;

public class oscilacion_onda : MonoBehaviour
{

    /// <summary>
    /// Prefab created at Start only when two-player mode was chosen in the menu.
    /// </summary>
    public GameObject cube2;

    public float velocidad_y = 2;
    public float velocidad_y_max_max = 5;
    float direccion = 1;
    /// <summary>
    /// Grows 0.04 every 0.1 s while at most 6, so it stops just above 6 after about 15 s.
    /// </summary>
    float velocidad_nivel;
    internal float centro;
    const float top_max = 4;
    internal float top = top_max;
    bool onda_corta_habilitado = true;
    bool while_juego = true;
    void Start()
    {
        InvokeRepeating("incrementar_velocidad", 0f, .1f);
        if (oscilacion_onda2.habilitar_jugador_2)
        {
            GameObject.Instantiate(cube2);
        }
    }

    void Update()
    {
        if (while_juego)
        {
            transform.Translate(0f, direccion * (velocidad_nivel + velocidad_y) * Time.deltaTime, 0f);
            if (direccion >= 1)
            {
                if (transform.position.y >= centro + top)
                {
                    direccion = -1;

                    // Requires a cambiar_angulo in the children, or this call throws.
                    cambiar_angulo dir = GetComponentInChildren<cambiar_angulo>();

                    dir.cambiar_direccion(direccion);
                }
            }

            if (direccion <= -1)
            {
                if (transform.position.y <= centro - top)
                {
                    direccion = 1;
                    cambiar_angulo dir = GetComponentInChildren<cambiar_angulo>();

                    dir.cambiar_direccion(direccion);
                }
            }
            if (Input.GetButtonDown("acelerar"))
            {
                // Speed is taken at the moment of pressing. Pressing at level 6 gives a base of
                // 11, so the total is 17 until release.
                velocidad_y = velocidad_y_max_max + velocidad_nivel;
            }
            if (Input.GetButtonUp("acelerar"))
            {
                velocidad_y = 2;
            }
            // The cooldown lasts 8 s from the press: 3 s narrowed, then 5 s more before it can be
            // used again.
            if(Input.GetButtonDown("centrar") && onda_corta_habilitado)
            {
                centro = transform.position.y;
                cambiar_angulo mod = GetComponentInChildren<cambiar_angulo>();
                // An amplitude of 1 makes the bounce run from y - 1 to y + 1 around the height at
                // which the key was pressed.
                top = 1f;
                mod.cambiar_centro(centro, top);
                Invoke("volver_al_centro", 3f);
                onda_corta_habilitado = false;
            }   
        }
    }
    public  void volver_al_centro()
    {
        centro = 0f;
        cambiar_angulo mod = GetComponentInChildren<cambiar_angulo>();
        // The amplitude must be restored together with the center and passed to the child, so the
        // angle math keeps matching.
        top = top_max;
        mod.cambiar_centro(centro,top);
        Invoke("habilitar_onda_corta", 5f);
    }

    public void habilitar_onda_corta()
    {
        onda_corta_habilitado = true;
    }

    /// <summary>
    /// Stops movement and input, then changes scene after 3 s.
    /// </summary>
    public void parar()
    {
        while_juego = false;
        Invoke("cambiar_a_perder", 3f);
    }

    public void cambiar_a_perder()
    {
        Application.LoadLevel("inicio");
    }

    public void incrementar_velocidad()
    {
        
        if (velocidad_nivel <= 6)
        {
            velocidad_nivel = velocidad_nivel + .04f;
        }
        
    }
}

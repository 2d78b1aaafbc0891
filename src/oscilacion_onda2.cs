/*
 * Player two's copy of the oscillating movement, driven by "acelerar2" and "centrar2" instead of
 * player one's buttons. It also holds the static two-player flag that the menu sets and player one
 * reads. The bounce limits, speed ramp, narrowed-bounce cooldown and stop-then-return-to-"inicio"
 * steps follow the same timings as player one.
 */
using UnityEngine;

public class oscilacion_onda2 : MonoBehaviour
{

    public float velocidad_y = 2;
    public float velocidad_y_max_max = 5;
    float direccion = 1;
    float velocidad_nivel;
    internal float centro;
    const float top_max = 4;
    internal float top = top_max;
    bool onda_corta_habilitado = true;
    bool while_juego = true;
    /// <summary>
    /// Static, so it survives scene loads. boton_iniciar sets it, and oscilacion_onda.Start reads
    /// it to decide whether to create player two.
    /// </summary>
    public static bool habilitar_jugador_2;
    void Start()
    {
        // Raises the level every 0.1 s until it passes 6.
        InvokeRepeating("incrementar_velocidad", 0f, .1f);
    }

    void Update()
    {
        if (while_juego)
        {
            // Moves only on y, at level plus base speed scaled by frame time.
            transform.Translate(0f, direccion * (velocidad_nivel + velocidad_y) * Time.deltaTime, 0f);
            if (direccion >= 1)
            {
                // Turns down at the upper limit and tells the child sprite, which needs a
                // cambiar_angulo component.
                if (transform.position.y >= centro + top)
                {
                    direccion = -1;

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
            if (Input.GetButtonDown("acelerar2"))
            {
                // At level 3 the boost sets the base to 8, so the total is 11.
                velocidad_y = velocidad_y_max_max + velocidad_nivel;
            }
            if (Input.GetButtonUp("acelerar2"))
            {
                velocidad_y = 2;
            }
            if (Input.GetButtonDown("centrar2") && onda_corta_habilitado)
            {
                // Centers a bounce of amplitude 1 on the current height for 3 s.
                centro = transform.position.y;
                cambiar_angulo mod = GetComponentInChildren<cambiar_angulo>();
                top = 1f;
                mod.cambiar_centro(centro, top);
                Invoke("volver_al_centro", 3f);
                onda_corta_habilitado = false;
            }
        }
    }
    public void volver_al_centro()
    {
        centro = 0f;
        cambiar_angulo mod = GetComponentInChildren<cambiar_angulo>();
        top = top_max;
        mod.cambiar_centro(centro, top);
        // The 5 s cooldown starts only after the bounce is restored.
        Invoke("habilitar_onda_corta", 5f);
    }

    public void habilitar_onda_corta()
    {
        onda_corta_habilitado = true;
    }

    /// <summary>
    /// Triggered by the player's collision child through "parar".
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

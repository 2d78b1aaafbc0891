/*
 * Turns a child sprite to follow the slope of its parent's vertical oscillation. The parent
 * (oscilacion_onda or oscilacion_onda2) pushes the direction through cambiar_direccion at each
 * turn and pushes the center and amplitude through cambiar_centro. Update then maps the current
 * height to an angle with an arcsine.
 */
using UnityEngine;

public class cambiar_angulo : MonoBehaviour {

    public double aux_angulo;
    public double aux_1;
    public double angulo;
    public float direccion = 1;
    internal float centro;
    internal float top = 4;
    public bool habilitar_oscilacion;
    void Start()
    {
        habilitar_oscilacion = false;
    }
    void Update()
    {
        if (habilitar_oscilacion)
        {
            aux_1 = transform.position.y;
            aux_angulo = 0;

            // Descending halves add 180 degrees so the sprite points downward; in the halves where
            // aux_1 is mirrored about centro, the arcsine is too.
            if (transform.position.y > centro && direccion == -1)
            {
                aux_angulo = 180;
            }
            if (transform.position.y < centro && direccion == -1)
            {
                aux_1 = 2 * centro - aux_1;
                aux_angulo = 180;
            }
            if (transform.position.y < centro && direccion == 1)
            {

            }
            if (transform.position.y > centro && direccion == 1)
            {
                aux_1 = 2 * centro - aux_1;
            }


            // Arcsine in degrees, shifted by 90. Example: centro 0, top 4, rising at y = 4, the
            // position is mirrored to -4, so asin(-1) gives -90 and the angle is 0. At y = centro
            // nothing is mirrored, asin(0) gives 0 and the angle is 90.
            angulo = System.Math.Asin((aux_1 - centro) / top) * 180 / 3.1415 + 90;
            angulo = aux_angulo + angulo;
            transform.rotation = Quaternion.AngleAxis((float)angulo, Vector3.forward);
        }
        
        else {
            // With oscillation off, the sprite stays at a fixed 90 degrees.
            angulo = 90;
            
            transform.rotation = Quaternion.AngleAxis((float)angulo, Vector3.forward);
        }
    }

    public void cambiar_direccion(float dir)
    {
        direccion = dir;
    }

    /// <summary>
    /// Must match the parent's center and amplitude, or the mirror point and the arcsine scale
    /// drift from the real bounce limits.
    /// </summary>
    public void cambiar_centro(float cent,float topp)
    {
        centro = cent;
        top = topp;
    }

}

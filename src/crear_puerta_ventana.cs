/*
 * Spawns a background window or door at x = 13 every respawn seconds. Each spawned object scrolls
 * left by itself.
 */
using UnityEngine;

public class crear_puerta_ventana : MonoBehaviour {

    public GameObject ventana, piso, puerta;

    public float respawn = 4f;
    int aux_rnd;
    
    void Start()
    {
        
        // respawn is read once here, so changing it later does not change the repeat period.
        InvokeRepeating("crear_fondo", 0f, respawn);
    }
    
    void Update()
    {
        
    }

    public  void crear_fondo()
    {

        aux_rnd = UnityEngine.Random.Range(0, 4);
        // Range(0, 4) on ints returns 0 to 3, so a window appears 3 times in 4 and a door 1 time
        // in 4.
        if (aux_rnd < 3)
        {
            
            Vector3 spawn_v = new Vector3(13, 1.5f, 0.01f);
            Instantiate(ventana, spawn_v, Quaternion.identity);
            
        }
        else
        {
            
            Vector3 spawn_v = new Vector3(13, -1, 0.01f);
            Instantiate(puerta, spawn_v, Quaternion.identity);
            
        }
        
    }
}

/*
 * Spawns obstacles at x = 13 through a self-rescheduling Invoke chain. The delay between spawns
 * shrinks each time down to a floor. Every respawn_doble_max-th call spawns a paired ceiling and
 * floor obstacle, and a second pair follows half a second later. Clearing habilitar_while through
 * parar ends the chain after the current call.
 */
using UnityEngine;

public class instanciar_obstaculos : MonoBehaviour {

    public GameObject obstaculo_techo_1,obstaculo_techo_2,obstaculo_piso_1,obstaculo_piso_2,obstaculo_piso_3;

    public float respawn = 4;
    public float respawn_minimo = .4f;
    /// <summary>
    /// Counts calls since the last double spawn. With a max of 10, every tenth call is a double.
    /// </summary>
    public float respawn_doble;
    public float respawn_doble_max = 10;
    public bool habilitar_while = true;
    int aux_random;
    float aux_random_2;
    void Start()
    {
        Invoke("crear_obstaculo", respawn);
    }
	
    void Update()
    {
	
	}

    /// <summary>
    /// Private, but Unity messages such as SendMessage can still reach it by name.
    /// </summary>
    private void parar()
    {
        habilitar_while=false;
    }

    public void crear_obstaculo()
    {
        if (habilitar_while)
        {
            respawn_doble++;
            // Double spawn: the counter resets, then two obstacles appear at once and
            // doble_obstaculo adds two more 0.5 s later.
            if (respawn_doble >= respawn_doble_max)
            {
                respawn_doble = 0;
                Vector3 spawn_v = new Vector3(13, 4, 0f);
                Instantiate(obstaculo_techo_1, spawn_v, Quaternion.identity);
                Vector3 spawn_v2 = new Vector3(13, -4, 0f);
                Instantiate(obstaculo_piso_3, spawn_v2, Quaternion.identity);
                Invoke("doble_obstaculo", .5f);
                
            }
            else
            {
                aux_random = UnityEngine.Random.Range(-3, 3);
                // The float Range includes both ends. The bands below split 0 to 5 into 26%
                // techo_1, 10% techo_2, 24% piso_1, 20% piso_2 and 20% piso_3. The last band uses
                // <= so that exactly 5 still spawns an obstacle.
                aux_random_2 = UnityEngine.Random.Range(0f, 5f);
                if (aux_random_2 >= 0 && aux_random_2 < 1.3)
                {

                    Vector3 spawn_v = new Vector3(13, 4.2f, 0f);
                    Instantiate(obstaculo_techo_1, spawn_v, Quaternion.identity);
                }
                if (aux_random_2 >= 1.3 && aux_random_2 < 1.8)
                {

                    Vector3 spawn_v = new Vector3(13, 4.5f, 0f);
                    Instantiate(obstaculo_techo_2, spawn_v, Quaternion.identity);
                }
                if (aux_random_2 >= 1.8 && aux_random_2 < 3)
                {


                    Vector3 spawn_v = new Vector3(13, -4, 0f);
                    Instantiate(obstaculo_piso_1, spawn_v, Quaternion.identity);

                }
                if (aux_random_2 >= 3 && aux_random_2 < 4)
                {


                    Vector3 spawn_v = new Vector3(13, -3.5f, 0f);
                    Instantiate(obstaculo_piso_2, spawn_v, Quaternion.identity);
                }

                if (aux_random_2 >= 4 && aux_random_2 <= 5)
                {
                    Vector3 spawn_v = new Vector3(13, -4, 0f);
                    Instantiate(obstaculo_piso_3, spawn_v, Quaternion.identity);
                }
            }
            // Each spawn takes 0.4 s off the delay: 4, 3.6, 3.2 and so on. The second check clamps
            // any float undershoot back to respawn_minimo.
            if (respawn > respawn_minimo)
            {
                respawn -= .4f;
            }
            if (respawn < respawn_minimo)
            {
                respawn = respawn_minimo;
            }
            // A chained Invoke lets each delay differ, which a fixed InvokeRepeating period could
            // not do.
            Invoke("crear_obstaculo", respawn);
        }
    }
    /// <summary>
    /// The second pair of a double spawn uses the other ceiling and floor prefabs at slightly
    /// different heights.
    /// </summary>
    public void doble_obstaculo()
    {
        Vector3 spawn_v = new Vector3(13, -3.5f, 0f);
        Instantiate(obstaculo_piso_2, spawn_v, Quaternion.identity);
        Vector3 spawn_v2 = new Vector3(13, 4.5f, 0f);
        Instantiate(obstaculo_techo_2, spawn_v2, Quaternion.identity);
    }
}

/*
 * When an obstacle enters the trigger, stops the parent player through "parar" and stops the
 * obstacle itself.
 */
using UnityEngine;

public class detectar_choque : MonoBehaviour {

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    public void OnTriggerEnter(Collider objeto_chocado)
    {
        SendMessageUpwards("parar");
        // Throws if the collider has no mover_obstaculo component.
        objeto_chocado.gameObject.GetComponent<mover_obstaculo>().parar();
    }
}

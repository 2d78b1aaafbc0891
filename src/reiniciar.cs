/*
 * Reloads the "wi fi 1" scene five seconds after this object starts.
 */
using UnityEngine;

public class reiniciar : MonoBehaviour {

    void Start()
    {
       Invoke("reiniciar_todo", 5f);
    }
    void Update()
    {
	
	}

    public void reiniciar_todo()
    {
        Application.LoadLevel("wi fi 1");
    }
}

/*
 * Menu button handlers that load the "wi fi 1" scene in one- or two-player mode, or quit the
 * application.
 */
using UnityEngine;

public class boton_iniciar : MonoBehaviour {

    public void iniciar()
    {
        
        Application.LoadLevel("wi fi 1");
        // The static flag is read by oscilacion_onda.Start in the loaded scene, so it must be
        // false here for a one-player game.
        oscilacion_onda2.habilitar_jugador_2 = false;
    }
    public void iniciar_2()
    {
        oscilacion_onda2.habilitar_jugador_2 = true;
        Application.LoadLevel("wi fi 1");
        
    }
    public void salir()
    {
        Application.Quit();
    }
}

using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the Unity host's part: what the two scenes hold, the menu click, the buttons and the frames.
/// </summary>
public static class programa
{
    /// <summary>
    /// One frame is 0.02 s, so the 60 s loop in Main runs 3000 frames.
    /// </summary>
    const float paso = 1 / 50f;

    public static void cargar_escenas()
    {
        Engine.scenes["inicio"] = () => new GameObject().AddComponent<boton_iniciar>();
        Engine.scenes["wi fi 1"] = () =>
        {
            new GameObject().AddComponent<Renderer>().gameObject.AddComponent<la_puta_madre>();
            crear_puerta_ventana fondos = new GameObject().AddComponent<crear_puerta_ventana>();
            fondos.ventana = prefab<mover_fondo_ventana_puerta>().gameObject;
            fondos.puerta = prefab<mover_fondo_ventana_puerta>().gameObject;
            instanciar_obstaculos obstaculos = new GameObject().AddComponent<instanciar_obstaculos>();
            obstaculos.obstaculo_techo_1 = obstaculo();
            obstaculos.obstaculo_techo_2 = obstaculo();
            obstaculos.obstaculo_piso_1 = obstaculo();
            obstaculos.obstaculo_piso_2 = obstaculo();
            obstaculos.obstaculo_piso_3 = obstaculo();
            oscilacion_onda onda = new GameObject().AddComponent<oscilacion_onda>();
            // Parenting the wave under the obstacle spawner puts the spawner on the upward path of
            // any message sent from the wave or from its sprite.
            onda.transform.parent = obstaculos.transform;
            sprite(onda.gameObject, false);
            // cube2 is a prefab, so the second wave is not in the scene when the scene loads; its
            // sprite is made a prefab too, so that it doesn't join the scene on its own.
            onda.cube2 = prefab<oscilacion_onda2>().gameObject;
            onda.cube2.transform.localPosition = new Vector3(-3, 0, 0);
            sprite(onda.cube2, true);
        };
    }

    static T prefab<T>() where T : Component, new()
    {
        // Passing true keeps the object out of the running scene, so its Start and Update never
        // run; only copies made by Instantiate join the scene.
        return new GameObject(true).AddComponent<T>();
    }

    static GameObject obstaculo()
    {
        GameObject o = prefab<mover_obstaculo>().gameObject;
        // Main counts the AudioSource to report a crash, and the Collider gives the obstacle a box
        // that the sprites' boxes can touch.
        o.AddComponent<AudioSource>();
        o.AddComponent<Collider>();
        return o;
    }

    static void sprite(GameObject onda, bool es_prefab)
    {
        GameObject s = new GameObject(es_prefab);
        s.AddComponent<cambiar_angulo>();
        s.AddComponent<detectar_choque>();
        s.AddComponent<Collider>();
        s.transform.parent = onda.transform;
    }

    public static int Main(string[] args)
    {
        if (args.Length == 0 || !new[] { "iniciar", "iniciar_2", "salir" }.Contains(args[0]))
        {
            Console.Error.WriteLine("uso: example iniciar|iniciar_2|salir [boton@desde[-hasta] ...]");
            return 2;
        }
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A spec such as acelerar@2-3 splits into the name, press time 2 and release time 3;
        // acelerar@2 has one number, so p[^1] is also 2 and the release comes on the frame after
        // the press.
        var botones = args.Skip(1).Select(a => a.Split('@', '-')).Select(p => (nombre: p[0], desde: float.Parse(p[1]), hasta: float.Parse(p[^1]))).ToList();
        bool[] abajo = new bool[botones.Count], arriba = new bool[botones.Count];
        cargar_escenas();
        UnityEngine.Random.InitState(1);
        Application.LoadLevel("inicio");
        Engine.Step(paso);
        Console.WriteLine("escena inicio");
        Object.FindObjectsOfType<boton_iniciar>()[0].SendMessageUpwards(args[0]);
        if (Engine.quitCalled)
        {
            Console.WriteLine("Application.Quit");
            return 0;
        }
        Engine.Step(paso);
        Console.WriteLine("escena " + Application.loadedLevelName);
        int sonando = 0;
        for (int cuadro = 1; cuadro <= 60 / paso; cuadro++)
        {
            float t = cuadro * paso;
            for (int i = 0; i < botones.Count; i++)
            {
                if (!abajo[i] && t > botones[i].desde)
                {
                    abajo[i] = true;
                    // Presses are set just before the step because Input clears them at the end of
                    // each step.
                    Input.PressButton(botones[i].nombre);
                }
                else if (abajo[i] && !arriba[i] && t > botones[i].hasta)
                {
                    arriba[i] = true;
                    Input.ReleaseButton(botones[i].nombre);
                }
            }
            Engine.Step(paso);
            if (Application.loadedLevelName == "inicio")
            {
                Console.WriteLine($"{t:0.00} escena inicio");
                return 0;
            }
            // The scene's animation keeps the sprites' oscillation on once their Start has turned it off.
            foreach (cambiar_angulo c in Object.FindObjectsOfType<cambiar_angulo>())
            {
                c.habilitar_oscilacion = true;
            }
            // Only a rise in the number of playing sources is reported, so a sound that goes on
            // playing is printed once.
            int suenan = Object.FindObjectsOfType<AudioSource>().Count(a => a.isPlaying);
            if (suenan > sonando)
            {
                Console.WriteLine($"{t:0.00} choque: suena el obstaculo");
            }
            sonando = suenan;
            if (cuadro % 25 == 0)
            {
                string linea = $"{t:0.0}s" + string.Concat(Object.FindObjectsOfType<oscilacion_onda>().Select(o => onda(o, o.velocidad_y)))
                    + string.Concat(Object.FindObjectsOfType<oscilacion_onda2>().Select(o => onda(o, o.velocidad_y)));
                linea += $" obstaculos={Object.FindObjectsOfType<mover_obstaculo>().Length}";
                linea += $" ventanas_puertas={Object.FindObjectsOfType<mover_fondo_ventana_puerta>().Length}";
                linea += $" fondo={Object.FindObjectsOfType<la_puta_madre>()[0].GetComponent<Renderer>().material.mainTextureOffset.x:0.00}";
                Console.WriteLine(linea);
            }
        }
        return 0;
    }

    static string onda(Component o, float velocidad)
    {
        // The wave itself has no cambiar_angulo, so the search finds the sprite that was built
        // under it.
        return $" | {o.GetType().Name} y={o.transform.position.y:0.00} velocidad_y={velocidad:0.00} angulo={o.GetComponentInChildren<cambiar_angulo>().angulo:0}";
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job through the game's scripts, joined as the example's scenes join them.</summary>
public class juego_tests
{
    const float paso = 1 / 50f;

    public juego_tests()
    {
        // Engine state is static, so each test starts from an empty scene with no loaded level and
        // the time at 0.
        Engine.Reset();
        programa.cargar_escenas();
        UnityEngine.Random.InitState(1);
        // This static flag outlives a test, so it is cleared here.
        oscilacion_onda2.habilitar_jugador_2 = false;
    }

    static void cuadros(float segundos)
    {
        // Rounding gives a whole frame count (0.1 s gives 5 frames) where the float quotient could
        // fall just off it.
        for (int i = 0; i < Math.Round(segundos / paso); i++)
        {
            Engine.Step(paso);
        }
    }

    static T en_escena<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>()[0];
    }

    static boton_iniciar menu()
    {
        Application.LoadLevel("inicio");
        // The load happens at the end of this step, so the button exists afterwards, but its Start
        // has not run yet.
        Engine.Step(paso);
        return en_escena<boton_iniciar>();
    }

    /// <summary>Loads the game scene and runs until every wave has started.</summary>
    static instanciar_obstaculos juego(bool jugador_2 = false)
    {
        // The flag is set before the load so that it is in place when the scene's scripts start.
        oscilacion_onda2.habilitar_jugador_2 = jugador_2;
        Application.LoadLevel("wi fi 1");
        // Frame one loads the scene, frame two runs its components' Start, and frame three starts
        // any copy made during those Starts.
        cuadros(3 * paso);
        return en_escena<instanciar_obstaculos>();
    }

    /// <summary>Takes the wave out, so that nothing crashes into the obstacles.</summary>
    static void quitar_onda()
    {
        // The sprite child goes with it, so no Collider of the wave is left to touch an obstacle.
        Object.Destroy(en_escena<oscilacion_onda>().gameObject);
    }

    [Fact]
    public void iniciar_carga_el_juego_sin_jugador_2_tambien_tras_un_juego_de_dos()
    {
        // A two-player setting is left on, and the assertions need iniciar to give a one-player
        // scene regardless.
        oscilacion_onda2.habilitar_jugador_2 = true;
        menu().iniciar();
        cuadros(.1f);
        Assert.Equal("wi fi 1", Application.loadedLevelName);
        Assert.Single(Object.FindObjectsOfType<oscilacion_onda>());
        Assert.Empty(Object.FindObjectsOfType<oscilacion_onda2>());
    }

    [Fact]
    public void iniciar_2_carga_el_juego_con_el_jugador_2()
    {
        menu().iniciar_2();
        cuadros(.1f);
        Assert.Equal("wi fi 1", Application.loadedLevelName);
        Assert.NotNull(Object.FindObjectsOfType<oscilacion_onda2>().Single().GetComponentInChildren<cambiar_angulo>());
    }

    [Fact]
    public void salir_cierra_la_aplicacion()
    {
        menu().salir();
        // Quit takes effect at once, so no step is needed.
        Assert.True(Engine.quitCalled);
    }

    [Fact]
    public void las_ondas_van_y_vuelven_entre_centro_y_top_y_avisan_al_sprite()
    {
        juego(jugador_2: true);
        Component[] ondas = { en_escena<oscilacion_onda>(), en_escena<oscilacion_onda2>() };
        cambiar_angulo[] sprites = ondas.Select(o => o.GetComponentInChildren<cambiar_angulo>()).ToArray();
        float[] y = ondas.Select(o => o.transform.position.y).ToArray(), minimo = { 0, 0 }, maximo = { 0, 0 };
        // 5 s, before the first obstacle comes.
        for (int i = 0; i < 250; i++)
        {
            // Each sprite's direction is read before the step, and it must equal the sign of the
            // move that the step produced.
            float[] direccion = sprites.Select(s => s.direccion).ToArray();
            Engine.Step(paso);
            for (int k = 0; k < 2; k++)
            {
                float nueva = ondas[k].transform.position.y;
                Assert.Equal(direccion[k], Math.Sign(nueva - y[k]));
                minimo[k] = Math.Min(minimo[k], y[k] = nueva);
                maximo[k] = Math.Max(maximo[k], nueva);
            }
        }
        // Both waves reach ±4, overshooting by at most 0.1.
        Assert.All(maximo, m => Assert.InRange(m, 4, 4.1f));
        Assert.All(minimo, m => Assert.InRange(m, -4.1f, -4));
    }

    [Fact]
    public void acelerar_suma_el_maximo_a_la_velocidad_del_nivel_que_sube_hasta_pasar_6()
    {
        juego(jugador_2: true);
        oscilacion_onda uno = en_escena<oscilacion_onda>();
        oscilacion_onda2 dos = en_escena<oscilacion_onda2>();
        cuadros(1);
        Input.PressButton("acelerar");
        Input.PressButton("acelerar2");
        Engine.Step(paso);
        // About 10 rises of 0.04 in 1 s.
        Assert.InRange(uno.velocidad_y - uno.velocidad_y_max_max, .36f, .48f);
        Assert.InRange(dos.velocidad_y - dos.velocidad_y_max_max, .36f, .48f);
        Input.ReleaseButton("acelerar");
        Input.ReleaseButton("acelerar2");
        Engine.Step(paso);
        // Releasing the buttons puts both waves back to speed 2.
        Assert.Equal((2f, 2f), (uno.velocidad_y, dos.velocidad_y));
        for (int i = 0; i < 200; i++)
        {
            // At 0.04 a rise, 200 rises would give 8; the range below requires the level speed to
            // stop at its first value past 6.
            uno.incrementar_velocidad();
        }
        Input.PressButton("acelerar");
        Engine.Step(paso);
        Assert.InRange(uno.velocidad_y - uno.velocidad_y_max_max, 6, 6.05f);
    }

    [Fact]
    public void centrar_da_amplitud_1_durante_3_s_y_espera_5_s_mas()
    {
        juego(jugador_2: true).habilitar_while = false;
        oscilacion_onda uno = en_escena<oscilacion_onda>();
        oscilacion_onda2 dos = en_escena<oscilacion_onda2>();
        cambiar_angulo sprite = uno.GetComponentInChildren<cambiar_angulo>();
        cuadros(.5f);
        Input.PressButton("centrar");
        Input.PressButton("centrar2");
        Engine.Step(paso);
        // On the press frame the wave sits at its centre, and the top of both sprites becomes 1.
        Assert.Equal(uno.transform.position.y, uno.centro);
        Assert.Equal((uno.centro, 1f, 1f), (sprite.centro, sprite.top, dos.top));
        // 145 frames is 2.9 s, during which the wave stays within 1.1 of the centre.
        for (int i = 0; i < 145; i++)
        {
            Engine.Step(paso);
            Assert.InRange(uno.transform.position.y, uno.centro - 1.1f, uno.centro + 1.1f);
        }
        cuadros(.2f);
        // At 3.1 s the sprite is back to centre 0 and top 4.
        Assert.Equal((0f, 4f, 4f), (sprite.centro, sprite.top, dos.top));
        Input.PressButton("centrar");
        Engine.Step(paso);
        // Pressed again right away, centrar is refused and top stays 4; five seconds later it is
        // accepted.
        Assert.Equal(4, uno.top);
        cuadros(5);
        Input.PressButton("centrar");
        Engine.Step(paso);
        Assert.Equal(1, uno.top);
    }

    [Fact]
    public void el_sprite_mira_a_90_apagado_y_encendido_sigue_el_arcoseno_de_su_altura()
    {
        cambiar_angulo sprite = new GameObject().AddComponent<cambiar_angulo>();
        Engine.Step(paso);
        Assert.Equal(90, sprite.angulo);
        // Oscillation is turned on after Start, as Main does each frame.
        sprite.habilitar_oscilacion = true;
        // centro, top, y, direccion: the angle, the same below and above the centre.
        foreach ((float centro, float top, float y, float direccion, double angulo) in new[] {
            (0f, 4f, 2f, 1f, 60.0), (0, 4, -2, 1, 60), (0, 4, 2, -1, 300), (0, 4, -2, -1, 300), (2, 1, 2.5f, 1, 60), (2, 1, 1.5f, -1, 300) })
        {
            // Each row has |y − centro| / top = 0.5, for example (2.5 − 2) / 1, and the angle is
            // 60 going up and 300 going down.
            sprite.cambiar_centro(centro, top);
            sprite.cambiar_direccion(direccion);
            sprite.transform.localPosition = new Vector3(0, y, 0);
            Engine.Step(paso);
            Assert.Equal(angulo, sprite.angulo, .1);
        }
    }

    [Fact]
    public void obstaculos_salen_en_x_13_cada_vez_antes_cada_diez_en_pares_hasta_parar()
    {
        instanciar_obstaculos obstaculos = juego();
        quitar_onda();
        HashSet<mover_obstaculo> vistos = new HashSet<mover_obstaculo>();
        List<(float t, float y)> salidas = new List<(float t, float y)>();
        void cuadro()
        {
            Engine.Step(paso);
            // vistos.Add is true only the first time, so each obstacle is checked once, on the
            // frame it appears.
            foreach (mover_obstaculo o in Object.FindObjectsOfType<mover_obstaculo>().Where(vistos.Add))
            {
                Assert.Equal(13, o.transform.position.x);
                salidas.Add((Time.time, o.transform.position.y));
            }
        }
        while (salidas.Count < 11)
        {
            cuadro();
        }
        Assert.InRange(salidas[0].t, 4, 4.1f);
        // Each delay is 0.4 shorter, down to 0.4; an Invoke runs on the first frame after it is due.
        for (int i = 1; i < 10; i++)
        {
            Assert.InRange(salidas[i].t - salidas[i - 1].t, 4 - .4f * i - .001f, 4 - .4f * i + .021f);
        }
        // The eleventh obstacle comes on the same frame as the tenth, one at y 4 and the other at
        // y -4.
        Assert.Equal((salidas[9].t, 4f, -4f), (salidas[10].t, salidas[9].y, salidas[10].y));
        Assert.Equal(obstaculos.respawn_minimo, obstaculos.respawn);
        // parar goes to the spawner's own components and to its parents, of which it has none.
        obstaculos.SendMessageUpwards("parar");
        for (int i = 0; i < 100; i++)
        {
            cuadro();
        }
        // After parar, exactly two more obstacles come, at y -3.5 and 4.5, 0.5 s after the last
        // pair.
        Assert.Equal(new[] { -3.5f, 4.5f }, salidas.Skip(11).Select(s => s.y));
        Assert.InRange(salidas[11].t - salidas[9].t, .5f, .521f);
    }

    [Fact]
    public void un_obstaculo_va_a_la_izquierda_a_4_por_segundo_hasta_pasar_menos_15_y_parar_lo_congela()
    {
        instanciar_obstaculos obstaculos = juego();
        quitar_onda();
        mover_obstaculo uno = Object.Instantiate(obstaculos.obstaculo_piso_1, new Vector3(13, -4, 0), Quaternion.identity).GetComponent<mover_obstaculo>();
        mover_obstaculo parado = Object.Instantiate(obstaculos.obstaculo_piso_1, new Vector3(5, -4, 0), Quaternion.identity).GetComponent<mover_obstaculo>();
        // Stopped before its first frame, this copy must never move.
        parado.parar();
        cuadros(1);
        // One second at 4 per second takes x from 13 to 9, and rounding absorbs the float sums.
        Assert.Equal((9, 5), (Math.Round(uno.transform.position.x, 2), parado.transform.position.x));
        Assert.True(parado.GetComponent<AudioSource>().isPlaying);
        // By 7.1 s the moving obstacle is at 13 − 4 × 7.1 = −15.4, past −15, so it is gone.
        cuadros(6.1f);
        Assert.DoesNotContain(uno, Object.FindObjectsOfType<mover_obstaculo>());
        Assert.Contains(parado, Object.FindObjectsOfType<mover_obstaculo>());
    }

    [Fact]
    public void ventanas_y_puertas_salen_cada_4_s_en_x_13_y_van_a_la_izquierda_a_3_por_segundo()
    {
        juego();
        quitar_onda();
        List<mover_fondo_ventana_puerta> vistos = Object.FindObjectsOfType<mover_fondo_ventana_puerta>().ToList();
        while (Time.time < 20.5f)
        {
            Engine.Step(paso);
            foreach (mover_fondo_ventana_puerta v in Object.FindObjectsOfType<mover_fondo_ventana_puerta>().Except(vistos).ToList())
            {
                Assert.Equal(13, v.transform.position.x);
                Assert.Contains(v.transform.position.y, new[] { 1.5f, -1f });
                vistos.Add(v);
            }
        }
        // Spawned at 0, 4, ..., 20 s; the three oldest have passed x = -15 and are gone.
        Assert.Equal(vistos.Skip(3), Object.FindObjectsOfType<mover_fondo_ventana_puerta>());
        float x = vistos[5].transform.position.x;
        Engine.Step(paso);
        // Each frame moves it 3 × 0.02 = 0.06 to the left.
        Assert.Equal(x - 3 * paso, vistos[5].transform.position.x, 4);
    }

    [Fact]
    public void la_textura_del_fondo_se_desplaza()
    {
        juego();
        Material fondo = en_escena<la_puta_madre>().GetComponent<Renderer>().material;
        float antes = fondo.mainTextureOffset.x;
        Engine.Step(paso);
        Assert.True(fondo.mainTextureOffset.x > antes);
    }

    [Fact]
    public void un_choque_para_la_onda_los_obstaculos_y_el_golpeado_y_3_s_despues_vuelve_al_inicio()
    {
        instanciar_obstaculos obstaculos = juego();
        oscilacion_onda onda = en_escena<oscilacion_onda>();
        // Placed at the wave's position, the copy's box overlaps the sprite's box on the next
        // step.
        GameObject golpeado = Object.Instantiate(obstaculos.obstaculo_techo_1, onda.transform.position, Quaternion.identity);
        Engine.Step(paso);
        Vector3 donde = onda.transform.position;
        cuadros(2.9f);
        // After 2.9 s neither the wave nor the obstacle has moved, the obstacle is sounding and
        // the spawner's habilitar_while is off; by 3.1 s the menu is back.
        Assert.Equal((donde.y, donde.x), (onda.transform.position.y, golpeado.transform.position.x));
        Assert.True(golpeado.GetComponent<AudioSource>().isPlaying);
        Assert.False(obstaculos.habilitar_while);
        Assert.Equal("wi fi 1", Application.loadedLevelName);
        cuadros(.2f);
        Assert.Equal("inicio", Application.loadedLevelName);
    }

    [Fact]
    public void reiniciar_carga_el_juego_a_los_5_s()
    {
        new GameObject().AddComponent<reiniciar>();
        cuadros(5);
        // Nothing has loaded at 5 s.
        Assert.Null(Application.loadedLevelName);
        cuadros(.1f);
        Assert.Equal("wi fi 1", Application.loadedLevelName);
    }

    [Fact]
    public void entrar_al_estado_de_ir_a_inicio_carga_el_inicio()
    {
        // The state behaviour is called directly with a null animator, and the load takes effect
        // at the end of the step.
        new ir_a_inicio().OnStateEnter(null, new AnimatorStateInfo(), 0);
        Engine.Step(paso);
        Assert.Equal("inicio", Application.loadedLevelName);
    }

    [Fact]
    public void el_ejemplo_juega_con_un_jugador_hasta_chocar_y_vuelve_al_inicio()
    {
        TextWriter consola = Console.Out;
        StringWriter salida = new StringWriter();
        // Main is run with no button specs while its console output is captured.
        Console.SetOut(salida);
        Assert.Equal(0, programa.Main(new[] { "iniciar" }));
        Console.SetOut(consola);
        Assert.Contains("choque", salida.ToString());
        Assert.EndsWith("escena inicio", salida.ToString().Trim());
    }
}

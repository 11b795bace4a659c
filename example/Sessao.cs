/*
 * Does the host's part of Unity: runs frames of a fixed length, turns typed lines into keys,
 * buttons, axes, clicks, typing and picks, and tells what the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// Keeps, between two screens, the player's animator states seen and a note about a line it could
/// not read; Tela reports both and clears them.
/// </summary>
public class Sessao
{
    /// <summary>
    /// Each frame advances 0.02 s before time scale, 50 frames per second.
    /// </summary>
    public const float Passo = 0.02f;
    // How long a line of keys runs when it gives no number of seconds.
    public const float TempoPadrao = 0.3f;
    /// <summary>
    /// Button names accepted in a line of keys besides the KeyCode names.
    /// </summary>
    static readonly string[] Botoes = { "Fire1" };
    readonly List<string> estados = new List<string>();
    string ultimoEstado;
    string aviso;

    /// <summary>
    /// Time.timeScale, the quit flag and the started sounds are static and would carry over from an
    /// earlier session, so they are reset first; an unknown scene falls back to SampleScene, and
    /// one frame runs so Awake and Start happen before the first screen.
    /// </summary>
    public Sessao(string cena)
    {
        Cenas.Registrar();
        Time.timeScale = 1f;
        Application.quitRequested = false;
        AudioSource.started.Clear();
        if (!Engine.LoadScene(cena))
        {
            Engine.LoadScene("SampleScene");
        }
        Frames(Passo);
    }

    public bool Terminou => Application.quitRequested;

    /// <summary>
    /// A line is click Class.Method followed by numbers, type Name followed by words, pick Name
    /// index, or else keys; any exception becomes a note instead of ending the run, and an empty
    /// line runs no frame.
    /// </summary>
    public void Executar(string linha)
    {
        string[] partes = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (partes.Length == 0)
            {
                return;
            }
            if (partes[0] == "click" && partes.Length >= 2)
            {
                // Each number after the target is passed as a float, so only methods taking
                // floats, or nothing, can be invoked this way.
                Clicar(partes[1].Split('.'), partes.Skip(2).Select(v => (object)float.Parse(v, CultureInfo.InvariantCulture)).ToArray());
            }
            else if (partes[0] == "type" && partes.Length >= 2)
            {
                // Sets the first text whose object has that name, shown or not; the remaining
                // words are joined with single spaces.
                Engine.Find<TMP_Text>().First(t => t.gameObject.name == partes[1]).text = string.Join(" ", partes.Skip(2));
            }
            else if (partes[0] == "pick" && partes.Length == 3)
            {
                Engine.Find<TMP_Dropdown>().First(d => d.gameObject.name == partes[1]).value = int.Parse(partes[2], CultureInfo.InvariantCulture);
            }
            else
            {
                Teclas(partes);
                return;
            }
            Frames(Passo);
        }
        catch (Exception)
        {
            aviso = "cannot read: " + linha;
        }
    }

    // Does what a button or slider wired to Class.Method does.
    void Clicar(string[] alvo, object[] valores)
    {
        // Types are looked up by full name in the game's assembly, so a class in a namespace needs
        // its namespace.
        Type tipo = typeof(WaveSpawner).Assembly.GetType(alvo[0]);
        // OrderBy puts false before true, so a component on an active object wins over one on an
        // inactive object.
        Component componente = Engine.Find<Component>().Where(tipo.IsInstanceOfType).OrderBy(c => !c.gameObject.activeInHierarchy).First();
        tipo.GetMethod(alvo[1]).Invoke(componente, valores);
    }

    /// <summary>
    /// For example Fire1 Horizontal=-1 0.5 presses Fire1 for the first frame only, holds the axis
    /// at -1 for 25 frames and then sets it back to 0.
    /// </summary>
    void Teclas(string[] partes)
    {
        float segundos = TempoPadrao;
        Dictionary<string, float> eixos = new Dictionary<string, float>();
        List<string> teclas = new List<string>();
        for (int i = 0; i < partes.Length; i++)
        {
            string[] eixo = partes[i].Split('=');
            // Only the last word may be the number of seconds; a number anywhere else fails every
            // test below and throws.
            if (i == partes.Length - 1 && float.TryParse(partes[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float s))
            {
                segundos = s;
            }
            else if (eixo.Length == 2)
            {
                eixos[eixo[0]] = float.Parse(eixo[1], CultureInfo.InvariantCulture);
            }
            else if (Enum.IsDefined(typeof(KeyCode), partes[i]) || Botoes.Contains(partes[i]))
            {
                teclas.Add(partes[i]);
            }
            else
            {
                // An unknown word throws before any key or axis is set, so the whole line is
                // dropped.
                throw new FormatException(partes[i]);
            }
        }
        teclas.ForEach(Input.Press);
        foreach (KeyValuePair<string, float> e in eixos)
        {
            Input.SetAxis(e.Key, e.Value);
        }
        Frames(segundos);
        foreach (string nome in eixos.Keys)
        {
            Input.SetAxis(nome, 0f);
        }
    }

    // Runs frames for that long; a scene loaded by the last frame gets one more, to wake it.
    public void Frames(float segundos)
    {
        // 0.3 s gives 15 frames; anything under half a step still runs one.
        int quadros = Math.Max(1, (int)Math.Round(segundos / Passo));
        for (int i = 0; i < quadros && !Terminou; i++)
        {
            int cargas = Engine.loads;
            Engine.Frame(Passo);
            // Engine.Frame loads a requested scene at its end, so a load in the last frame adds a
            // frame in which the new scene's Awake and Start run.
            if (i == quadros - 1 && cargas != Engine.loads)
            {
                quadros++;
            }
            GameObject player = GameObject.Find("Player");
            string estado = player ? player.GetComponent<Animator>().currentStateName : null;
            // A state is recorded only when it differs from the last one, so the list shows the
            // chain of changes.
            if (estado != null && estado != ultimoEstado)
            {
                estados.Add(estado);
                ultimoEstado = estado;
            }
        }
    }

    public string Tela()
    {
        StringBuilder tela = new StringBuilder("== " + Engine.sceneName);
        if (Time.timeScale == 0f) tela.Append(" | paused");
        // Width stays 0 and the quality level -1 until the game sets them, so those parts of the
        // header appear only afterwards.
        if (Screen.width > 0) tela.Append($" | resolution {Screen.width}x{Screen.height}" + (Screen.fullScreen ? " fullscreen" : ""));
        if (QualitySettings.level >= 0) tela.Append(" | quality " + QualitySettings.level);
        tela.AppendLine();
        Linha(tela, "panels", Cenas.paineis.Where(p => p && p.activeInHierarchy).Select(p => p.name));
        Linha(tela, "texts", Engine.Find<TMP_Text>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name + " \"" + t.text.Replace("\n", " ") + "\""));
        GameObject player = GameObject.Find("Player");
        if (player)
        {
            MovimentController m = player.GetComponent<MovimentController>();
            tela.AppendLine($"player {player.transform.position} life {m.Vida:0}/{m.totalLife:0} armour {m.protection:0} state {ultimoEstado}"
                + (estados.Count > 1 ? " (" + string.Join(" > ", estados) + ")" : ""));
        }
        foreach (Atributos inimigo in Engine.Find<Atributos>().Where(a => a.gameObject.activeInHierarchy))
        {
            tela.AppendLine($"enemy {inimigo.gameObject.name} {inimigo.transform.position} life {inimigo.vida:0}");
        }
        Linha(tela, "flying", Engine.Find<Ghost>().Select(g => "ghost " + g.transform.position).Concat(Engine.Find<batFly>().Select(b => "bat " + b.transform.position)));
        Linha(tela, "sounds", AudioSource.started.Select(c => c ? c.name : "(no clip)"));
        Linha(tela, "note", new[] { aviso, Engine.message }.Where(m => m != null));
        // Sounds, states and notes are cleared so the next screen shows only what happened after
        // this one.
        AudioSource.started.Clear();
        estados.Clear();
        aviso = Engine.message = null;
        return tela.ToString();
    }

    static void Linha(StringBuilder tela, string titulo, IEnumerable<string> itens)
    {
        List<string> lista = itens.ToList();
        if (lista.Count > 0)
        {
            tela.AppendLine(titulo + ": " + string.Join(" | ", lista));
        }
    }
}

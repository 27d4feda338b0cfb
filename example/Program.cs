// The start: plays the engine host's part. It builds each scene's objects in code, as the scene
// files would hold them, loads "portada", then runs a frame after each command read from standard
// input and prints the state.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Index i here is index i of Peces and BotonesTienda, so tests read pez_globo as Peces[1]. The
    /// names also serve as store SKUs and PlayerPrefs keys.
    /// </summary>
    public static readonly string[] FishForSale = { "pez_payaso", "pez_globo", "pez_angel" };

    public static void Build(string level)
    {
        // Built first in every level on an active object, so its Awake runs here and sets
        // MuestraPubli to 1 when missing, before any other script exists.
        new GameObject("publiadmob").AddComponent<GoogleMobileAdsDemoScript>();
        if (level == "portada")
        {
            new GameObject("portada").AddComponent<portada>().Oscuro = new GameObject("Oscuro", false);
            new GameObject("BtnJugar").AddComponent<botonvibra>();
            return;
        }
        new GameObject("Main Camera").AddComponent<Camera>().fieldOfView = 12;
        var ui = new GameObject("interface");
        ui.AddComponent<AudioSource>();
        // Awake and OnEnable run inside this call, before any field below is set; Start waits for
        // the first Host.Frame, after Build returns.
        var p = ui.AddComponent<InterfacePrin>();
        p.MAtXtal = new[] { Named<Material>("Xtal1"), Named<Material>("Xtal2"), Named<Material>("Xtal3") };
        // The box spans x -5..5, y -3.8..3.8 and z 39.9..40.1, in front of the camera at the
        // origin looking down +z.
        var glass = Place("TapaFrontal", 0, 0, 40);
        glass.transform.localScale = new Vector3(10, 7.6f, 0.2f);
        // Without the BoxCollider, Physics.Raycast skips the glass.
        glass.AddComponent<BoxCollider>();
        p.TapaFrontal = glass.AddComponent<Renderer>();
        p.TapaFrontal.material = p.MAtXtal[0];
        p.Zoom = Widget("Zoom");
        p.Zoom.gameObject.AddComponent<PointerListener>();
        p.BtnZoom = new[] { Named<Sprite>("ZoomIn"), Named<Sprite>("ZoomOut") };
        p.Zoom.image.sprite = p.BtnZoom[0];
        p.Beep = Named<AudioClip>("Beep");
        p.Ruido = Named<AudioClip>("Ruido");
        p.PanelOpciones = new GameObject("PanelOpciones", false);
        p.PanelTienda = new GameObject("PanelTienda", false);
        p.ComidaPart = new GameObject("ComidaPart").AddComponent<ParticleSystem>();
        p.DestComida = Place("DestComida", 0, 2, 45).transform;
        p.NivelBurb = new GameObject("NivelBurb").AddComponent<Slider>();
        p.SonidoBurb = new GameObject("SonidoBurb").AddComponent<AudioSource>();
        p.TapaSuciaGO = new GameObject("TapaSucia");
        p.TapaSucia = p.TapaSuciaGO.AddComponent<Renderer>();
        p.TapaSucia.material = Named<Material>("Sucia");
        p.ImagenTienda = new[] { Named<Sprite>("Comprar"), Named<Sprite>("Comprado") };
        p.Oscuro = new GameObject("Oscuro", false);
        p.Peces = new GameObject[FishForSale.Length];
        p.BotonesTienda = new Button[FishForSale.Length];
        for (int i = 0; i < FishForSale.Length; i++)
        {
            // x = 2i - 2 spaces the shop fish at -2, 0 and 2.
            p.Peces[i] = Fish(FishForSale[i], 2 * i - 2);
            p.BotonesTienda[i] = Widget("Tienda_" + FishForSale[i]);
        }
        // Not in Peces, so the store never shows or hides it.
        Fish("pez_dorado", 0);
        new GameObject("tiendaiab").AddComponent<OpenIABTest>().SKU_ITEMS = [.. FishForSale, "no_ads"];
        // The sponge test moves it to the touch (640, 360) and expects it back at (1200, 80, 0).
        Place("Esponja", 1200, 80, 0).AddComponent<botonesponjalimp>();
    }

    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static GameObject Place(string name, float x, float y, float z)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static Button Widget(string name)
    {
        var o = new GameObject(name);
        o.AddComponent<Image>();
        return o.AddComponent<Button>();
    }

    static GameObject Fish(string name, float x)
    {
        var o = Place(name, x, 0, 45);
        // One state, so that states[0], whose speed the fish test checks, exists.
        o.AddComponent<Animation>().states.Add(new AnimationState());
        o.AddComponent<ai_pez>();
        return o;
    }

    public static string State()
    {
        string s = "level=" + Application.loadedLevelName + " MuestraPubli=" + PlayerPrefs.GetInt("MuestraPubli");
        var ui = GameObject.Find("interface");
        if (!ui) return s;
        var p = ui.GetComponent<InterfacePrin>();
        s += $" Destino={InterfacePrin.Destino} fov={Camera.main.fieldOfView} glass={p.TapaFrontal.material}"
            + $" dirt={p.TapaSucia.material.color.a:F2} dirtShown={p.TapaSuciaGO.activeSelf} pitch={p.SonidoBurb.pitch:F2}";
        foreach (var f in p.Peces) s += " " + f.name + (f.activeSelf ? "=shown" : "=hidden") + f.transform.position;
        return s + " pez_dorado" + GameObject.Find("pez_dorado").transform.position;
    }
}

public static class Program
{
    // Runs one command, and the frames it takes.
    public static void Run(string line)
    {
        // Words may be split by any run of spaces. A first word that is no keyword names an active
        // object: the second word is sent to it as a message, with the optional third as its
        // argument. An unknown name is only logged.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every command but wait runs one frame; wait n runs n frames and wait 0 none.
        int frames = 1;
        if (w.Length == 0) return;
        else if (w[0] == "touch") Input.Hold(float.Parse(w[1]), float.Parse(w[2]));
        else if (w[0] == "release") Input.Release();
        else if (w[0] == "key") Input.Press(Enum.Parse<KeyCode>(w[1]));
        else if (w[0] == "wait") frames = int.Parse(w[1]);
        else if (w[0] == "slider")
        {
            var ui = GameObject.Find("interface");
            ui.GetComponent<InterfacePrin>().NivelBurb.value = float.Parse(w[1]);
            ui.SendMessage("MueveNivelBurb");
        }
        else if (GameObject.Find(w[0]) is GameObject o) o.SendMessage(w[1], w.Length > 2 ? w[2] : null);
        else Debug.Log("No active object " + w[0]);
        // Frames run after the command, so its effects and any pending LoadLevel show in the state
        // printed next.
        for (int i = 0; i < frames; i++) Host.Frame();
    }

    public static void Main()
    {
        // Invariant culture makes float.Parse read 1.5 with a dot, and printed numbers use dots,
        // whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.LevelBuilder = Scenes.Build;
        // One frame runs each script's Start before the first command is read.
        Host.Load("portada");
        Host.Frame();
        string line;
        // Ends when Application.Quit has set Host.Quit, as Escape on the title does, or when input
        // ends.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Scenes.State());
        }
    }
}

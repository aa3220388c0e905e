/*
 * Drives the game's scripts from text: Lire turns each input line into trigger messages, menu
 * calls, a run of frames or one frame with keys held, then writes the Etat snapshot to the
 * console. Frame advances Time.time, sends Update to every object and resumes due coroutines. Only
 * after that does a requested scene load take effect, refilling objets through Construire.
 * Construire wires each script's fields before it sends Awake and then Start. The objets
 * dictionary, keyed by object name, is the state these methods share and the tests read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

// Does Unity's part: builds each scene's objects as the scene file would, runs the frame loop,
// hands on the keys held and the trigger events, and prints what the scripts change.
public class Moteur
{
    /// <summary>
    /// 1/64 is exact in binary, so each frame adds exactly that to Time.time; 64 frames make one
    /// second.
    /// </summary>
    public const float Pas = 1 / 64f;   // one frame of simulated time

    public readonly Dictionary<string, GameObject> objets = new Dictionary<string, GameObject>();
    public bool fini;

    public Moteur()
    {
        // The event is static, so each Moteur built in the process adds a handler, and all of them
        // get fini when a script calls Application.Quit; Program then stops reading.
        Application.quitting += () => fini = true;
        // Input's sets are static; an empty key list clears both, so keys from an earlier Moteur
        // are neither held nor down.
        Input.SetKeys(new KeyCode[0]);
        SceneManager.LoadScene("Menu");
        // LoadScene only queues Menu; FinishLoad applies it now so Construire builds Menu without
        // waiting for a frame.
        SceneManager.FinishLoad();
        Construire();
    }

    // One line of input: keys held for a frame, enter/exit A B, wait SECONDS, startGame or quitGame.
    public void Lire(string ligne)
    {
        // An empty or blank line gives no words, so FirstOrDefault is null and the default branch
        // runs one frame with no key held.
        var mots = ligne.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (mots.FirstOrDefault())
        {
            case "enter":
            case "exit":
                // The second word names the object whose Collider2D is passed and the third the
                // one told: enter J1Ame Interrupteur sends OnTriggerEnter2D to Interrupteur's
                // scripts with J1Ame's collider; an unknown name throws KeyNotFoundException.
                objets[mots[2]].SendMessage(mots[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", objets[mots[1]].GetComponent<Collider2D>());
                Frame();
                break;
            case "wait":
                // Invariant culture keeps the decimal point under any locale; wait 0.2 gives
                // ceil(12.8) = 13 frames, and zero or less gives none.
                for (var n = Math.Ceiling(float.Parse(mots[1], CultureInfo.InvariantCulture) / Pas); n > 0; n--) Frame();
                break;
            case "startGame":
            case "quitGame":
                objets["Menu"].SendMessage(mots[0]);
                Frame();
                break;
            default:
                // Each word must be an exact KeyCode name, since Enum.Parse is case-sensitive and
                // throws otherwise; RightArrow Space holds both for one frame.
                Frame(mots.Select(Enum.Parse<KeyCode>).ToArray());
                break;
        }
        Console.Write(Etat());
    }

    public void Frame(params KeyCode[] touches)
    {
        // Set before Update so scripts read this line's keys; a key held on two lines in a row is
        // down only on the first.
        Input.SetKeys(touches);
        Time.time += Pas;
        foreach (var objet in objets.Values.ToArray()) objet.SendMessage("Update");
        foreach (var script in objets.Values.SelectMany(o => o.GetComponents<MonoBehaviour>())) script.ResumeCoroutines();
        // A load asked for anywhere in this frame rebuilds the scene only after every Update and
        // coroutine ran on the old objects.
        if (SceneManager.FinishLoad()) Construire();
    }

    void Construire()
    {
        objets.Clear();
        var scene = SceneManager.GetActiveScene().name;
        Console.WriteLine("== " + scene);
        if (scene == "Menu") Objet("Menu").AddComponent<Menu>();
        else if (scene == "Credit") Objet("Credit").AddComponent<BackToMenu>();
        else
        {
            var panneau = Objet("GameOverPanel");
            var victAme = Objet("VictAme");
            var attrapeur = Objet("Attrapeur").AddComponent<GameOver>();
            attrapeur.GameOverPanel = panneau;
            attrapeur.VictSci = Objet("VictSci");
            attrapeur.VictSci.AddComponent<VideoPlayer>();
            var j1 = Joueur("J1Ame");
            j1.AddComponent<MovesJ1>().gameOver = attrapeur;
            var j2 = Joueur("J2Scientifique");
            j2.AddComponent<MovesJ2>().gameOver = attrapeur;
            var porteAme = Porte("PorteAme");
            porteAme.AddComponent<PorteAme>().J1Ame = j1;
            var porteSci = Porte("PorteSci");
            var sci = porteSci.AddComponent<PorteSci>();
            sci.J2Sci = j2;
            sci.spriteRenderer = porteSci.GetComponent<SpriteRenderer>();
            Bouton("Interrupteur", false, porteSci, porteAme);
            Bouton("InterrupteurGrossePorte", true, Porte("GrossePorte"));
            var escaliers = Objet("Escaliers").AddComponent<Escaliers>();
            escaliers.GameOverPanel = panneau;
            escaliers.VictAme = victAme;
        }
        // Every Awake runs before any Start, the order Unity keeps for a loaded scene's objects.
        foreach (var objet in objets.Values.ToArray()) objet.SendMessage("Awake");
        foreach (var objet in objets.Values.ToArray()) objet.SendMessage("Start");
    }

    GameObject Objet(string nom)
    {
        return objets[nom] = new GameObject(nom);
    }

    GameObject Joueur(string nom)
    {
        var joueur = Objet(nom);
        joueur.AddComponent<Rigidbody2D>();
        joueur.AddComponent<Animator>();
        joueur.AddComponent<SpriteRenderer>();
        joueur.AddComponent<Collider2D>();
        return joueur;
    }

    GameObject Porte(string nom)
    {
        var porte = Objet(nom);
        porte.AddComponent<SpriteRenderer>().sprite = new Sprite { name = nom };
        porte.AddComponent<BoxCollider2D>();
        return porte;
    }

    void Bouton(string nom, bool isGrossePorte, params GameObject[] portes)
    {
        var bouton = Objet(nom);
        var interrupteur = bouton.AddComponent<Interrupteur>();
        interrupteur.isGrossePorte = isGrossePorte;
        interrupteur.PortesAInverser = portes;
        interrupteur.portes = new[] { "PorteAme", "PorteAmeV", "PorteSci", "PorteSciV", "GrossePorte", "GrossePorteO", "GrossePorteV", "GrossePorteVO" }
            .Select(n => new Sprite { name = n }).ToArray();
        interrupteur.SfxSwitch = new[] { new AudioClip { name = "Switch1" }, new AudioClip { name = "Switch2" } };
        interrupteur.SfxDoor = new[] { new AudioClip { name = "DoorOpen" }, new AudioClip { name = "DoorClose" } };
        interrupteur.spriteOff = new Sprite { name = "InterrupteurOff" };
        interrupteur.spriteOn = new Sprite { name = "InterrupteurOn" };
        bouton.AddComponent<SpriteRenderer>().sprite = interrupteur.spriteOff;
        bouton.AddComponent<AudioSource>();
    }

    // Players' velocity, animation and colour; switches' and doors' sprites, who passes, the sound; panels shown.
    public string Etat()
    {
        var joueurs = objets.Values.Where(o => o.GetComponent<Rigidbody2D>() != null).ToArray();
        var etat = "";
        foreach (var objet in objets.Values)
        {
            var rendu = objet.GetComponent<SpriteRenderer>();
            var porte = objet.GetComponent<BoxCollider2D>();
            var son = objet.GetComponent<AudioSource>()?.played;
            var v = objet.GetComponent<Rigidbody2D>()?.velocity;
            // Players print velocity, animation and grey or white, any colour other than grey
            // showing as white; other objects print only with a SpriteRenderer, so Attrapeur,
            // Escaliers, the panels, Menu and Credit print nothing here.
            if (v != null)
                etat += $"{objet.name}: ({v.Value.x}, {v.Value.y}) {objet.GetComponent<Animator>().state} {(rendu.color == Color.grey ? "grey" : "white")}\n";
            else if (rendu != null)
                etat += $"{objet.name}: {rendu.sprite.name}"
                    + (porte == null ? "" : " lets through:" + string.Concat(joueurs.Where(j => Physics2D.GetIgnoreCollision(j.GetComponent<Collider2D>(), porte)).Select(j => " " + j.name)))
                    + (son == null ? "" : " sound: " + son.name) + "\n";
        }
        // Escaliers exists only in level scenes, which also hold the three panel objects indexed
        // below.
        if (!objets.ContainsKey("Escaliers")) return etat;
        return etat + "shown:" + string.Concat(new[] { "GameOverPanel", "VictSci", "VictAme" }.Where(n => objets[n].activeSelf).Select(n => " " + n)) + "\n";
    }
}

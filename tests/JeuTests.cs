/*
 * Checks the game by feeding lines to Moteur.Lire and reading objets, the active scene and the
 * console text. The constructor redirects Console to sortie, so Etat snapshots and Debug.Log
 * messages both land there for the Contains checks. Partie builds a new Moteur and sends startGame
 * before its own lines. SceneManager, Input, Time and the ignored collision pairs are static, so
 * they carry over from one Moteur to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// What the game does, driven through the example's engine part exactly as its Main does.
public class JeuTests
{
    readonly StringWriter sortie = new StringWriter();

    public JeuTests() { Console.SetOut(sortie); }

    /// <summary>
    /// startGame's load finishes in its own frame, so lignes already run in Scene0.
    /// </summary>
    static Moteur Partie(params string[] lignes)
    {
        var moteur = new Moteur();
        moteur.Lire("startGame");
        foreach (var ligne in lignes) moteur.Lire(ligne);
        return moteur;
    }

    /// <summary>
    /// Looks the name up at each call, so it finds the current scene's objects after a rebuild.
    /// </summary>
    static T De<T>(Moteur moteur, string objet) { return moteur.objets[objet].GetComponent<T>(); }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>
    /// A door lets a player through when their two colliders ignore each other.
    /// </summary>
    static bool Passe(Moteur moteur, string joueur, string porte)
    {
        return Physics2D.GetIgnoreCollision(De<Collider2D>(moteur, joueur), De<BoxCollider2D>(moteur, porte));
    }

    [Fact]
    public void MenuLanceEtQuitte()
    {
        Partie();
        Assert.Equal("Scene0", Scene());
        // A new Moteur starts in Menu, since its constructor loads Menu whatever scene the first
        // left active.
        var menu = new Moteur();
        menu.Lire("quitGame");
        Assert.True(menu.fini);
        Assert.Contains("start game", sortie.ToString());
        Assert.Contains("quit game", sortie.ToString());
    }

    /// <summary>
    /// touches is matched to Left, Right, Back, Face by index; each key line is followed by an
    /// empty one that releases every key, so with vitesse 8 and RightArrow the velocity goes from
    /// (8, 0, 0) with state AmeRight to zero with AmeIdleRight.
    /// </summary>
    static void Deplacements(string joueur, string anim, int vitesse, params string[] touches)
    {
        var moteur = Partie();
        var sens = new (string nom, int x, int y)[] { ("Left", -1, 0), ("Right", 1, 0), ("Back", 0, 1), ("Face", 0, -1) };
        for (var i = 0; i < sens.Length; i++)
        {
            moteur.Lire(touches[i]);
            Assert.Equal(new Vector3(sens[i].x * vitesse, sens[i].y * vitesse, 0), De<Rigidbody2D>(moteur, joueur).velocity);
            Assert.Equal(anim + sens[i].nom, De<Animator>(moteur, joueur).state);
            moteur.Lire("");
            Assert.Equal(new Vector3(0, 0, 0), De<Rigidbody2D>(moteur, joueur).velocity);
            Assert.Equal(anim + "Idle" + sens[i].nom, De<Animator>(moteur, joueur).state);
        }
    }

    [Fact]
    public void AmeSeDeplace() { Deplacements("J1Ame", "Ame", 8, "LeftArrow", "RightArrow", "UpArrow", "DownArrow"); }

    [Fact]
    public void ScientifiqueSeDeplace() { Deplacements("J2Scientifique", "Sci", 9, "Q", "D", "Z", "S"); }

    [Fact]
    public void AmeDasheUneFoisPendantHuitSecondes()
    {
        // RightArrow is held on both lines, so only Space is newly down on the second; that dash
        // gives 40 on x and a grey sprite.
        var moteur = Partie("RightArrow", "RightArrow Space");
        Assert.Equal(new Vector3(40, 0, 0), De<Rigidbody2D>(moteur, "J1Ame").velocity);
        Assert.Equal(Color.grey, De<SpriteRenderer>(moteur, "J1Ame").color);
        for (var i = 0; i < 7; i++) moteur.Lire("RightArrow");
        Assert.Equal(new Vector3(8, 0, 0), De<Rigidbody2D>(moteur, "J1Ame").velocity);
        // Seven frames later Space is newly down again, yet the speed stays at the walking 8.
        moteur.Lire("RightArrow Space");
        Assert.Equal(new Vector3(8, 0, 0), De<Rigidbody2D>(moteur, "J1Ame").velocity);
        // The dash came on the third frame; 8 frames then the 493 of wait 7.7 (ceil of 492.8) make
        // 501 frames, about 7.83 s, still grey, and the 13 of wait 0.2 reach 514 frames, about
        // 8.03 s.
        moteur.Lire("wait 7.7");
        Assert.Equal(Color.grey, De<SpriteRenderer>(moteur, "J1Ame").color);
        Assert.DoesNotContain("Tu peux dasher!", sortie.ToString());
        moteur.Lire("wait 0.2");
        Assert.Equal(Color.white, De<SpriteRenderer>(moteur, "J1Ame").color);
        Assert.Contains("Dash!", sortie.ToString());
        Assert.Contains("Tu peux dasher!", sortie.ToString());
    }

    [Fact]
    public void InterrupteurInverseLesPortes()
    {
        var moteur = Partie("enter J1Ame Interrupteur", "enter J2Scientifique InterrupteurGrossePorte");
        Assert.Equal("InterrupteurOn", De<SpriteRenderer>(moteur, "Interrupteur").sprite.name);
        Assert.Equal("PorteAme", De<SpriteRenderer>(moteur, "PorteSci").sprite.name);
        Assert.Equal("PorteSci", De<SpriteRenderer>(moteur, "PorteAme").sprite.name);
        Assert.StartsWith("Switch", De<AudioSource>(moteur, "Interrupteur").played.name);
        Assert.Equal("GrossePorteO", De<SpriteRenderer>(moteur, "GrossePorte").sprite.name);
        Assert.Equal("DoorOpen", De<AudioSource>(moteur, "InterrupteurGrossePorte").played.name);
    }

    [Fact]
    public void InterrupteurNeBasculeQuApresLaSortie()
    {
        // Entering twice without an exit toggles only once, so the big door is still open.
        var moteur = Partie("enter J1Ame InterrupteurGrossePorte", "enter J1Ame InterrupteurGrossePorte");
        Assert.Equal("GrossePorteO", De<SpriteRenderer>(moteur, "GrossePorte").sprite.name);
        moteur.Lire("exit J1Ame InterrupteurGrossePorte");
        moteur.Lire("enter J1Ame InterrupteurGrossePorte");
        Assert.Equal("InterrupteurOff", De<SpriteRenderer>(moteur, "InterrupteurGrossePorte").sprite.name);
        Assert.Equal("GrossePorte", De<SpriteRenderer>(moteur, "GrossePorte").sprite.name);
        Assert.Equal("DoorClose", De<AudioSource>(moteur, "InterrupteurGrossePorte").played.name);
    }

    [Fact]
    public void PorteAmeNeLaissePasserQueLAme()
    {
        var moteur = Partie("enter J2Scientifique PorteAme");
        Assert.False(Passe(moteur, "J1Ame", "PorteAme"));
        Assert.False(Passe(moteur, "J2Scientifique", "PorteAme"));
        moteur.Lire("enter J1Ame PorteAme");
        Assert.True(Passe(moteur, "J1Ame", "PorteAme"));
        Assert.Contains("You pass!", sortie.ToString());
    }

    [Fact]
    public void PorteSciLaissePasserLeScientifique()
    {
        Assert.True(Passe(Partie("enter J2Scientifique PorteSci"), "J2Scientifique", "PorteSci"));
    }

    [Fact]
    public void PorteSciInverseeNeLaissePlusPasser()
    {
        Assert.False(Passe(Partie("enter J1Ame Interrupteur", "enter J2Scientifique PorteSci"), "J2Scientifique", "PorteSci"));
    }

    [Fact]
    public void AttrapeFinitLaPartie()
    {
        var moteur = Partie("enter J2Scientifique Attrapeur");
        Assert.Contains("Attrapé!", sortie.ToString());
        Assert.True(moteur.objets["GameOverPanel"].activeSelf);
        Assert.True(moteur.objets["VictSci"].activeSelf);
        // R ends the level here, unlike in RNeFaitRienAvantLaFin, because the game is over.
        moteur.Lire("R");
        Assert.Equal("Credit", Scene());
    }

    [Fact]
    public void RNeFaitRienAvantLaFin()
    {
        Partie("R");
        Assert.Equal("Scene0", Scene());
    }

    [Fact]
    public void JoueursFigesApresLaFin()
    {
        var moteur = Partie("RightArrow D", "enter J1Ame Attrapeur", "LeftArrow Q");
        Assert.Equal(new Vector3(0, 0, 0), De<Rigidbody2D>(moteur, "J1Ame").velocity);
        Assert.Equal(new Vector3(0, 0, 0), De<Rigidbody2D>(moteur, "J2Scientifique").velocity);
    }

    [Fact]
    public void EscaliersMenentAUnNiveauPuisALaVictoire()
    {
        // A single player on Escaliers keeps Scene0; once both have entered, the level is build
        // index 2, 3 or 4, Scene1 to Scene3.
        var moteur = Partie("enter J1Ame Escaliers");
        Assert.Equal("Scene0", Scene());
        moteur.Lire("enter J2Scientifique Escaliers");
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 2, 4);
        // In that level the soul alone on Escaliers is enough to show VictAme.
        moteur.Lire("enter J1Ame Escaliers");
        Assert.Contains("pouet", sortie.ToString());
        Assert.True(moteur.objets["VictAme"].activeSelf);
        Assert.False(moteur.objets["GameOverPanel"].activeSelf);
        moteur.Lire("R");
        Assert.Equal("Credit", Scene());
    }

    [Fact]
    public void EscaliersDUnNiveauIgnorentLeScientifique()
    {
        // P loads one of the three levels, as NiveauAuHasardParmiLesTrois checks; there the
        // scientist on Escaliers and then R leave the scene as it was.
        var moteur = Partie("P");
        var niveau = Scene();
        moteur.Lire("enter J2Scientifique Escaliers");
        moteur.Lire("R");
        Assert.Equal(niveau, Scene());
        Assert.False(moteur.objets["VictAme"].activeSelf);
    }

    [Fact]
    public void NiveauAuHasardParmiLesTrois()
    {
        var moteur = Partie();
        var niveaux = new HashSet<int>();
        // The empty line releases P so it is newly down again; if the three levels were equally
        // likely, sixty draws would miss one with probability about 3 × (2/3)^60, under 1e-10.
        for (var i = 0; i < 60; i++)
        {
            moteur.Lire("P");
            moteur.Lire("");
            niveaux.Add(SceneManager.GetActiveScene().buildIndex);
        }
        Assert.Equal(new HashSet<int> { 2, 3, 4 }, niveaux);
    }

    [Fact]
    public void CreditsRamenentAuMenu()
    {
        // The second R is still held from the line before, so no key is newly down and Credit
        // stays; on the last line Space is newly down.
        var moteur = Partie("enter J1Ame Attrapeur", "R", "R");
        Assert.Equal("Credit", Scene());
        moteur.Lire("R Space");
        Assert.Equal("Menu", Scene());
    }
}

/*
 * A HideableObject whose Show and Close also turn on and off the particle glows of its card list
 * through CardAlbumController. Init must run before these are used. Init keeps the caller's list
 * object, so cards added to that list later are included.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardsAlbumHideable : HideableObject
{
    protected List<CardItem> cards;
    protected RectTransform album;
    protected CardAlbumController controller;

    public void Init(CardAlbumController controller, RectTransform album, ref List<CardItem> cards)
    {
        this.controller = controller;
        this.album = album;
        this.cards = cards;
    }

    public override void Show()
    {
        base.Show();
        ShowParticles();
    }

    public override void Close()
    {
        base.Close();
        HideParticles();
    }

    internal void HideGlowBars()
    {
        controller.HideGlowsBars(cards, album);
    }

    internal void HideParticles()
    {
        controller.SetAllParticlesGlow(cards, false);
    }

    internal void ShowParticles()
    {
        controller.SetAllParticlesGlow(cards, true);
    }
}

/*
 * Updates the match canvas from a set of named objects: the health and mithril counters for both
 * players, and each side's hero avatar. The constructor picks the six objects out of a dictionary
 * by fixed keys. changeAllNumbers writes the four values as text. renderHeroes looks up each
 * deck's hero and loads its avatar sprite from Resources.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AURORS_kernel;

class CanvasElements : MonoBehaviour
{
    private GameObject myHealth;
    private GameObject myMithril;
    private GameObject myHeroAvatar;
    private GameObject enemyHealth;
    private GameObject enemyMithril;
    private GameObject enemyHeroAvatar;

    /// <summary>
    /// A missing key leaves that field null, and the methods below dereference these fields, so
    /// every key they use must be present.
    /// </summary>
    public CanvasElements(Dictionary<string, GameObject> prefabs)
    {
        myHealth = (prefabs.ContainsKey("myHealth")) ? prefabs["myHealth"] : null;
        myMithril = (prefabs.ContainsKey("myMithril")) ? prefabs["myMithril"] : null;
        myHeroAvatar = (prefabs.ContainsKey("myHeroAvatar")) ? prefabs["myHeroAvatar"] : null;
        enemyHealth = (prefabs.ContainsKey("enemyHealth")) ? prefabs["enemyHealth"] : null;
        enemyMithril = (prefabs.ContainsKey("enemyMithril")) ? prefabs["enemyMithril"] : null;
        enemyHeroAvatar = (prefabs.ContainsKey("enemyHeroAvatar")) ? prefabs["enemyHeroAvatar"] : null;

    }

    /// <summary>
    /// Parameters shadow the fields of the same names, which is why the fields are reached through
    /// this.
    /// </summary>
    public void changeAllNumbers(int myHealth, int myMithril, int enemyHealth, int enemyMithril)
    {
        this.myHealth.GetComponent<Text>().text = Convert.ToString(myHealth);
        this.myMithril.GetComponent<Text>().text = Convert.ToString(myMithril);

        this.enemyHealth.GetComponent<Text>().text = Convert.ToString(enemyHealth);
        this.enemyMithril.GetComponent<Text>().text = Convert.ToString(enemyMithril);
    }

    /// <summary>
    /// Example: an avatar name "knight" loads Resources path Images/CardAvatars/knight. An empty or
    /// null name passes a null path to Resources.Load.
    /// </summary>
    public void renderHeroes(Guid myDeckId, Guid enemyDeckId)
    {
        {
            string fileName = ClientMetadata.getHeroByDeckId(myDeckId).getAvatar();
            string pathFile = string.IsNullOrEmpty(fileName) ? null : string.Format("Images/CardAvatars/{0}", fileName);
            myHeroAvatar.GetComponent<Image>().sprite = Resources.Load<Sprite>(pathFile);
        }

        {
            string fileName = ClientMetadata.getHeroByDeckId(enemyDeckId).getAvatar();
            string pathFile = string.IsNullOrEmpty(fileName) ? null : string.Format("Images/CardAvatars/{0}", fileName);
            enemyHeroAvatar.GetComponent<Image>().sprite = Resources.Load<Sprite>(pathFile);
        }

    }
}

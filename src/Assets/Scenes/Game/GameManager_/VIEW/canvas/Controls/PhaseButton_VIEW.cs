/*
 * Switches the single phase button between attack and protection sprites, or hides it while
 * waiting. Both show methods reactivate the button and load the sprite from Resources by path on
 * every call. The button object comes from the key phaseButton and is null when that key is
 * absent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scenes.Game.GameManager_.VIEW.canvas.Controls
{
    class PhaseButton_VIEW
    {
        GameObject phaseButton;

        /// <summary>
        /// Paths are relative to a Resources folder and carry no file extension.
        /// </summary>
        string attackImage = "Game_Image/Controls/PhaseButton/attackButton";
        string protectionImage = "Game_Image/Controls/PhaseButton/protectionButton";


        public PhaseButton_VIEW(Dictionary<string, GameObject> prefabs)
        {
            phaseButton = prefabs.ContainsKey("phaseButton") ? prefabs["phaseButton"] : null;
        }




        public void showAttackPhase()
        {
            phaseButton.SetActive(true);
            phaseButton.GetComponent<Image>().sprite = Resources.Load<Sprite>(attackImage);
        }

        public void showProtectionPhase()
        {
            phaseButton.SetActive(true);
            phaseButton.GetComponent<Image>().sprite = Resources.Load<Sprite>(protectionImage);
        }

        public void showWaitPhase()
        {
            phaseButton.SetActive(false);
        }
    }
}

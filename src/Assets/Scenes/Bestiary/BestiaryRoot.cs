/*
 * Scene root for the bestiary. In Awake it packs its inspector-assigned objects into the nested
 * map the view distributor expects, starts BestiaryManager and wires the filter input. Its public
 * click handlers switch decks, highlight the chosen tab and reset the filter, or load the main
 * menu.
 */
using Assets.Scenes.Bestiary.BestiaryManager_;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scenes.Bestiary {



    public class BestiaryRoot : MonoBehaviour {
        public GameObject cardListContent;
        public GameObject cardPreview;
        public GameObject cardDescription;
        public GameObject plantButton;
        public GameObject undeadButton;
        public GameObject filterInputField;

        void Awake() {
            // Outer keys name the renderer and inner keys name the object. These strings must
            // match the ones read in BestiaryViewDistributor, CardListRender and CardInfoRender,
            // or those fields arrive null.
            Dictionary<string, Dictionary<string, GameObject>> components = new Dictionary<string, Dictionary<string, GameObject>>();
            Dictionary<string, GameObject> cardListRenderComponents = new Dictionary<string, GameObject>();
            cardListRenderComponents.Add("cardListContent", this.cardListContent);
            components.Add("CardListRender", cardListRenderComponents);

            Dictionary<string, GameObject> cardInfoRenderComponents = new Dictionary<string, GameObject>();
            cardInfoRenderComponents.Add("cardPreview", this.cardPreview);
            cardInfoRenderComponents.Add("cardDescription", this.cardDescription);
            components.Add("CardInfoRender", cardInfoRenderComponents);

            BestiaryManager.createObj(components);

            // Every text change refilters the list. The lambda ignores the event argument and
            // reads the field's text again.
            this.filterInputField
                .GetComponent<InputField>()
                .onValueChanged
                .AddListener((e) => { onFilterCards(); });
        }

        private void onFilterCards() {
            BestiaryManager.filterCardList(this.filterInputField.GetComponent<InputField>().text);
        }

        public void onClickPlantButton() {
            // The button's GameObject name is passed as the deck name, so it must be "plants" for
            // the deck to switch.
            BestiaryManager.changeDeckToList(this.plantButton.name);

            // Both tabs are reset to white, then the chosen one is tinted, so only one tab looks
            // selected.
            this.plantButton.GetComponent<Image>().color = Color.white;
            this.undeadButton.GetComponent<Image>().color = Color.white;
            this.plantButton.GetComponent<Image>().color = new Color32(240, 185, 55, 255);
            // If the field held text, clearing it fires onValueChanged, which reapplies an empty
            // filter to the freshly rendered list.
            this.filterInputField.GetComponent<InputField>().text = "";
        }

        public void onClickUndeadButton() {
            // Same steps as the plant handler; here the object name must be "undead".
            BestiaryManager.changeDeckToList(this.undeadButton.name);

            this.plantButton.GetComponent<Image>().color = Color.white;
            this.undeadButton.GetComponent<Image>().color = Color.white;
            this.undeadButton.GetComponent<Image>().color = new Color32(240, 185, 55, 255);
            this.filterInputField.GetComponent<InputField>().text = "";
        }

        public void onClickBackButton() {
            SceneManager.LoadScene(ClientMetadata.sceneName_MainMenu);
        }
    }
}

/*
 * Lays out the game scene's two halves, heroes and hands from the screen size, then passes the
 * scene's inspector-assigned objects to GameManager.createObj, grouped under string keys. Awake
 * runs the layout first, so the objects already carry their adjusted sizes and positions when
 * GameManager receives them. Quitting the application also closes the shared WebSocket through
 * API.
 */
using Assets.Scenes.Game.GameManager_;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Game
{
    /// <summary>
    /// Scene root MonoBehaviour whose public fields are set in the Unity inspector and must be
    /// assigned before Awake runs.
    /// </summary>
    public class GameRoot : MonoBehaviour
    {
        public GameObject myHalf;
        public GameObject myHand;
        public GameObject enemyHalf;
        public GameObject enemyHand;
        public GameObject figure;
        public GameObject rootField;
        public GameObject rootCanvas;
        public GameObject prefabTilesOfTheChoice;
        public GameObject portalArea;
        public GameObject phaseButton;
        public GameObject myHero;
        public GameObject myHeroAvatar;
        public GameObject myHealth, myMithril;
        public GameObject enemyHero;
        public GameObject enemyHeroAvatar;
        public GameObject enemyHealth, enemyMithril;

        // Called when the script instance is being loaded
        void Awake()
        {
            scaleCalculation();

            // Outer keys name each group and inner keys name each object; both are passed to
            // GameManager as they stand, so renaming one here changes what it receives.
            Dictionary<string, Dictionary<string, GameObject>> parentGameObjectGroup = new Dictionary<string, Dictionary<string, GameObject>>();

            Dictionary<string, GameObject> fieldElements = new Dictionary<string, GameObject>();
            fieldElements.Add("root", rootField);
            fieldElements.Add("tilesOfTheChoice", prefabTilesOfTheChoice);
            fieldElements.Add("portalArea", portalArea);
            parentGameObjectGroup.Add("fieldElements", fieldElements);

            // The same rootField and figure objects are placed in both minion groups.
            Dictionary<string, GameObject> minionsOnField_I = new Dictionary<string, GameObject>();
            minionsOnField_I.Add("root", rootField);
            minionsOnField_I.Add("figure", figure);
            parentGameObjectGroup.Add("MinionsOnField_I", minionsOnField_I);

            Dictionary<string, GameObject> minionsOnField_Enemy = new Dictionary<string, GameObject>();
            minionsOnField_Enemy.Add("root", rootField);
            minionsOnField_Enemy.Add("figure", figure);
            parentGameObjectGroup.Add("MinionsOnField_Enemy", minionsOnField_Enemy);

            Dictionary<string, GameObject> canvasElements = new Dictionary<string, GameObject>();
            canvasElements.Add("myHealth", myHealth);
            canvasElements.Add("myMithril", myMithril);
            canvasElements.Add("myHeroAvatar", myHeroAvatar);
            canvasElements.Add("enemyHealth", enemyHealth);
            canvasElements.Add("enemyMithril", enemyMithril);
            canvasElements.Add("enemyHeroAvatar", enemyHeroAvatar);
            parentGameObjectGroup.Add("canvasElements", canvasElements);

            Dictionary<string, GameObject> phaseButtonElements = new Dictionary<string, GameObject>();
            phaseButtonElements.Add("phaseButton", phaseButton);
            parentGameObjectGroup.Add("PhaseButton_VIEW", phaseButtonElements);

            Dictionary<string, GameObject> cardsInHand_I = new Dictionary<string, GameObject>();
            cardsInHand_I.Add("myHand", myHand);
            parentGameObjectGroup.Add("CardsInHand_I", cardsInHand_I);

            Dictionary<string, GameObject> cardsInHand_Enemy = new Dictionary<string, GameObject>();
            cardsInHand_Enemy.Add("enemyHand", enemyHand);
            parentGameObjectGroup.Add("CardsInHand_Enemy", cardsInHand_Enemy);

            Dictionary<string, GameObject> moreInfoCard = new Dictionary<string, GameObject>();
            moreInfoCard.Add("root", rootCanvas);
            parentGameObjectGroup.Add("moreInfoCard", moreInfoCard);

            GameManager.createObj(parentGameObjectGroup);
        }

        private void scaleCalculation()
        {
            // Screen.height is an int, so the division truncates before the conversion to float:
            // 1081 gives 540.
            float halfHeight = Screen.height / 2;

            //hero
            float heroAvatarSide = ClientMetadata.marginRight * 5;

            // Hand width is the screen width minus the avatar offset and the margin, so a
            // 1920-wide screen gives 1920 − 300 − 50 = 1570; the hand height is fixed at 112.
            float width = Screen.width - ClientMetadata.distanceToHeroAvatar - ClientMetadata.marginRight;
            float height = 112;

            myHalf.GetComponent<RectTransform>().sizeDelta = new Vector2(0, halfHeight);
            Vector3 heroLocalPosition = myHero.transform.localPosition;
            // The avatar side is 50 × 5 = 250, so my hero moves right and up by 125.
            myHero.transform.localPosition = new Vector3(heroLocalPosition.x + heroAvatarSide / 2, heroLocalPosition.y + heroAvatarSide / 2, heroLocalPosition.z);

            //hand
            myHand.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            Vector3 localPosition = myHand.transform.localPosition;
            // Moves the hand left by half its width plus the margin and up by half its height;
            // with a width of 1570 that is 835 left and 56 up.
            myHand.transform.localPosition = new Vector3(localPosition.x - width / 2 - ClientMetadata.marginRight, localPosition.y + height / 2, localPosition.z);


            //hero2
            enemyHalf.GetComponent<RectTransform>().sizeDelta = new Vector2(0, halfHeight);
            // Unlike my half, the enemy half also gets a world position, which puts it at the
            // screen's vertical middle.
            enemyHalf.GetComponent<RectTransform>().position = new Vector3(0, halfHeight, 0);
            Vector3 enemyHeroLocalPosition = enemyHero.transform.localPosition;
            // The enemy hero moves right by 125 but down instead of up, mirroring my hero.
            enemyHero.transform.localPosition = new Vector3(enemyHeroLocalPosition.x + heroAvatarSide / 2, enemyHeroLocalPosition.y - heroAvatarSide / 2, enemyHeroLocalPosition.z);

            //hand2
            enemyHand.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            Vector3 enemyHandLocalPosition = enemyHand.transform.localPosition;
            // Mirrors my hand: same size and left shift, but moved down by half its height.
            enemyHand.transform.localPosition = new Vector3(enemyHandLocalPosition.x - width / 2 - ClientMetadata.marginRight, enemyHandLocalPosition.y - height / 2, enemyHandLocalPosition.z);
        }

        private void OnApplicationQuit()
        {
            // Quitting closes the socket through the static API wrapper.
            API.CloseWebSocket();
        }
    }
}

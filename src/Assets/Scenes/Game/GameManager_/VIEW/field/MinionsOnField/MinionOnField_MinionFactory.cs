/*
 * Fills an instantiated minion figure from a MinionOnFieldStruct. It names the figure, sets the
 * avatar material and attaches the behaviour script to the picture and sleep children. Sleep is
 * shown only for inactive minions, and damage and health are written as text, each hidden when
 * negative.
 */
using System;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField
{
    public class MinionOnField_MinionFactory
    {
        public void fill(GameObject minionObj, string id, MinionOnFieldStruct minionOnFieldStruct)
        {
            minionObj.name = id;


            string minionSkin = minionOnFieldStruct.avatarName;

            // An empty avatar name gives a null material instead of a Resources load.
            string path = string.IsNullOrEmpty(minionSkin) ? null : String.Format("Materials/Decks/Avatar/{0}", minionSkin);

            minionObj.transform.Find("picture").gameObject.AddComponent(minionOnFieldStruct.scriptBEHAVIOR);
            minionObj.transform.Find("picture").gameObject.GetComponent<Renderer>().material = path == null ? null : Resources.Load<Material>(path);


            minionObj.transform.Find("sleep").gameObject.AddComponent(minionOnFieldStruct.scriptBEHAVIOR);
            minionObj.transform.Find("sleep").gameObject.SetActive(!minionOnFieldStruct.isActive);


            int damage = minionOnFieldStruct.damage;
            // Any negative damage hides the label, while 0 is still shown as text; health below
            // follows the same rule.
            if (damage < 0)
                minionObj.transform.Find("damage").gameObject.SetActive(false);
            else
                minionObj.transform.Find("damage").gameObject.GetComponent<TextMesh>().text = damage.ToString();


            int life = minionOnFieldStruct.health;
            if (life < 0)
                minionObj.transform.Find("health").gameObject.SetActive(false);
            else
                minionObj.transform.Find("health").gameObject.GetComponent<TextMesh>().text = life.ToString();
        }
    }
}

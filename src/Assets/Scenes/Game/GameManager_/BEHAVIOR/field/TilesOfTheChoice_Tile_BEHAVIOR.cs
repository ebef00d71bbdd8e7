/*
 * On click, asks GameManager to move a minion to this tile. The tile index is the text after the
 * first '~' in the object name, so "x~3" gives 3. The parent name's Type picks camp, portal or
 * none.
 */
using AURORS_kernel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scenes.Game.GameManager_.BEHAVIOR.field {
    public class TilesOfTheChoice_Tile_BEHAVIOR : MonoBehaviour {
        private void OnMouseDown() {
            int locationIndex = Convert.ToInt32(this.name.Split('~')[1]);

            Dictionary<string, string> idInfo = ID.getIdInfo(this.transform.parent.name);
            string locationOfTile = idInfo["Type"];
            GameManager.moveMinion(
                locationOfTile=="camp" ? ENTITY_ON_FIELD_LOCATION_TYPE.camp :
                locationOfTile=="portal" ?  ENTITY_ON_FIELD_LOCATION_TYPE.portal: ENTITY_ON_FIELD_LOCATION_TYPE.none,
                locationIndex);
        }
    }
}

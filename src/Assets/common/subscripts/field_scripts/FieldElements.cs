/*
 * Spawns and removes the board's selection tiles and portal area as children of a root object,
 * using prefabs taken by key from a dictionary. showTiles adds one tile copy at the portal and
 * optionally one at the camp, tracking this with hasMyTiles so repeat calls add nothing.
 * hidingTiles finds those copies by their generated names and destroys them. The portal area is
 * shown and hidden separately, by the fixed name "portalArea".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AURORS_kernel;

class FieldElements : MonoBehaviour
{
    private GameObject rootContainer;
    private GameObject tilesOfTheChoice;
    private GameObject portalArea;
    /// <summary>
    /// True while tile copies exist; it blocks showTiles until hidingTiles clears it.
    /// </summary>
    private bool hasMyTiles;

    public FieldElements(Dictionary<string, GameObject> prefabs)
    {
        rootContainer = (prefabs.ContainsKey("root")) ? prefabs["root"] : null;
        tilesOfTheChoice = (prefabs.ContainsKey("tilesOfTheChoice")) ? prefabs["tilesOfTheChoice"] : null;
        portalArea = (prefabs.ContainsKey("portalArea")) ? prefabs["portalArea"] : null;
        hasMyTiles = false;

    }

    /// <summary>
    /// The position is given in world coordinates; SetParent keeps the world position by default,
    /// so the copy stays where it was spawned after parenting.
    /// </summary>
    public void showTiles(bool needRenderTilesInCamp)
    {
        if (hasMyTiles) { return; }
        hasMyTiles = true;

        Vector3 tilesOfTheChoicePortalPosition = new Vector3(6.65f, 0.02f, 1.9f);
        GameObject newObjPortal = UnityEngine.Object.Instantiate(tilesOfTheChoice, tilesOfTheChoicePortalPosition, Quaternion.identity);
        newObjPortal.transform.SetParent(rootContainer.transform);
        // hidingTiles rebuilds this same name with ID.getNewId to find the copy, so both calls
        // must produce the same string for the same arguments.
        newObjPortal.name = ID.getNewId("portal", tilesOfTheChoice.name);

        if (!needRenderTilesInCamp) { return; }

        Vector3 tilesOfTheChoiceCampPosition = new Vector3(6.65f, 0.02f, 4.7f);
        GameObject newObjCamp = UnityEngine.Object.Instantiate(tilesOfTheChoice, tilesOfTheChoiceCampPosition, Quaternion.identity);
        newObjCamp.transform.SetParent(rootContainer.transform);
        newObjCamp.name = ID.getNewId("camp", tilesOfTheChoice.name);
    }

    /// <summary>
    /// Resets the flag so the next showTiles call can spawn the tiles again.
    /// </summary>
    public void hidingTiles()
    {
        UnityEngine.Object.Destroy(GameObject.Find(ID.getNewId("portal", tilesOfTheChoice.name)));
        UnityEngine.Object.Destroy(GameObject.Find(ID.getNewId("camp", tilesOfTheChoice.name)));
        hasMyTiles = false;
    }

    /// <summary>
    /// There is no guard here, so each call adds another child named "portalArea".
    /// </summary>
    public void showPortalArea()
    {
        Vector3 positionFieldPortalArea = new Vector3(7.9f, 0.02f, 0f);
        GameObject fieldPortalArea = UnityEngine.Object.Instantiate(portalArea, positionFieldPortalArea, Quaternion.identity);
        fieldPortalArea.name = "portalArea";
        fieldPortalArea.transform.SetParent(rootContainer.transform);
    }

    public void hidingPortalArea()
    {
        // Transform.Find looks only at direct children and returns the first match, so one call
        // removes at most one portal area.
        Transform portalAreaTransform = rootContainer.transform.Find("portalArea");
        if (portalAreaTransform != null)
        {
            UnityEngine.Object.Destroy(portalAreaTransform.gameObject);
        }
        
    }
}

/*
 * When the object wakes, it shows the win or lose form that matches the result stored in
 * ClientMetadata. Any other result leaves both forms hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AURORS_kernel;

public class EndMatch_root : MonoBehaviour
{
    public GameObject winForm;
    public GameObject loseForm;
   
    void Awake()
    {
        // Both forms start hidden, so at most one of them can end up visible.
        winForm.SetActive(false);
        loseForm.SetActive(false);

        MatchEndType form = ClientMetadata.matchEndWindow;

        if (form == MatchEndType.victory)
        {
            winForm.SetActive(true);
        }
        else if (form == MatchEndType.defeat)
        {
            loseForm.SetActive(true);
        }
    }
}

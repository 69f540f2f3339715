// Replacement for the EMOpenCloseMotion menu-motion asset, not the asset itself: written from its
// callers, with no motion. Open makes its panel's CanvasGroup interactable and Close makes it not;
// the flag is taken, and the callers all pass false.
using UnityEngine;

public class EMOpenCloseMotion : MonoBehaviour
{
    public void Open(bool instant)
    {
        GetComponent<CanvasGroup>().interactable = true;
    }

    public void Close(bool instant)
    {
        GetComponent<CanvasGroup>().interactable = false;
    }
}

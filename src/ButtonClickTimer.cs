using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickTimer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Locks the button for good; nothing here re-enables it.
    /// </summary>
    public void ClickButtonNever(Button btt)
    {
        btt.interactable = false;

    }

    public void ClickButtonTimer(Button btt)
    {
        btt.interactable = false;

        // The coroutine stops if this GameObject is deactivated or destroyed, which leaves the
        // button locked.
        StartCoroutine(WaitToClick(btt));

    }
    IEnumerator WaitToClick(Button bttAux)
    {
        yield return new WaitForSeconds(1.8f);

        bttAux.interactable = true;

    }


}

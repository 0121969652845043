/*
 * Disables the toggle, then a coroutine re-enables it three seconds later, so the toggle does not
 * respond during that window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class interactable_toggle : MonoBehaviour
{
    public Toggle toggle;
    public void interractable_off()
    {
        toggle.interactable = false ;
        StartCoroutine("delais");
    }
    IEnumerator delais()
    {
        yield return new WaitForSeconds(3f);
        toggle.interactable = true ;
    }
}

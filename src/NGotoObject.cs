/*
 * Switches between navigation pages on click by choosing one page to show and one to hide. The
 * shown page animates in, the hidden one fades out, and the shown page becomes
 * NavigationManager.current. It is linked back to the hidden page so that a button with empty keys
 * can return to it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class NGotoObject : MonoBehaviour , IPointerClickHandler {


    public string todisable;
    public string togo;

    public void OnPointerClick(PointerEventData eventData) {
        AssetManager.playSound("Click");

        NavigationObject tog;
        NavigationObject tod;

        // Both keys empty means go back: the previous page is shown and the current one becomes
        // its previous, so pressing back again returns.
        if(todisable==string.Empty && togo == string.Empty) {
            tod = NavigationManager.current;
            tog = NavigationManager.current ? NavigationManager.current.previous : null;
            if(NavigationManager.current && NavigationManager.current.previous) {
                NavigationManager.current.previous.previous = NavigationManager.current;
                NavigationManager.current = NavigationManager.current.previous;
            }
        }
        else {
            tog = NavigationManager.Get(togo);
            // An empty todisable hides the page this button sits on, while "current" hides
            // whichever page is current.
            if(todisable == string.Empty) {
                tod = gameObject.GetComponent<NavigationObject>();
            }
            else if(todisable == "current") {
                tod = NavigationManager.current;
            }
            else {
                tod = NavigationManager.Get(todisable);
            }
        }


        if(tog) {
            tog.gameObject.SetActive(true);
            tog.Animate();
        }
        // This is assigned even when no target page was found, leaving current null.
        NavigationManager.current = tog;
        if(tod) {
            tod.Fade();
        }

        if(tog) {
            tog.previous = tod;
        }

        if(tog)
            StarterCam.SetCam(tog.key);
    }
}

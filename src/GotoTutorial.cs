/*
 * A one-shot trigger that hides the game and control pages, then after 0.2 seconds stops the game
 * and opens Intro2; OnEnable re-arms its collider.
 */
using UnityEngine;

public class GotoTutorial : MonoBehaviour
{
    private void OnEnable()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        GetComponent<BoxCollider2D>().enabled = false;
        PageManager.Instance.ControlPage.Hide();
        PageManager.Instance.GamePage.Hide();

        // Invoke looks the method up by name, so renaming it means changing this string.
        Invoke("DelayShowTutorial", 0.2f);
    }

    void DelayShowTutorial()
    {
        GameController.Instance.StopGame();
        PageManager.Instance.Intro2.gameObject.SetActive(true);
    }
}

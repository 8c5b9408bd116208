/*
 * Marks a respawn point: the first collider to touch it plays "Active" and passes this position to
 * the player as the checkpoint, and enabling it again restores "Normal" and the collider.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{

    public bool IsActive;

    public virtual void OnEnable()
    {
		IsActive = false;
        GetComponent<Animator>().Play("Normal");
        GetComponent<Collider2D>().enabled = true;
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
	{
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().Play("Active");
		GetComponent<Collider2D>().enabled = false;
		Player.Instance.SetCheckPointPosition (transform.position);
	}

   
}

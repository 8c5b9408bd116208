/*
 * Returns a pooled effect to EffectManager's SpawnPool LiveTime seconds after each activation.
 */
using UnityEngine;

public class EffectPool : MonoBehaviour
{
	public float LiveTime;
	public bool IsSetParent;
	private void OnEnable()
	{
		Invoke("RemoveObjectFromScene", LiveTime);
	}

	/// <summary>
	/// Start runs only once per object, so reparenting under EffectManager happens only on first
	/// activation.
	/// </summary>
	private void Start()
	{
		if (IsSetParent)
		{
			transform.SetParent(EffectManager.Instance.transform);
		}
	}

	/// <summary>
	/// Cancelling the timer here stops a pending despawn from carrying over into the object's next
	/// use from the pool.
	/// </summary>
	private void OnDisable()
	{
		CancelInvoke("RemoveObjectFromScene");
	}
	
	private void RemoveObjectFromScene()
	{
		EffectManager.Instance.Spawner.Despawn(transform);
	}
}

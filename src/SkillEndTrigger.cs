/*
 * Activates three objects one after another, _delay seconds apart, each time this object is
 * enabled. For example, with a 0.1 s delay they turn on at 0 s, 0.1 s and 0.2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillEndTrigger : MonoBehaviour
{
    [SerializeField] private List<GameObject> _triggerObjs;
    [SerializeField] private float _delay;

    private WaitForSeconds _wait;

    private void Awake()
    {
        // Created once from _delay, so later changes to _delay have no effect on the timing.
        _wait = new WaitForSeconds(_delay);
    }

    private void OnEnable()
    {
        for (int i = 0; i < _triggerObjs.Count; i++)
        {
            // All entries are switched off first, so each enable replays the sequence from the
            // start.
            _triggerObjs[i].SetActive(false);
        }
        StartCoroutine(Run());
    }

    private void OnDisable()
    {
        // Stops the sequence so a quick disable and re-enable does not leave two runs overlapping.
        StopAllCoroutines();
    }

    private IEnumerator Run()
    {
        // Uses exactly entries 0 to 2, so the list needs at least three objects; any further
        // entries stay off.
        _triggerObjs[0].SetActive(true);
        yield return _wait;
        _triggerObjs[1].SetActive(true);
        yield return _wait;
        _triggerObjs[2].SetActive(true);
    }
}

/*
 * Drives an intro Animator: each enable restarts the "Start" state with State 0, and each left
 * click raises State by one.
 */
using UnityEngine;

public class Intro2 : MonoBehaviour
{

    private Animator _ani;
    void Awake()
    {
        _ani = GetComponent<Animator>();
    }

    void OnEnable()
    {
        _ani.SetInteger("State", 0);
        _ani.Play("Start");
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _ani.SetInteger("State", _ani.GetInteger("State") + 1);
        }
    }
}

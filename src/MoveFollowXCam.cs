/*
 * Each frame, copies the main camera's x onto this object and keeps the y and z it had at Start.
 * It can also show one Follows entry by index and hide the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveFollowXCam : MonoBehaviour
{
    private Vector3 _position;
    private Transform _trans;
    private Transform _cam;

    public List<GameObject> Follows;
    void Start()
    {
        _position = transform.position;
        _trans = transform;
        _cam = Camera.main.transform;
    }

    void Update()
    {
        _position.x = _cam.position.x;
        _trans.position = _position;
    }

    /// <summary>
    /// Every entry is hidden first, so an out-of-range index throws only after the whole list has
    /// gone inactive.
    /// </summary>
    public void UpdateBackgroundFollow(int index)
    {
        foreach (var follow in Follows)
        {
            follow.SetActive(false);
        }

        Follows[index].SetActive(true);
    }
}

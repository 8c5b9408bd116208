/*
 * Moves a flying enemy in timed bursts. While its countdown is non-negative it wanders toward
 * random points near the player's x. Once the countdown runs out it stops, faces the player and
 * raises OnMoveComplete. ResetMove starts a new 3 s burst, and the owning controller's State flags
 * pause it entirely during attacks or hits.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class EnemyFly : FlyBase
{
    public Action OnMoveComplete;
    public Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries Camera2DNumeric;

    public bool IsMoving;

    public bool CanRandomTargetPos;

    public Vector3 TargetPos;
    public float RangAttack = 2;
    public float ViewDistance = 10;
    public float MinDistance = 1;
    public float MaxDistance = 4;

    public EnemyController Controller;
    [HideInInspector]
    public Transform PlayerTrans;
    [Header("Layer check", order = 1)]
    public LayerMask PlayerMask;


    Vector2 _raycastPointToCheckHold;

    RaycastHit2D _holdHitStorage;
    float _checkDownDistance = 0.1f;

    bool _seePlayer;
    Vector3 _newPosition;
    bool _isMoving;


    float _countTimeMoving=0;

    Transform _trans;



    public override void Start()
    {
        _trans = transform;




        base.Start();
        PlayerTrans = Player.Instance.transform;
        Controller = GetComponent<EnemyController>();
        Camera2DNumeric = Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries>();


    }

    public void Update()
    {
      

        // Returning here also freezes the countdown, so time spent attacking or taking a hit
        // doesn't count toward the burst.
        if (Controller.State.IsAttaking || Controller.State.IsTakeHit)
            return;

        if (_countTimeMoving >= 0)
        {
            if (CanRandomTargetPos)
            {
                CanRandomTargetPos = false;
                // The target x lies within 3 units of the player on either side, at the enemy's
                // current height.
                TargetPos = new Vector3(UnityEngine.Random.Range(PlayerTrans.position.x - 3, PlayerTrans.position.x + 3), _trans.position.y, 0);

                // Xử lý flip sprite
                if (TargetPos.x < _trans.position.x)
                {
                    SetFacingLeft();
                }
                else
                {
                    SetFacingRight();
                }
            }

            // Moves at 3 units per second, and a new target is chosen on the frame after x comes
            // within 0.01 of the current one.
            _trans.position = Vector2.MoveTowards(_trans.position, TargetPos, Time.deltaTime * 3);

            if (Mathf.Abs(_trans.position.x - TargetPos.x) <= 0.01f)
            {
                CanRandomTargetPos = true;
            }
        }
        else
        {

            _trans.DOKill();
            CanRandomTargetPos = true;

            if (PlayerTrans.position.x < _trans.position.x)
            {
                SetFacingLeft();
            }
            else
            {
                SetFacingRight();
            }

            // This branch repeats every frame until ResetMove refills the countdown or a State
            // flag stops Update, so handlers must tolerate repeated calls.
            if (OnMoveComplete != null)
            {
                OnMoveComplete();
            }
        }

        // Starting from 0, the first frame wanders and the next one already raises OnMoveComplete,
        // unless ResetMove ran first.
        _countTimeMoving -= Time.deltaTime;
    }


    public void ResetMove()
    {
        _trans.DOKill();
        CanRandomTargetPos = true;
        _countTimeMoving = 3;
        Controller.Ani.SetRunState();
    }
}

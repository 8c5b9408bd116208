/*
 * Shows an enemy health bar. The front bar jumps straight to the new fraction while a trailing bar
 * eases toward it, and the whole bar hides one second after the last update.
 */
using UnityEngine;

public class EnemyHpBar : MonoBehaviour
{
    private bool _isRunning;

    [SerializeField] private Transform _progressTrans;
    [SerializeField] private Transform _progressTransDelay;

    private Vector3 _scale;
    private Vector3 _scaleDelay;
    
    private float _countTime;

    private void Awake()
    {
        _scale = _progressTrans.localScale;
        _scaleDelay = _progressTransDelay.localScale;
    }

    public void UpdateProgress(float value)
    {
        gameObject.SetActive(true);
        // Each update restarts the one-second visibility countdown.
        _countTime = 1f;
        _scale.x = value;
        _progressTrans.localScale = _scale;
        _isRunning = true;
    }

    private void Update()
    {
        if (_isRunning)
        {
            // At 60 fps the factor is about 0.133, so easing from 1.0 toward 0.5 moves the
            // trailing bar to about 0.93 in one frame.
            _scaleDelay.x = Mathf.Lerp(_scaleDelay.x , _scale.x , Time.deltaTime * 8);
            _progressTransDelay.localScale = _scaleDelay;
            // Once within 0.01 of the target, the trailing bar snaps to the exact scale and easing
            // stops.
            if (Mathf.Abs(_scale.x - _scaleDelay.x) < 0.01f)
            {
                _isRunning = false;
                _progressTransDelay.localScale = _scale;
            }
        }

        // The countdown runs every frame, whether or not easing is still going.
        _countTime -= Time.deltaTime;
        if (_countTime < 0f)
        {
            gameObject.SetActive(false);
        }
    }
}

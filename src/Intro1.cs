/*
 * Plays a click-advanced sequence of animator states named 0 up to _numAnim, then ends by a path
 * chosen by _type. Each click maps the current state, including its -1 variant, to its step number
 * and plays the next one. End, called directly or by the skip button, either starts a tutorial
 * game, opens Intro3 or shows ZonePage, destroying this object in each of those cases.
 */
using UnityEngine;
using UnityEngine.UI;

public class Intro1 : MonoBehaviour
{
    [SerializeField] private int _type;
    
    [SerializeField] private bool _canNext;

    private Animator _ani;
    private int _aniIndex;

    [SerializeField] private int _numAnim = 4;
    
    private void Awake()
    {
        _ani = GetComponent<Animator>();
    }

    void OnEnable()
    {
        _aniIndex = 0;
        _ani.Play(_aniIndex.ToString());
    }
    
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Re-reads the step from the animator rather than trusting the stored index; in state
            // 2-1 this gives 2, so state 3 plays next.
            _aniIndex = GetCurrentPlayingAnimationClip();
            Debug.Log(_aniIndex);
            
            if (_aniIndex < _numAnim)
            {
                _aniIndex++;
            
                _ani.Play(_aniIndex.ToString());
                Debug.Log("Play " + _aniIndex);
            }
        }
    }

    public int GetCurrentPlayingAnimationClip()
    {
        AnimatorStateInfo state = _ani.GetCurrentAnimatorStateInfo(0);
        
        if (state.IsName("1") || state.IsName("1-1"))
        {
            return 1;
        }
        
        if (state.IsName("2") || state.IsName("2-1"))
        {
            return 2;
        }
        
        if (state.IsName("3") || state.IsName("3-1"))
        {
            return 3;
        }
        
        if (state.IsName("4") || state.IsName("4-1"))
        {
            return 4;
        }

        // Any other state, including 0, counts as step 0, so a click then plays 1.
        return 0;
    }

    public void EndAnimation()
    {
        _canNext = true;
    }

    public void End()
    {
        _canNext = true;

        if (_type == 1)
        {
            // Destroy is deferred to the end of the frame, so the lines after it still run.
            Destroy(gameObject);
            GameController.Zone = 2;
            GameController.Level = -1;
            GameController.Instance.StartGame(false);
        }
        else if (_type == 2)
        {
            Destroy(gameObject);
            
            PageManager.Instance.Intro3.gameObject.SetActive(true);
        }
        
        else if (_type == 3)
        {
            GameData.FinishTutorial = true;
            PageManager.Instance.ZonePage.Show();
            Destroy(gameObject);
        }
        
        else if (_type == 4)
        {
            PageManager.Instance.ZonePage.Show();
            Destroy(gameObject);
        }
    }
    public void OnButtonSkipClick()
    {
        End();
    }
}

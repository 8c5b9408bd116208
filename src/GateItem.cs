/*
 * Shows one level gate on the zone map and forwards clicks to ZonePage. Its gate and zone numbers
 * come from its place in the hierarchy, and UpdateState reads the saved GateState for them to
 * style it locked or unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GateItem : MonoBehaviour
{
    public Transform Button;
    public int GateIndex;
    public int ZoneIndex;
    public Image ImgBg;
    public Text TxtLevel;
    public RectTransform Connect;

    void Start()
    {
        GateIndex = transform.GetSiblingIndex();
        // The zone is the sibling index of the great-grandparent, so the gate must sit three
        // levels below its zone's object.
        ZoneIndex = transform.parent.parent.parent.GetSiblingIndex();
        
        UpdateState();
    }
    
    public void UpdateState()
    {
        int lockState = GameData.Instance.ZonePageDt.ZoneData[ZoneIndex].Gates[GateIndex].GateState;

        // State 0 is locked; states 1 and 2 both show as unlocked.
        if (lockState == 0)
        {
            SetLockState();
        }
        
        else if (lockState == 1)
        {
            SetUnlockState();
        }
        
        else if (lockState == 2)
        {
            SetUnlockState();
        }
    }

    public void OnGateClick()
    {
        PageManager.Instance.ZonePage.OnGateClick(this);
    }

    public void SelectGate()
    {
        ImgBg.sprite = PageManager.Instance.ZonePage.GateItemSelectSprite;
        TxtLevel.color = PageManager.Instance.ZonePage.GateItemSelectColor;
    }
    
    public void DeselectGate()
    {
        ImgBg.sprite = PageManager.Instance.ZonePage.GateItemDeselectSprite;
        TxtLevel.color = PageManager.Instance.ZonePage.GateItemDeselectColor;
    }

    public void SetLockState()
    {
        TxtLevel.text = string.Empty;
        ImgBg.color = PageManager.Instance.ZonePage.GateItemLockColor;
        Connect.GetComponent<Image>().color = ImgBg.color;
    }

    public void SetUnlockState()
    {
        ImgBg.color = Color.white;
        // The label is one-based: the first sibling shows 1.
        TxtLevel.text = (transform.GetSiblingIndex() + 1).ToString();
        // Expects a child named Lock, since Find returns null otherwise.
        Destroy(transform.Find("Lock").gameObject);
        TxtLevel.color = PageManager.Instance.ZonePage.GateItemDeselectColor;
        Connect.GetComponent<Image>().color = Color.white;
    }

    public void UpdateNextLevel()
    {
    }
}

using UnityEngine;
using UnityEngine.UI;

// A slot of the upgrade page; its Button calls OnClick.
public class UpgradeItem : MonoBehaviour
{
    public int Index;
    public Image Icon;

    public void OnClick()
    {
        UpgradePage.Instance.OnItemUpgradeClick(Index);
    }
}

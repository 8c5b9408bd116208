/// <summary>
/// Serializable record of armor and HP values, a soul amount and description text.
/// </summary>
[System.Serializable]
public class ArmorData
{
    public float Armor;
    public float Hp;
    public int Soul;
    public string Description;
}

/*
 * Serializable stats of one enemy at one level, read by index from GameData's enemy table.
 */
using System;

[Serializable]
public class EnemyDataInfor
{
    public float Hp;
    public float Damage1;
    public float Knockdown_P;
    public int Score;
    public int Soul_V1;
    public int Soul_X1;
    public int Soul_V2;
    public int Soul_X2;
}

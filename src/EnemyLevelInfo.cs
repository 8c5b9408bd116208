/*
 * Per-level stats of one enemy; EnemyBullet indexes Data by GameController.EnemyLevel.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class EnemyLevelInfo
{
    public List<EnemyDataInfor> Data;
}

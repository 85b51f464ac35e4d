/*
 * Loads the Monster table from Resources and answers per-level lookups of base HP, attack and
 * reward, which LoadLevelData scales by each row's ratios. Each getter scans every row except the
 * first and the final split element. It returns the value from the last row whose level matches,
 * or 0 when no row has that level.
 */
using UnityEngine;

public class LoadMonsterData : MonoBehaviour
{
    string[][] MonsterData;
    int MonsterLV=0,MonsterHP=1, MonsterATK=2, MonsterReward=3;

    void Awake()
    {
        TextAsset lineData = Resources.Load("Monster", typeof(TextAsset)) as TextAsset;
        string[] Line = lineData.text.Split('\n');
        MonsterData = new string[Line.Length][];
        for (int LineIndex = 0; LineIndex < Line.Length; LineIndex++)
        {
            MonsterData[LineIndex] = Line[LineIndex].Split(',');
        }
    }

    public int GetMonsterHP(int monsterLV)
    {
        int monsterHP = 0;
        // int.Parse runs on every scanned row, even after a match, so a non-numeric level cell in
        // any scanned row throws.
        for (int LineIndex = 1; LineIndex < MonsterData.Length - 1; LineIndex++)
        {
            if (monsterLV == int.Parse(MonsterData[LineIndex][MonsterLV]))
            {
                monsterHP = int.Parse(MonsterData[LineIndex][MonsterHP]);
            }
        }
        return monsterHP;
    }

    public int GetMonsterATK(int monsterLV)
    {
        int monsterATK = 0;
        for (int LineIndex = 1; LineIndex < MonsterData.Length - 1; LineIndex++)
        {
            if (monsterLV == int.Parse(MonsterData[LineIndex][MonsterLV]))
            {
                monsterATK = int.Parse(MonsterData[LineIndex][MonsterATK]);
            }
        }
        return monsterATK;
    }

    public int GetMonsterReward(int monsterLV)
    {
        int monsterReward = 0;
        for (int LineIndex = 1; LineIndex < MonsterData.Length - 1; LineIndex++)
        {
            if (monsterLV == int.Parse(MonsterData[LineIndex][MonsterLV]))
            {
                monsterReward = int.Parse(MonsterData[LineIndex][MonsterReward]);
            }
        }
        return monsterReward;
    }
}

/*
 * Asset that stores a list of recorded scores for each level id, created from the
 * GameData/LevelDataTime menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "GameData/LevelDataTime")]
public class LevelDataTime : ScriptableObject
{
    [SerializeField]
    public List<DataTime> dataTime = new List<DataTime>();

    public void AddScore(int id, int score)
    {
        bool isToAdd = false;
        for (int i = 0; i < dataTime.Count; i++)
        {
            if (dataTime[i].id == id)
            {
                if (score > 0)
                {
                    dataTime[i].scoreList.Add(score);
                }
                isToAdd = true;
            }
        }
        // If no entry has this id, one is appended and the call repeats, which then finds it. For
        // example, AddScore(3, 0) on an empty list creates an entry for id 3 with no scores,
        // because only positive scores are stored.
        if (!isToAdd)
        {
            DataTime d = new DataTime();
            d.id = id;
            dataTime.Add(d);
            AddScore(id, score);
        }
    }
}

[System.Serializable]
public class DataTime
{
    public int id;
    public List<int> scoreList = new List<int>();
}

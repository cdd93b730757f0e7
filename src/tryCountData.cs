/*
 * Asset that reloads saved try counts for levels 0 to 80 from PlayerPrefs whenever it is
 * validated, using 0 for any missing entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu]
public class tryCountData : ScriptableObject 
{
    [Range(0,3)]
    public int Update;

    public List<int> tryCount = new List<int>();

    void Start()
    {
    }

    void OnValidate()
    {
        tryCount.Clear();

        for (int i = 0; i < 81; i++)
        {
            tryCount.Add(PlayerPrefs.GetInt("TryCount_Level_" + i, 0));
        }
    }
}

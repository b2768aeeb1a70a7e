/*
 * Debug component that logs its inspector-set game mode and level type on start, as numbers and as
 * names.
 */
using UnityEngine;

public class TestBrain : MonoBehaviour
{
    public GameMode gameMode;
    public LevelType levelType;
    void Start()
    {
        Debug.LogError((int)gameMode + "" + (int)levelType);
        Debug.Log(gameMode.ToString());
        Debug.Log(levelType.ToString());
    }

    void Update()
    {

    }
}

// Stand-in for the promoted-game slot of the publisher's SDK (HKeyGameItem, HKeyGameData): only the
// members this game calls; not the SDK's code. It shows the promoted game's name.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A promoted game: its name.
/// </summary>
[System.Serializable]
public class HKeyGameData
{
    public string name;
}

public class HKeyGameItem : MonoBehaviour
{
    public Text nameText;

    public void Init(HKeyGameData data)
    {
        if (nameText != null)
        {
            nameText.text = data != null ? data.name : string.Empty;
        }
    }
}

// Stand-in for the promoted-game slot of the publisher's SDK (HKeyGameItem, HKeyGameData): only the
// members this game calls; not the SDK's code. It keeps the promoted game and shows its name.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A promoted game: its name and its store address.
/// </summary>
[System.Serializable]
public class HKeyGameData
{
    public string name;
    public string url;
}

public class HKeyGameItem : MonoBehaviour
{
    public Text nameText;

    private HKeyGameData data;

    public HKeyGameData Data
    {
        get { return data; }
    }

    public void Init(HKeyGameData data)
    {
        this.data = data;
        if (nameText != null)
        {
            nameText.text = data != null ? data.name : string.Empty;
        }
    }
}

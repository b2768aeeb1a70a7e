/*
 * Shows a given number of shapes chosen from the child sub-items found under this object.
 * UpdateItem hides every slot, then reveals `count` distinct slots picked at random. Each slot
 * gets its sprite and colour from the owning LevelShapeCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelShapeCountItem : MonoBehaviour
{
    LevelShapeCountSubItem[] itemArray;

    public int shapeCount = 1;
    private LevelShapeCount lsc;
    List<LevelShapeCountSubItem> showSubItemsList = new List<LevelShapeCountSubItem>();

    // Start is called before the first frame update
    void Start()
    {
        if (itemArray == null)
        {
            itemArray = GetComponentsInChildren<LevelShapeCountSubItem>(true);
        }
    }

    public void UpdateItem(int count, LevelShapeCount _lsc)
    {
        // lsc is stored before hiding, because HideAllSubItem passes it to each sub-item's Init,
        // and Init reads random sprites and colours from it.
        lsc = _lsc;
        showSubItemsList.Clear();
        HideAllSubItem();

        shapeCount = count;

        // `count` must not exceed the number of child sub-items, because each iteration needs a
        // slot that is not yet shown.
        for(int i = 0; i < shapeCount; i++)
        {
            AddRandomSubItem();
        }
    }

    private void AddRandomSubItem()
    {
        if (itemArray == null)
        {
            itemArray = GetComponentsInChildren<LevelShapeCountSubItem>(true);
        }

        LevelShapeCountSubItem shapeItem = null;

        int itemSum = itemArray.Length;
        // Draws a random slot. If it is already shown, the method calls itself again until it
        // finds an unused one, so repeated picks are possible but duplicates never get shown.
        int randomIndex = UnityEngine.Random.Range(0, itemSum);
        shapeItem = itemArray[randomIndex];
        if(showSubItemsList.Contains(shapeItem))
        {
            AddRandomSubItem();
            return;
        }
        
        shapeItem.Init(true, lsc);
        showSubItemsList.Add(shapeItem);
    }

    private void HideAllSubItem()
    {
        if (itemArray == null)
        {
            itemArray = GetComponentsInChildren<LevelShapeCountSubItem>(true);
        }
        
        int count = itemArray.Length;
        for(int i = 0; i < count; i++)
        {
            itemArray[i].Init(false, lsc);
        }
    }
}

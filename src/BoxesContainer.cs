/*
 * Singleton that reads the box table and keys each row's BoxData by box type.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxesContainer : ContentContainer
{
    private static BoxesContainer instance;
    private Dictionary<BoxType, BoxData> boxes;

    private BoxesContainer()
    {
        contentName = "boxes_parameters";
        boxes = new Dictionary<BoxType, BoxData>();
    }

    public static BoxesContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BoxesContainer();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        for (int i = 1; i < lines.Length; i++)
        {
            // Empty cells are dropped before BoxData.Load indexes the row, so its fragment
            // positions count only non-empty cells.
            string[] data = lines[i].Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

            BoxData box = new BoxData();
            box.Load(data);
            // Data row i becomes BoxType i - 1, so the rows must appear in the enum's order.
            boxes.Add((BoxType)(i - 1), box);
        }
    }

    public BoxData GetBox(BoxType type)
    {
        return boxes[type];
    }
}

/*
 * Goal of extinguishing a number of burning boxes, reported to the mission component beside it
 * once the caller's count reaches the target. setCount sets the target and writes the description,
 * and save and load keep num and max under keys suffixed with the mission id.
 */
using System;
using UnityEngine;
using global::Boo.Lang.Runtime;

[System.Serializable]
public class extingushBoxes : MonoBehaviour
{
    public int num;
    public int max;
    public bool completed;

    public extingushBoxes()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void extinguish(int extinguishedCount)
    {
        if (completed)
            return;
        // extinguishedCount is a running total, not an increment, so num follows the caller's latest count.
        num = extinguishedCount;
        if (num >= max)
        {
            this.SendMessage("complete");
            completed = true;
        }
    }

    public virtual void setCount(float c)
    {
        // c 2 gives floor(2.9) = 2, plus 1, so max 3; the added 1 keeps the target at least 1 for
        // c of zero or more.
        max = Mathf.FloorToInt(c * 1.45f) + 1;
        setDesc();
    }

    public virtual void setDesc()
    {
        string s = null;
        // No remaining count is shown and extinguish never rebuilds the text, so it stays as
        // setCount left it; other languages send null.
        if (system.language == "English")
            s = "Extinguish " + max + " burning boxes.";
        else if (system.language == "Japanese")
            s = string.Empty + (max) + "個以上の燃えている箱を消化せよ。";
        this.SendMessage("setDescription", s);
    }

    public virtual void reset()
    {
        num = 0;
        completed = false;
    }

    public virtual void save()
    {
        system.save(num, "num" + ((mission)GetComponent(typeof(mission))).id);
        system.save(max, "max" + ((mission)GetComponent(typeof(mission))).id);
    }

    public virtual void load()
    {
        if (system.check("num" + ((mission)GetComponent(typeof(mission))).id))
        {
            num = RuntimeServices.UnboxInt32(system.read("num" + ((mission)GetComponent(typeof(mission))).id));
            max = RuntimeServices.UnboxInt32(system.read("max" + ((mission)GetComponent(typeof(mission))).id));
        }
    }
}

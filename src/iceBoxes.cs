/*
 * Goal of having a number of boxes frozen at once, with a static iceBoxesOn flag shared by every
 * instance and by any code that reads iceBoxes.iceBoxesOn. activate and deactivate set the flag,
 * completion clears it, and save and load keep num, max and the flag under keys suffixed with the
 * mission id.
 */
using System;
using UnityEngine;
using global::Boo.Lang.Runtime;

[System.Serializable]
public class iceBoxes : MonoBehaviour
{
    [System.NonSerialized]
    public static bool iceBoxesOn;
    public int num;
    public int max;
    public bool completed;

    public iceBoxes()
    {
    }

    public virtual void checkIce(int frozenCount)
    {
        if (completed)
            return;
        // frozenCount is the number frozen at this moment, so the goal needs max boxes frozen at the same
        // time.
        num = frozenCount;
        if (num >= max)
        {
            this.SendMessage("complete");
            completed = true;
            // Clears the shared flag as soon as the goal is met.
            iceBoxesOn = false;
        }
    }

    public virtual void setCount(float c)
    {
        // c 1.3 gives floor(2.6) = 2, plus 2, so max 4; c 0 still asks for 2 boxes.
        max = Mathf.FloorToInt(c * 2) + 2;
        setDesc();
    }

    public virtual void setDesc()
    {
        string s = null;
        if (system.language == "English")
            s = "Freeze " + max + " boxes at the same time.";
        else if (system.language == "Japanese")
            s = "箱を" + max + "個同時に凍らせよ。";
        this.SendMessage("setDescription", s);
    }

    public virtual void activate()
    {
        iceBoxesOn = true;
    }

    public virtual void deactivate()
    {
        iceBoxesOn = false;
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
        system.save(iceBoxesOn, "iceBoxes.iceBoxesOn" + ((mission)GetComponent(typeof(mission))).id);
    }

    public virtual void load()
    {
        if (system.check("num" + ((mission)GetComponent(typeof(mission))).id))
        {
            num = RuntimeServices.UnboxInt32(system.read("num" + ((mission)GetComponent(typeof(mission))).id));
            max = RuntimeServices.UnboxInt32(system.read("max" + ((mission)GetComponent(typeof(mission))).id));
            iceBoxesOn = RuntimeServices.UnboxBoolean(system.read("iceBoxes.iceBoxesOn" + ((mission)GetComponent(typeof(mission))).id));
        }
    }
}

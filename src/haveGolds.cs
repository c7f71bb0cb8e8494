/*
 * Goal of holding a number of silver crates in the incinerator at one time, reported to the
 * mission component beside it by SendMessage. golds takes the caller's current count rather than
 * adding to it, so num can fall as well as rise, and completion fires the first time it reaches
 * max.
 */
using System;
using UnityEngine;
using global::Boo.Lang.Runtime;

[System.Serializable]
public class haveGolds : MonoBehaviour
{
    public int num;
    public int max;
    public bool completed;

    public haveGolds()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void golds(int goldCount)
    {
        if (completed)
            return;
        num = goldCount;
        if (num >= max)
        {
            this.SendMessage("complete");
            completed = true;
        }
    }

    public virtual void setCount(float c)
    {
        // c 3 gives floor(4.35) = 4, plus 1, so max 5.
        max = Mathf.FloorToInt(c * 1.45f) + 1;
        setDesc();
    }

    public virtual void setDesc()
    {
        string s = null;
        if (system.language == "English")
        {
            s = "Keep " + max + " Silver Crates in the incinerator.";
            // golds does not call setDesc, so this remainder reflects num only as it stood when
            // setCount last ran.
            if (num > 0 && num < max)
                s = s + " " + (max - num) + " more to go.";
        }
        else if (system.language == "Japanese")
        {
            s = "銀色の箱を" + max + "個、焼却炉の中にキープせよ。";
            if (num > 0 && num < max)
                s = s + " " + "あと" + (max - num) + "個。";
        }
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
        // max is read only when a saved num exists, as save writes the two together.
        if (system.check("num" + ((mission)GetComponent(typeof(mission))).id))
        {
            num = RuntimeServices.UnboxInt32(system.read("num" + ((mission)GetComponent(typeof(mission))).id));
            max = RuntimeServices.UnboxInt32(system.read("max" + ((mission)GetComponent(typeof(mission))).id));
        }
    }
}

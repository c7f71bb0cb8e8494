/*
 * Counts CHAIN events in a single game toward a target and reports completion to the mission
 * component beside it by SendMessage. chain bumps num and refreshes the description, setCount sets
 * the target, and save and load keep num and max under keys suffixed with the mission id.
 */
using System;
using UnityEngine;
using global::Boo.Lang.Runtime;

[System.Serializable]
public class chainInGame : MonoBehaviour
{
    public int num;
    public int max;
    public bool completed;

    public chainInGame()
    {
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// The argument is ignored; each call counts as one chain.
    /// </summary>
    public virtual void chain(int c)
    {
        if (completed)
            return;
        num++;
        setDesc();
        if (num >= max)
        {
            this.SendMessage("complete");
            completed = true;
        }
    }

    public virtual void setCount(float c)
    {
        // No minimum is added: c 2 gives floor(4.9) = 4, while c below about 0.41 gives 0, which
        // the first chain already meets.
        max = Mathf.FloorToInt(c * 2.45f);
        setDesc();
    }

    public virtual void setDesc()
    {
        string s = null;
        if (system.language == "English")
        {
            if (max == 1)
                s = "Perform " + max + " CHAIN in one game.";
            else
                s = "Perform " + max + " CHAINs in one game.";
            // The remaining count shows only between the first chain and completion.
            if (num > 0 && num < max)
                s = s + " " + (max - num) + " left.";
        }
        else if (system.language == "Japanese")
        {
            s = "１ゲーム中に" + max + "回、CHAINを発生させよ。";
            if (num > 0 && num < max)
                s = s + " " + "あと" + (max - num) + "回";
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
        // The presence of the num key stands for both values, as save writes them together.
        if (system.check("num" + ((mission)GetComponent(typeof(mission))).id))
        {
            num = RuntimeServices.UnboxInt32(system.read("num" + ((mission)GetComponent(typeof(mission))).id));
            max = RuntimeServices.UnboxInt32(system.read("max" + ((mission)GetComponent(typeof(mission))).id));
        }
    }
}

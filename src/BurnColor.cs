/*
 * Tracks a per-game goal of destroying boxes of one color, living beside a mission component that
 * it reports to by SendMessage. setCount fixes the target and, by level, picks the color and the
 * mission icon; death counts each matching box and sends complete once num reaches max; setDesc
 * rebuilds the English or Japanese text after each change. save and load keep num, max and color
 * under keys suffixed with the mission id.
 */
using UnityEngine;
using global::Boo.Lang.Runtime;

[System.Serializable]
public class BurnColor : MonoBehaviour
{
    public string color;
    public int level;
    public int num;
    public int max;
    public bool completed;
    public float exp;
    public bool active;
    public Texture[] icons;

    public BurnColor()
    {
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Only an exact color string match counts, and once completed every call is ignored, so
    /// complete is sent at most once until reset.
    /// </summary>
    public virtual void death(string c)
    {
        if (completed)
            return;
        if (c == color)
        {
            num++;
            setDesc();
            if (num >= max)
            {
                this.SendMessage("complete");
                completed = true;
            }
        }
    }

    public virtual void setCount(float c)
    {
        // The target grows with level: c 1.5 at level 2 gives floor(1.5 × 2.3) = 3, plus 2, so max
        // 5.
        max = Mathf.FloorToInt(c * ((float)level + 0.3f)) + 2;
        setDesc();
        if (level == 1)
        {
            // With int bounds Random.Range excludes 3, so i is 0, 1 or 2, each picking a color and
            // the icon at that index.
            int i = Random.Range(0, 3);
            if (i == 0)
            {
                color = "red";
                ((mission)GetComponent(typeof(mission))).icon = icons[0];
            }
            else if (i == 1)
            {
                color = "green";
                ((mission)GetComponent(typeof(mission))).icon = icons[1];
            }
            else if (i == 2)
            {
                color = "blue";
                ((mission)GetComponent(typeof(mission))).icon = icons[2];
            }
        }
        else if (level == 2)
        {
            int j = Random.Range(0, 3);
            if (j == 0)
            {
                color = "cyan";
                ((mission)GetComponent(typeof(mission))).icon = icons[3];
            }
            else if (j == 1)
            {
                color = "purple";
                ((mission)GetComponent(typeof(mission))).icon = icons[4];
            }
            else if (j == 2)
            {
                color = "yellow";
                ((mission)GetComponent(typeof(mission))).icon = icons[5];
            }
        }
        else if (level == 3)
        {
            color = "black";
            ((mission)GetComponent(typeof(mission))).icon = icons[6];
        }
        // Rebuilds the text because the earlier call ran before the color was picked; levels other
        // than 1 to 3 keep the previous color and icon.
        setDesc();
    }

    public virtual void setDesc()
    {
        string description = null;
        if (system.language == "English")
        {
            // Singular wording is used only for exactly one box, and the left count appears only
            // while progress is partial.
            if (max == 1)
                description = "Destroy " + max + " " + color + " box in one game.";
            else
                description = "Destroy " + max + " " + color + " boxes in one game.";
            if (num > 0 && num < max)
                description = description + " " + (max - num) + " left.";
        }
        else if (system.language == "Japanese")
        {
            description = "１ゲーム中に" + system.translate(color) + "箱を" + max + "個破壊せよ";
            if (num > 0 && num < max)
                description = description + " " + "あと" + (max - num) + "個";
        }
        // For a language other than these two, description stays null and null is sent.
        this.SendMessage("setDescription", description);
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
        system.save(color, "color" + ((mission)GetComponent(typeof(mission))).id);
    }

    public virtual void load()
    {
        // Only the num key is checked; max and color are read on the basis that save writes all
        // three together.
        if (system.check("num" + ((mission)GetComponent(typeof(mission))).id))
        {
            num = RuntimeServices.UnboxInt32(system.read("num" + ((mission)GetComponent(typeof(mission))).id));
            max = RuntimeServices.UnboxInt32(system.read("max" + ((mission)GetComponent(typeof(mission))).id));
            object savedColor = system.read("color" + ((mission)GetComponent(typeof(mission))).id);
            // A stored value that comes back as another type is coerced to a string.
            if (!(savedColor is string))
                savedColor = RuntimeServices.Coerce(savedColor, typeof(string));
            color = (string)savedColor;
        }
    }
}

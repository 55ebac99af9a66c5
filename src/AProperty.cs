/*
 * Tracks unlock progress for cars and colors. Each constructor parses a condition string, then
 * loads the stored progress count from PlayerPrefs into currentCount. UnlockingOnce raises the
 * optional event and then adds one to the stored count through SaveUnlock. The base IsGet reports
 * the item as unlocked once that count reaches the target, or when the type is None. Car keys are
 * "Unlock"+carId and color keys append ":"+index, so each color of a car keeps its own count.
 */
using UnityEngine;

public class ACar : AProperty
{
    internal GameEvent OnUnlockOnce;
    internal int carId;
    internal int goldCount;
    public ACar(string  unlockCondition,int _id)
    {
        // Fields are separated by '|': field 0 is an UnlockType name, field 1 the target count,
        // and for Gold field 2 goes into goldCount. For example, "Gold|1|500" gives target 1 and
        // goldCount 500. Enum.Parse throws on an unknown name, and int.Parse throws on a missing
        // or non-numeric field.
        var command = unlockCondition.Split('|');
        unlockType = (UnlockType)System.Enum.Parse(typeof(UnlockType), command[0]);
        targetCount = int.Parse(command[1]);
        if (unlockType == UnlockType.Gold)
        {
            goldCount = int.Parse(command[2]);
        }
        // carId has to be set before SaveUnlock is read, because the PlayerPrefs key is built from
        // it.
        carId = _id;
        currentCount = SaveUnlock;
    }
    /// <summary>
    /// The getter rereads PlayerPrefs on every access and refreshes currentCount, with 0 when no
    /// key exists. The setter writes and saves only when the new value differs from the stored one.
    /// </summary>
    internal int SaveUnlock
    {
        get
        {
            currentCount= PlayerPrefs.GetInt("Unlock" + carId, 0);
            return currentCount;
        }
        set
        {
            currentCount = SaveUnlock;
            if (currentCount != value)
            {
                PlayerPrefs.SetInt("Unlock" +carId ,value);
                PlayerPrefs.Save();
                currentCount = value;
            }
        }
    }

    public override void UnlockingOnce()
    {
        if (OnUnlockOnce != null)
            OnUnlockOnce();
        // This reads the stored value and writes value+1, so the count survives restarts. The
        // event fires before the count changes.
        SaveUnlock += 1;
    }

    internal UnlockType GetUnlockType
    {
        get
        {
            return this.unlockType;
        }
    }
}
public class AColor : AProperty
{
    internal GameEvent OnUnlockOnce;
    internal int carId;
    internal int indexid;
    internal int UnlockDiamond;
    public AColor(int _carid,int index,string unlockCondition)
    {
        indexid = index;
        // Uses the same condition layout as ACar, but for Gold the third field goes into
        // UnlockDiamond.
        var command = unlockCondition.Split('|');
        carId = _carid;
        targetCount = int.Parse(command[1]);
        unlockType = (UnlockType)System.Enum.Parse(typeof(UnlockType), command[0]);

        if (unlockType == UnlockType.Gold)
        {
            UnlockDiamond = int.Parse(command[2]);
        }

        currentCount = SaveUnlock;
    }

    internal int SaveUnlock
    {
        get
        {
            currentCount= PlayerPrefs.GetInt("Unlock" + carId+":"+indexid, 0);
            return currentCount;
        }
        set
        {
            currentCount = SaveUnlock;
            if (currentCount != value)
            {
                PlayerPrefs.SetInt("Unlock" +carId+":"+indexid, value);
                PlayerPrefs.Save();
                currentCount = value;
            }        
        }
    }
    public override void UnlockingOnce()
    {
        if (OnUnlockOnce != null)
            OnUnlockOnce();

        SaveUnlock += 1;
    }

    internal UnlockType GetUnlockType
    {
        get
        {
            return this.unlockType;
        }
    }
}

public abstract class AProperty
{
    protected UnlockType unlockType;
    internal int currentCount;
    internal int targetCount;

    public virtual void UnlockingOnce()
    {
        currentCount += 1;
    }

    public virtual bool IsGet()
    {
        // A target of 3 with a count of 3 returns true. Type None returns true whatever the counts
        // are.
        if(currentCount>=targetCount||unlockType== UnlockType.None)
        {
            return true;
        }
        return false;
    }
}

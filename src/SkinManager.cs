/*
 * Builds, on first use, a map from each ball table id to its ACarScheme colour plan.
 * GetBodyColorIdForId and GetRoofColorIdForId return that plan's body or roof map with negative
 * keys left out. ACarScheme fills its two maps by parsing strings of number pairs, and ACarTexture
 * pairs two textures.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinManager
{
    #region 单例
    static SkinManager _instance;
    private SkinManager()
    {
    }
    public static SkinManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkinManager();
                // Init runs once, on the first Instance access, so the ball table must be loaded
                // by then.
                _instance.Init();
            }
            return _instance;
        }
    }
    #endregion
    private Dictionary<int, ACarTexture> CarTextureDict = new Dictionary<int, ACarTexture>();

    private Dictionary<int, ACarScheme> CarSchemeDict = new Dictionary<int, ACarScheme>();

    private void Init()
    {
        foreach (int id in TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.ball))
        {
            CarSchemeDict.Add(id, ((HoleTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.ball, id)).Scheme);
        }
    }

    /// <summary>
    /// 根据ID获取配色Key 为BODY编号 值为PAINT编
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    internal Dictionary<int, int> GetBodyColorIdForId(int id)
    {
        // A new dictionary is returned, so a caller can change it without touching the stored
        // scheme.
        Dictionary<int, int> colorDict = new Dictionary<int, int>();

        foreach (int bodyNumber in CarSchemeDict[id].bodyColorDict.Keys)
        {
            // Negative body numbers are left out: a map of {-1:0, 2:4} returns {2:4}.
            if (bodyNumber >= 0)
            {
                colorDict.Add(bodyNumber, CarSchemeDict[id].bodyColorDict[bodyNumber]);
            }
        }

        return colorDict;
    }

    /// <summary>
    /// 根据ID获取配色Key 为ROOF编号 值为PAINT编
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    internal Dictionary<int, int> GetRoofColorIdForId(int id)
    {
        // An id missing from the table throws KeyNotFoundException on the next line.
        Dictionary<int, int> colorDict = new Dictionary<int, int>();

        foreach (int roofNumber in CarSchemeDict[id].roofColorDict.Keys)
        {
            // Negative roof numbers are left out, as for body colours.
            if (roofNumber >= 0)
            {
                colorDict.Add(roofNumber, CarSchemeDict[id].roofColorDict[roofNumber]);
            }
        }

        return colorDict;

    }
}
public class ACarScheme
{
    public Dictionary<int, int> bodyColorDict = new Dictionary<int, int>();

    public Dictionary<int, int> roofColorDict = new Dictionary<int, int>();

    /// <summary>
    /// Each string is a list of key_value pairs split by '|'. For example, "1_3|2_5" gives {1:3,
    /// 2:5}. Each part must be two integers joined by '_', or parsing throws, and a repeated key
    /// throws ArgumentException.
    /// </summary>
    public ACarScheme(string bodyNumbers, string roofNumbers)
    {
        string[] bodyNumberList = bodyNumbers.Split('|');

        foreach (string bodyNumber in bodyNumberList)
        {
            string[] string_Pair = bodyNumber.Split('_');
            bodyColorDict.Add(int.Parse(string_Pair[0]), int.Parse(string_Pair[1]));
        }

        string[] roofNumberList = roofNumbers.Split('|');
        foreach (string roofNumber in roofNumberList)
        {
            string[] string_Pair = roofNumber.Split('_');
            roofColorDict.Add(int.Parse(string_Pair[0]), int.Parse(string_Pair[1]));
        }
    }
}
public class ACarTexture
{
    public Texture2D plicetexture;
    public Texture2D normaltexture;

    public ACarTexture(Texture2D _plicetexture, Texture2D _normaltexture)
    {
        plicetexture = _plicetexture;
        normaltexture = _normaltexture;
    }
}

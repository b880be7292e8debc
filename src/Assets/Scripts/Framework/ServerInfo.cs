/*
 * Declares integer config keys and the JSON config file names, and hands out copies of those names
 * as a list.
 */
using System.Collections.Generic;
    
public class ServerInfo
{
    public const int CarsCfgKey = 1;
    public const int LevelsCfgKey = 2;
    public const int ChengjiusCfgKey = 3;
    public const int PagesCfgKey = 4;
    public const int AicarsCfgKey = 5;
    public const int ItemsCfgKey = 6;
    public const int QianghuasCfgKey = 7;
    public const int PvpsCfgKey = 8;

    private static string[] JsonConfingFileNameArray = new string[] { "cars", "levels", "cjs", "pages", "aicars", "items", "qianghuas", "pvps"};

    /// <summary>
    /// Each call builds a new list, so callers can change it without altering the private array.
    /// </summary>
    public static List<string> GetAllConfigKeys()
    {
        List<string> keys = new List<string>();

        foreach (string fileName in JsonConfingFileNameArray)
        {
            keys.Add(fileName);
        }

        return keys;
    }
}

/*
 * Represents one reward slot. setSp stores the ID, count and type, shows "x" followed by the
 * count, and picks a sprite by type. open and close show or hide the dangban sprite.
 */
using UnityEngine;

public class TreasureItem : MonoBehaviour
{
    public int itemType;
    public int Num;
    public float Rank;
    public UISprite dangban;
    public UISprite sp;
    public UILabel treasureNameLab;
    public string spname;
    public int ID;
    public string carname;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void open() {
        dangban.gameObject.SetActive(true);
    }
    public void close() {
        dangban.gameObject.SetActive(false);
        
    }
    public void setSp(int type,int num,int id)
    {
        ID = id;
        Num = num;
        treasureNameLab.text = "x" + num;
        itemType = type;
        // Types 0 to 3 map to fixed sprite names, and type 4 treats num as a car ID. Any other
        // type keeps the previous sprite and spname.
        switch (type)
        {
            case 0:
                // spname keeps a copy of the chosen sprite name alongside the sprite.
                sp.spriteName = spname = "ui_topuishopjb";               
                break;
            case 1:
                sp.spriteName = spname = "ui_quanchangtisu";                
                break;
            case 2:
                sp.spriteName = spname = "ui_fangyu";                
                break;
            case 3:
                sp.spriteName = spname = "ui_leidian";                
                break;
            case 4:
                // For example, setSp(4, 7, id) looks up car 7, uses its carlogo as the sprite,
                // stores its name and shows its carname instead of "x7", while Num stays 7.
                CarsConfig cfgs =  ConfigManager.GetInstance().carsConfig;
                CarConfig cfg =cfgs.GetCfg((uint)num);
                sp.spriteName = spname = cfg.carlogo;
                carname = cfg.name;
                treasureNameLab.text = cfg.carname;
                break;
            default:
                break;
        }
    }
}

using UnityEngine;

//玩家数据
public class UserModel
{
	//比赛使用的车
	public EquipPart equipParts;
}

//比赛用车
public class EquipPart
{
	/// <summary>
	/// UserModel never creates an EquipPart, so its equipParts field starts null.
	/// </summary>
	public int CarID;
	//试驾的车 -1表示不是试驾
	public int testCarID = -1;
}

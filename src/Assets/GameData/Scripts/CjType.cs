//成就条件类型 与ChengjiuConditionType一致
public enum CjType
{
	/// <summary>
	/// Every member has an explicit value and the values skip numbers, so a value comes from its
	/// initializer, not its position; adding or reordering members leaves existing numbers
	/// unchanged.
	/// </summary>
	IkillHistoryNum = 1,
	II_brokecarHistoryNum = 2,
	IchoujiangHistorynNum = 3,
	Iselect7LovelyHistorynum = 6,
	IuseTreasureBox = 9,
	Iuse1SkillAnickGamehistoryNum = 10,
	Ipass100LevelsHistoryNum = 15,
	wanchengInDayTiaojinXianzhi = 16,
	IlapPassHistoryNum = 18,
	ItimeHistoryNum = 19,
	IjinjinHistoryNum = 20,
	IpaokuHistoryNum = 21,
	IshunyongHistoryNum = 22,
	IuseDiamondHistoryNum = 23,
	IxiaohaoMoneyHistory = 24,
	IxiaohaoDiamondHistory = 25,
	Iuse1Skill3AnickGamehistoryNum = 27,
	Iuse1Skill2AnickGamehistoryNum = 28,
	ritehuiJiasu = 29,
	RitehuiInFirstDayToSpeed = 30,
	RitehuiToSpeedXiaoyu90 = 31,
	taotai = 32,
	xiaohaoItem = 33,
	goumaiRitehui = 34,
	IQiandao7HistoryNum = 35
}

//比赛的全局状态：当前比赛和比赛参数
public class MatchManager {

	private static MatchManager mInstance;

	public static MatchManager Instance {
		get {
			// Created on first access and reused after; only current lives on the instance, while
			// the static fields below are shared without it and keep their values until
			// reassigned.
			if (mInstance == null) {
				mInstance = new MatchManager();
			}
			return mInstance;
		}
	}

	public MatchControllderBase current;

	public static MatchType matchType;
	public static bool gamePause;

	/** pvp 玩家车和对手 */
	public static int playerCarID;
	public static int pvpCarID;
	public static int playerLevel;
	public static int pvpLevel;
	public static int pvpsaidao;
}

/// <summary>
/// Shared folder prefixes, each ending in a slash so that a file name can be appended; the car
/// prefab path and the car path name the same folder.
/// </summary>
public class ResourcePathDefine
{
		//技能路径
		public static string ResourceSkillPath      = "Skill/Prefab/";
		
		public static string ResourceCfgPath        = "Config/";
	
		public static string ResourceShaderPrefabPath = "Shader/";
		
		public static string ResourceCarPrefabPath  = "jykcarprefab/";
	
		public static string ResourceCarPath        = "jykcarprefab/";
	
		public static string ResourceBornPointPath  = "bornPrefab/";
	
		public static string ResourceItemPointPath  = "itemPrefab/";
	
		public static string ResourceUIPath         = "UIPrefabs/";
	
		public static string ResourceTreePath       = "treePrefab/";
	
		public static string ResourceSoundsPath     = "sound/";
	
	
}

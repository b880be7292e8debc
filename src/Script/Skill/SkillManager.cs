/*
 * Static factory that creates a skill's effect for a source car. Thunder and Misslile both load
 * the dual-missile prefab: Thunder drives it with DualMissileCrtl and Misslile with Missle.
 * SpeedUp creates no object and just calls StartSpeedUp. Shield reuses the player's existing
 * shield when one exists. The static awayShiled applies to the player only: 1 makes the next new
 * shield permanent and moves to 2, after which player shield requests are ignored.
 */
using System;
using UnityEngine;


public class SkillManager : MonoBehaviour
{
    public static int awayShiled = 0;

    public static Shield myShield = null;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void createSkill(SkillType skillType, CarBase source, CarBase target = null)
    {
        GameObject skill = null;

        ItemConfig skilCfg = null;

        switch (skillType)
        {
            case SkillType.Thunder:
				SoundController.instance.PlayEffectSound("K42-FrozenHits", false, 30, false, true);
                skill = GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath + "SK_DualMissile_BufEff")) as GameObject;
                skill.transform.parent = source.transform;
                skill.transform.localPosition = new Vector3(0, .0f, 0);
                skill.transform.localEulerAngles = Vector3.zero;
                DualMissileCrtl dmCrl = skill.AddComponent<DualMissileCrtl>();
                dmCrl.source = source;
                dmCrl.target = target;
				// Unparenting after setting the local pose leaves the missile at the source's
				// position and facing, and free to fly.
				dmCrl.transform.parent = null;

                break;
            case SkillType.Misslile:
                skill = GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath + "SK_DualMissile_BufEff")) as GameObject;
                Missle tmpMissle = skill.AddComponent<Missle>();
                // isFollow parents the missile to the source, and Missle.Start later repositions
                // and unparents it.
                tmpMissle.setSource(source, target, Vector3.zero, true, 0.0f, false);
                break;

			case SkillType.Shield:

				if(source is Car && awayShiled == 2)
				{
					return;
				}
			
				if(source is Car && myShield != null)
				{
					myShield.open();
					return;
			    }
				skill = GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath + "SK_Shield")) as GameObject;
				Shield shield = skill.AddComponent<Shield>();
                // Player shields take opTime from getSkillItem at level -1. AI shields use the
                // third comma-separated entry of aiconfig.skillLevel, so "1,2,3" gives level 3. If
                // that entry is missing or no item is found, the shield keeps its default of 5
                // seconds.
                if (source is Car)
                {
                    if (awayShiled == 1)
                    {
                        awayShiled = 2;
                        shield.isForever = true;
                    }

                    skilCfg = GameFacadeManager.Instance.getSkillItem(SkillType.Shield, -1);
                    shield.OpTime = skilCfg.opTime;
                }
                else
                {
                    AIDriver tmpAi = source as AIDriver;
                    if (tmpAi != null)
                    {
                        string[] skillLvs = null;
                        if (tmpAi.aiconfig != null && tmpAi.aiconfig.skillLevel != null && tmpAi.aiconfig.skillLevel != string.Empty)
                        {
                            skillLvs = tmpAi.aiconfig.skillLevel.Split(new char[] { ',' });
                            if (skillLvs != null && skillLvs.Length > 2)
                            {
                                skilCfg = GameFacadeManager.Instance.getSkillItem(SkillType.Shield, int.Parse(skillLvs[2]));
                                if (skilCfg != null)
                                {
                                    shield.OpTime = skilCfg.opTime;
                                }
                            }
                        }
                    }
                }

               
				shield.setSource(source, target, Vector3.zero, true, 0.0f, false);
				
			
                break;
            case SkillType.SpeedUp:
                source.StartSpeedUp(source.SpeedUpTime, source.speedUpAdd);
                break;

        }
    }
}

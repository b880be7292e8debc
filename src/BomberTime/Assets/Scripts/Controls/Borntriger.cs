/*
 * A hidden trigger. Each time a Player-rooted collider enters, it moves the AI cars in the
 * controller's targetInfos onto the b markers under its parent and gives them a speed that grows
 * with the number of entries.
 */
using UnityEngine;

public class Borntriger : MonoBehaviour {


	private Transform[] _points;
	
	
	private Transform r;
	
	
	private int count=0;
	
	public int speed;

	// Use this for initialization
	void Start () {
	
		 r=transform.parent;
		 // Collected once in Start; index 0 is the parent itself, so the loop starts at 1.
		 _points=r.GetComponentsInChildren<Transform>();
		 
		 renderer.enabled=false;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	
	/// <summary>
	/// 砖触发
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "Player")
		{
			count+=1;
			
			int targetIndex=0;
			
			for(int i=1;i<_points.Length;i++)
			{
				if(_points[i].name=="b")
				{
					// The k-th b marker found moves targetInfos[k].
					MatchControllderBase.instance.targetInfos[targetIndex].transform.position=_points[i].position;
					MatchControllderBase.instance.targetInfos[targetIndex].transform.eulerAngles=_points[i].localEulerAngles;
					
					AIDriver driver=MatchControllderBase.instance.targetInfos[targetIndex].transform.root.GetComponent<AIDriver>();
					
					if(driver)
					{
						// Speed scales with the entry count; speed 20 on the third entry sets 60.
						driver.speed=speed*count;
					}
					
					targetIndex++;
				}
			}
			
		}
	}

}

/*
 * Holds a set of item objects that start hidden. openWupin keeps active only those whose names
 * contain a pattern built from the current match's scene id and item id, and destroys the rest;
 * closeWupin hides whatever remains.
 */
using UnityEngine;

public class Baowu : MonoBehaviour {
	
	public GameObject[] baowuArr;

	private bool isBaowu;

	// Use this for initialization
	void Start () {
		if(baowuArr!=null)
		{
			for(int i=0;i<baowuArr.Length;i++)
			{
				baowuArr[i].gameObject.SetActive(false);
			}
		}
	}
	

	/// <summary>
	/// 开启宝物
	/// </summary>
	public void openWupin(){
	
		if(baowuArr!=null)
		{

			LevelConfig config=MatchControllderBase.instance.config;

			string levelR=config.sceneID;
			
			for(int i=0;i<baowuArr.Length;i++)
			{
				if(baowuArr[i]!=null)
				{
					// For example, sceneID "3" and itemId 2 give the pattern item_3_1_2, which may
					// appear anywhere in the name.
					if(baowuArr[i].name.Contains("item_"+levelR+"_1_"+config.itemId))
					{
						baowuArr[i].SetActive(true);
					}
					else
					{
						Object.Destroy(baowuArr[i]);
					}

				}
			}


			isBaowu=true;

		}



	}


	/// <summary>
	/// 关闭
	/// </summary>
	public void closeWupin(){

		if(baowuArr!=null)
		{
			
			for(int i=0;i<baowuArr.Length;i++)
			{
				if(baowuArr[i]!=null)
				{
					baowuArr[i].SetActive(false);
				}



			}
			
			
		}
	}



	
	// Update is called once per frame
	void Update () {
	
	}




}

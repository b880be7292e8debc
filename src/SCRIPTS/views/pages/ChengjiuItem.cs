/*
 * Drives one achievement row. openCj, nofinishCj, linquCj and closeCj switch it between claimable,
 * in progress with a current/target count, claimed, and progress without the button. Pressing the
 * claim button marks the achievement done in its daily or lifetime list and grants one or two
 * rewards. It then shows the claimed state and refreshes the red-dot markers.
 */
using UnityEngine;

public class ChengjiuItem : MonoBehaviour {
	
	
	public UILabel finishL;
	
	public UIButton linquBtn;
	
	public UILabel conditionL;
	
	public UILabel coinL;
	
	public GameObject yilinquObj;
	
	public GameObject weifinishObj;
	
	public CjConfig cj;
	
	private ChengjiuUI ui;
	
	private TopUI top;
	
	/// <summary>
	/// Holds a claim state before the underscore and the rest after it; claiming replaces only the
	/// first part with 2, so "1_5" becomes "2_5".
	/// </summary>
	public string lingQu = "0_0";
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(linquBtn.gameObject).onClick = linquDown;
		
		top = UIManager.GetInstance().getUI( PageType.top) as TopUI;
	}
	
	void linquDown(GameObject go){
		
		if(cj.chengjiuType == 1){
			ConfigManager.GetInstance().setFinishDayChengjiu(cj,1);
			lingQu = "2_" + lingQu.Substring(lingQu.IndexOf('_') +1);
			ConfigManager.GetInstance().isDayRedSp();
		}else if(cj.chengjiuType == 2){
			ConfigManager.GetInstance().setFinishHistoryChengjiu(cj,1);
			lingQu = "2_" + lingQu.Substring(lingQu.IndexOf('_') +1);
			ConfigManager.GetInstance().isHistoryRedSp();
		}
		
		ui = UIManager.GetInstance().getUI( PageType.chengjiu) as ChengjiuUI;
		
		// The first reward is always granted; the second only when jiangliNum2 is not 0.
		getJiangli(cj.jiangliType1,1);
		
		//是否存在第二个奖励条件
		if(cj.jiangliNum2 != 0){
			getJiangli(cj.jiangliType2,2);
			
		}
		
		
		linquCj();
		
		ConfigManager.GetInstance().isRedSp();
		
	}
	
	private void setTip()
	{
	}
	
	/// <summary>
	/// slot picks the amount: 1 reads jiangliNum1, any other value reads jiangliNum2. type picks
	/// what is granted: 1 money, 3 to 5 the three item counts, 6 unlocks the car with that number;
	/// any other type grants nothing.
	/// </summary>
	private void getJiangli(int type,int slot){
		
		
		int jiangliNum = 0;
		
		if(slot==1){
			jiangliNum = cj.jiangliNum1;
		}else {
			jiangliNum = cj.jiangliNum2;
		}
		
		if(type == 1){
			//jinbi;
			ConfigManager.GetInstance().Money = jiangliNum;
			GameFacadeManager.Instance.openTipTxt("金币+ "+jiangliNum);
		}else if(type == 6){
			//送汽车
			
			ConfigManager.GetInstance().setUnlockCar(jiangliNum);		
			GameFacadeManager.Instance.openTipTxt("送汽车 "+GameFacadeManager.Instance.getCarName(jiangliNum));
		}else if(type==3){
			//送冲刺
			ConfigManager.GetInstance().CurrItem1 = jiangliNum;
			GameFacadeManager.Instance.openTipTxt("冲刺+ "+jiangliNum);
		}else if(type==4){
			//送护盾
			
			ConfigManager.GetInstance().CurrItem2 = jiangliNum;
			GameFacadeManager.Instance.openTipTxt("护盾+ "+jiangliNum);
			
		}else if(type==5){
			
			ConfigManager.GetInstance().CurrItem3 = jiangliNum;
			//闪电
			GameFacadeManager.Instance.openTipTxt("闪电+ "+jiangliNum);
		}
	}
	
	
	public void linquCj(){
		weifinishObj.gameObject.SetActive(false);
		yilinquObj.gameObject.SetActive(true);
		finishL.gameObject.SetActive(false);
			
	}
	
	public void closeCj(){
		finishL.gameObject.SetActive(true);
		int targetNum = cj.conditionNum;
		// Progress is looked up by the achievement's list type and condition type, then shown as
		// current/target, such as "3/5".
		int currNum = ConfigManager.GetInstance().getCurrFinishedNum(cj.chengjiuType,cj.conditionType);
		finishL.text = currNum+"/"+targetNum;
		linquBtn.gameObject.SetActive(false);
	}
	
	public void nofinishCj(){
		weifinishObj.gameObject.SetActive(true);
		yilinquObj.gameObject.SetActive(false);
		linquBtn.gameObject.SetActive(false);
		finishL.gameObject.SetActive(true);
		int currNum = ConfigManager.GetInstance().getCurrFinishedNum(cj.chengjiuType,cj.conditionType);
		int targetNum = cj.conditionNum; 
		finishL.text = currNum+"/"+targetNum;
			
	}
	
	public void openCj(){
		weifinishObj.gameObject.SetActive(true);
		yilinquObj.gameObject.SetActive(false);
		linquBtn.gameObject.SetActive(true);
		finishL.gameObject.SetActive(false);
	}
	
}

/*
 * Base for UI pages: Refresh shows the page and places and activates its child units, Exit hides
 * it and the shared mask, and ExitDestroy removes it entirely. isOpen follows Refresh and Exit,
 * and subclasses override the virtual hooks.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    public GameObject[] uiUnits;
    protected object OptionData;

    public bool isOpen = false;

    /// <summary>
    /// Only units carrying a KKUIGenerateUnit are positioned; others are skipped.
    /// </summary>
    public void InitUnitPos()
    {
        foreach (GameObject gameObject in uiUnits)
        {
            if (gameObject.GetComponent<KKUIGenerateUnit>())
            {
                gameObject.GetComponent<KKUIGenerateUnit>().SetPos();
            }
        }
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    public void SetOptionData(object obj)
    {
        OptionData = obj;
    }

    public virtual void Refresh(object refreshData)
    {
        // Resets the page to its parent's origin before showing it.
        transform.localPosition = Vector3.zero;
        isOpen = true;
        OnRefresh();
    }

    public virtual void Init()
    {

    }

    public virtual void Exit()
    {
        isOpen = false;
        OnExit();
        UIManager.GetInstance().maskUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides, then destroys every unit and the page itself; isOpen is not cleared here.
    /// </summary>
    public virtual void ExitDestroy()
    {
        OnExit();

        foreach (GameObject GameObject in uiUnits)
        {
            Destroy(GameObject);
        }
        Destroy(gameObject);
    }

    protected void OnExit()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Units are positioned before being activated, and the page itself is activated last.
    /// </summary>
    protected void OnRefresh()
    {
        foreach (GameObject gameObject in uiUnits)
        {
            if (gameObject.GetComponent<KKUIGenerateUnit>())
            {
                gameObject.GetComponent<KKUIGenerateUnit>().SetPos();
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
            }
        }
        this.gameObject.SetActive(true);
    }
	public virtual void exitAfter(){
	}

	public virtual void matchContinue(bool isBuySucceed){
	}
}

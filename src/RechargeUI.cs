/*
 * Runs the recharge panel. On enabling, it finds its dialog child once, loads five recharge
 * entries from DataManger and fills the price labels from GlobalVariable.productList, showing a
 * long-lived loading message that refreshPrice closes. Buy buttons start a purchase by fixed
 * product id, and BuyResult credits the returned jewel count to the live HealthControl in play or
 * to saved data elsewhere. Update counts down the dialog's display time and hides it at zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 充值
/// </summary>
public class RechargeUI : MonoBehaviour {

    private GameObject dialog;
    private UILabel dialogDesc;

    private List<RechargeModel> rechargeList;

    private int index;
    //显示的时间
    private float closeTime;
    //是否有tips消息
    private bool isDialog;
    //显示的价格
    public UILabel[] price;
    void Start()
    {
     
    }
    void Update()
    {
        // While a dialog is shown, closeTime counts down in scaled time and hides the dialog at
        // zero: a long message waits 1000 seconds, a short one 2.
        if (isDialog)
        {
            closeTime -= Time.deltaTime;
            if (closeTime <= 0)
            {
                closeTime = 0;
                CloseDialog();
            }
        }
    }
    void OnEnable()
    {
        //优化代码，不重复加载tips节点下面的东西
        if (dialog == null)
        {
            dialog = transform.FindChild("Dialog").gameObject;
            dialogDesc = dialog.transform.FindChild("Label").GetComponent<UILabel>();
        }
        //优化代码，不重复进行代码调用
        if (rechargeList == null || rechargeList.Count == 0)
        {
            // The loading message stays up until refreshPrice finds at least one entry and closes
            // it.
            ShowDialog(Localization.instance.Get("request_data"), true);
            rechargeList = GetRechargeInfo();
            refreshPrice();
        }
    }
    /// <summary>
    /// 获取充值信息
    /// </summary>
    private List<RechargeModel> GetRechargeInfo()
    {
        List<RechargeModel> list = new List<RechargeModel>();
        DataManger dm = DataManger.GetInstance();
        // Always requests entries 0 to 4; their order decides which price label each entry fills
        // in refreshPrice.
        for (int i = 0; i < 5; i++)
        {
            list.Add(dm.GetRechargeData(i));
        }
        return list;
    }
    /// <summary>
    /// 取消
    /// </summary>
    void CancelClick(GameObject obj)
    {
        gameObject.SetActive(false);
        // Restores normal time in case the panel was opened while the game was frozen or slowed.
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="desc">提示信息</param>
    private void ShowDialog(string desc, bool isLong)
    {
        if (!dialog.activeInHierarchy)
        {
            dialog.SetActive(true);
        }
        if (isLong)
        {
            closeTime = 1000;
        }
        else
        {
            closeTime = 2;
        }
        dialogDesc.text = desc;
        isDialog = true;
    }
    /// <summary>
    /// 关闭提示
    /// </summary>
    private void CloseDialog()
    {
        if (dialog.activeInHierarchy)
        {
            dialog.SetActive(false);
        }
        isDialog = false;
    }
    //不同区域不同充值方式begin********************************
    //调Unity的购买
    private void OnBuy(GameObject obj)
    {
        // The clicked button's name picks one of five fixed product ids; any other name does
        // nothing.
        switch (obj.name)
        {
            case "Buy1":
                FunctionInterface.Pay("com.dorsalio.dotc.hwgame.001");
                break;
            case "Buy2":
                FunctionInterface.Pay("com.dorsalio.dotc.hwgame.002");
                break;
            case "Buy3":
                FunctionInterface.Pay("com.dorsalio.dotc.hwgame.003");
                break;
            case "Buy4":
                FunctionInterface.Pay("com.dorsalio.dotc.hwgame.004");
                break;
            case "Buy5":
                FunctionInterface.Pay("com.dorsalio.dotc.hwgame.005");
                break;
        }
    }
    //调第三方充值
    public void PayPurchaseForAilPay(string price, string num)
    {
        // Android-only: gets the current activity and calls a method on it, passing price and
        // count as strings.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用方法
        jo.Call("buyCoinsForAlipay", price, num);
    }
    private void BuyResult(string msg)
    {
        // msg carries the jewel count as text, and a non-number throws in int.Parse. In play the
        // count goes to HealthControl; elsewhere it is added to the saved PlayerJewel total and
        // flushed.
        if (msg != null)
        {
            int count = int.Parse(msg);
            if (GameConfig.currentScene == GameScene.PlayScene)
            {
                HealthControl.GetInstance().ChangeJewels(count, true);
            }
            else
            {
                GameData.SetInt("PlayerJewel", GameData.GetInt("PlayerJewel", 0) + count);
                GameData.Flush();
            }
            ShowDialog(Localization.instance.Get("recharge_success"),false);
        }
    }
    //end***************************************************
    /// <summary>
    /// 更新购买游戏币价格
    /// </summary>
    void refreshPrice()
    {
        if (rechargeList != null && rechargeList.Count > 0)
        {
            for (int i = 0; i < rechargeList.Count; i++)
            {
                for (int j = 0; j < GlobalVariable.productList.Count; j++)
                {
                    // Each productList entry has the form id|price. When the part before the bar
                    // matches an entry's id, the part after it becomes that entry's price label,
                    // so the price array needs as many labels as rechargeList has entries.
                    if (rechargeList[i].id == GlobalVariable.productList[j].Split('|')[0])
                    {
                        price[i].text = GlobalVariable.productList[j].Split('|')[1];
                    }
                }
            }
            // The only place the loading dialog closes, and it is reached only after at least one
            // entry exists.
            CloseDialog();
        }
    }
}

/*
 * Redeems a coupon code typed by the player. OnApply shows a loading panel and starts
 * OnCheckCoupon, which posts the code to a coupon server and waits for the reply. A reply
 * containing OK goes to OnSuccess, which strips OK to get the coupon id, looks it up in the coupon
 * table and grants its rewards once per device. Any other reply goes to OnFailed, which maps the
 * error code to a message key. After either branch, the loading panel and this panel both close.
 */
using UnityEngine;
using System.Collections;
using GameDataEditor;

public class GUICouponPanel : MonoBehaviour
{
    /// <summary>
    /// 쿠폰입력칸
    /// </summary>
    public UILabel m_couponNumberLabel;

    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    public void Open()
    {
        gameObject.SetActive(true);
        SendMessage("OpenAnimation", SendMessageOptions.RequireReceiver);
    }

    public void OnClose()
    {
        SendMessage("CloseAnimation", SendMessageOptions.RequireReceiver);
    }

    public void OnApply()
    {
        // An empty entry shows the err99 message without contacting the server.
        if (string.IsNullOrEmpty(m_couponNumberLabel.text))
        {
            GUISystemPanel.instance.Open("ui_coupon_err99");
            return;
        }

        // 딜레이
        GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting, true);
        StartCoroutine(OnCheckCoupon());
    }    

    /// <summary>
    /// 서버와 통신중...
    /// </summary>
    IEnumerator OnCheckCoupon()
    {
        WWWForm form = new WWWForm();
        form.AddField("coupon", m_couponNumberLabel.text);
        WWW www = new WWW("http://coupon.example:33364/GameData/CouponCheck.aspx", form);

        // Polls once per frame until the request completes.
        while (!www.isDone)
            yield return null;

        string result = www.text;

        // 성공
        if (result.Contains("OK"))
        {
            OnSuccess(result);
        }
        // 실패
        else
        {
            OnFailed(result);
        }

        GUIServerLoadingPanel.instance.ClosePanel();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 성공
    /// </summary>
    /// <param name="result"></param>
    public void OnSuccess(string result)
    {
        GUISystemPanel.instance.Open("ui_coupon_reward_finish");

        // For example, a reply of OK12 leaves 12, which is used as the coupon table key.
        result = result.Replace("OK", string.Empty);
        CouponData couponData = DataManager.instance.CouponData.GetCouponData(result);
        // Coupons whose InternalName is 51 to 55 skip the used check, so an earlier redemption on
        // this device does not block them.
        if (null != couponData && couponData.InternalName != "51" && couponData.InternalName != "52" && couponData.InternalName != "53" && couponData.InternalName != "54" && couponData.InternalName != "55")
        {
            // The used flag is stored per device in PlayerPrefs under coupon plus the
            // InternalName. A value of 0 means not yet redeemed.
            int couponValue = PlayerPrefs.GetInt("coupon" + couponData.InternalName, 0);
            if (couponValue != 0)
            {
                GUISystemPanel.instance.Open("ui_coupon_fail_description");
                return;
            }
        }

        // success
        if (null != couponData)
        {
            PlayerPrefs.SetInt("coupon" + couponData.InternalName, 1);
            GUISystemPanel.instance.Open("ui_coupon_complete_description");

            // Null reward slots are skipped. The three save calls after the loop persist the user,
            // booster and character-card data.
            for (int count = 0; count < couponData.Rewards.Length; ++count)
            {
                if (null == couponData.Rewards[count])
                    continue;

                XCSingleton<UserDataManager>.instance.AddReward(couponData.Rewards[count].Type,
                    XCSingleton<UserDataManager>.instance.ConvertRewardParam1(couponData.Rewards[count].Type, couponData.Rewards[count].Param1),
                    XCSingleton<UserDataManager>.instance.ConvertRewardParam2(couponData.Rewards[count].Type, couponData.Rewards[count].Param2));
            }

            XCSingleton<UserDataManager>.instance.SaveUserData();
            XCSingleton<UserDataManager>.instance.SaveBoosterData();
            XCSingleton<UserDataManager>.instance.SaveCharacterCardData();
        }
        else
        {
            GUISystemPanel.instance.Open("ui_coupon_fail_description");
        }
    }

    /// <summary>
    /// 실패
    /// </summary>
    /// <param name="result"></param>
    public void OnFailed(string result)
    {
        string stringKeyValue = string.Empty;

        // Only exact matches are mapped. Unknown replies, including empty ones, fall back to the
        // err98 message.
        if (result == "ERR01")
        {
            stringKeyValue = "ui_coupon_err01";
        }
        else if (result == "ERR02")
        {
            stringKeyValue = "ui_coupon_err02";
        }
        else if (result == "ERR03")
        {
            stringKeyValue = "ui_coupon_err03";
        }
        else if (result == "ERR04")
        {
            stringKeyValue = "ui_coupon_err04";
        }
        else if (result == "ERR99")
        {
            stringKeyValue = "ui_coupon_err99";
        }
        else if (result == "ERR98")
        {
            stringKeyValue = "ui_coupon_err98";
        }
        else
        {
            stringKeyValue = "ui_coupon_err98";
        }

        GUISystemPanel.instance.Open(stringKeyValue);
    }
}

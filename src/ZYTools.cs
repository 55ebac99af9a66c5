/*
 * Bridges Unity to a native Android SDK by making static calls on one Java class through
 * AndroidJavaClass. The calls cover start-up, remote parameter lookup, rating prompts and ad
 * display. Every public call first checks Application.isEditor, and in the Editor it returns early
 * with nothing, an empty string or false, so the Java class is only reached on a device. Init and
 * the rating calls pass this GameObject's name to the native side. Results that come back in are
 * routed through the private handlers to the public delegate fields that game scripts assign.
 */
using UnityEngine;
using System;

public class ZYTools : MonoBehaviour
{
    /// <summary>
    /// These are plain public delegate fields, not events, so assigning one with = replaces any
    /// handler that was set before.
    /// </summary>
    public GetParamBackEvent kOnGetParamBack;

    public GetParamErrorEvent kOnGetParamError;

    public GetAdGiftEvent kOnGetAdGift;

    public RateBlockEvent kOnRateBlock;

    /// <summary>
    /// This field and the next use the same RateBlockEvent type as kOnRateBlock, so one method can
    /// be assigned to all three.
    /// </summary>
    public RateBlockEvent kOnRateTipOkBlock;

    public RateBlockEvent kOnRateTipCancelBlock;

    public BigPicCloseEvent kOnBigPicClose;

    public BigPicOpenEvent kOnBigPicOpen;

    public delegate void GetParamBackEvent(string msg);

    public delegate void GetParamErrorEvent(string errorMsg);

    public delegate void GetAdGiftEvent(string msg);

    public delegate void RateBlockEvent();

    public delegate void BigPicOpenEvent();

    public delegate void BigPicCloseEvent();

    /// <summary>
    /// Each private handler passes its argument to the matching field only when that field is set;
    /// if none is set, the notification is dropped without error.
    /// </summary>
    private void GetParamBack(string msg)
    {
        if (kOnGetParamBack != null)
        {
            kOnGetParamBack(msg);
        }
    }

    private void GetParamError(string errorMsg)
    {
        if (kOnGetParamError != null)
        {
            kOnGetParamError(errorMsg);
        }
    }

    private void GetAdGift(string msg)
    {
        if (kOnGetAdGift != null)
        {
            kOnGetAdGift(msg);
        }
    }

    private void RateBlock()
    {
        if (kOnRateBlock != null)
        {
            kOnRateBlock();
        }
    }

    private void RateTipOkBlock()
    {
        if (kOnRateTipOkBlock != null)
        {
            kOnRateTipOkBlock();
        }
    }

    private void RateTipCancelBlock()
    {
        if (kOnRateTipCancelBlock != null)
        {
            kOnRateTipCancelBlock();
        }
    }

    private void BigPicOpen()
    {
        if (kOnBigPicOpen != null)
        {
            kOnBigPicOpen();
        }
    }

    private void BigPicClose()
    {
        if (kOnBigPicClose != null)
        {
            kOnBigPicClose();
        }
    }

    public delegate void CheckSecondReviewStatusCallback(bool isReviewStatus);

    /// <summary>
    /// It has no access modifier, so it is private and only this class can add handlers to it.
    /// </summary>
    event CheckSecondReviewStatusCallback kCheckSecondReviewStatusCallback;

    private void OnSecondReviewCallback(string isReviewStatusStr)
    {
        // bool.Parse accepts "True" or "False" in any case, with surrounding whitespace; any other
        // text throws FormatException before the event is raised.
        bool isReviewStatus = bool.Parse(isReviewStatusStr);

        if (kCheckSecondReviewStatusCallback != null)
        {
            kCheckSecondReviewStatusCallback(isReviewStatus);
        }
    }

    public void ReviewPort()
    {
        if (Application.isEditor)
        {
            return;
        }
    }

    public void Init(String zykey, String zyChannel, String appId)
    {
        if (Application.isEditor)
        {
            return;
        }
        // A new AndroidJavaClass handle is made on each call. Init passes this GameObject's name
        // first, then zykey and zyChannel.
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        classtype.CallStatic("Init", this.name, zykey, zyChannel);
    }

    public void InitAdsdk()
    {
        if (Application.isEditor)
        {
            return;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        classtype.CallStatic("InitAdSdk");
    }

    public string GetParamOf(string key)
    {
        if (Application.isEditor)
        {
            // In the Editor no native lookup happens, so callers get string.Empty for every key.
            return string.Empty;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        return classtype.CallStatic<string>("GetParamOf", key);
    }

    public bool IsCanRate()
    {
        if (Application.isEditor)
        {
            return false;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        return classtype.CallStatic<bool>("IsCanRate");
    }

    public void RateWithTip(String title, String message, String yesButton, String noButton, String rateSuccessMessage)
    {
        if (Application.isEditor)
        {
            return;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        // Arguments are passed by position: the object name, the four dialog texts, a hard-coded
        // package string, then the success message. Reordering them changes what the Java method
        // receives.
        classtype.CallStatic("RateWithTip", this.name, title, message, yesButton, noButton, "com.huawei.appmarket", rateSuccessMessage);
    }

    public void RateWithUrl(String rateSuccessMessage)
    {
        if (Application.isEditor)
        {
            return;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        classtype.CallStatic("RateWithUrl", this.name, rateSuccessMessage);
    }

    public void ShowAdCircle()
    {
        if (Application.isEditor)
        {
            return;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        // The three float literals are passed unchanged to the native ShowAdCircle.
        classtype.CallStatic("ShowAdCircle", 0.8f, 0.85f, 1.0f);
    }

    public void HideAdCircle()
    {
        if (Application.isEditor)
        {
            return;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        classtype.CallStatic("HideAdCircle");
    }

    public void ShowAdTriangle()
    {
        if (Application.isEditor)
        {
            return;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        classtype.CallStatic("ShowAdTriangle", 1.0f);
    }

    public void HideAdTriangle()
    {
        if (Application.isEditor)
        {
            return;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        classtype.CallStatic("HideAdTriangle");
    }

    public void ShowBigPic()
    {
        if (Application.isEditor)
        {
            return;
        }
        var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        classtype.CallStatic("ShowBigPic");
    }

    /// <summary>
    /// Unity calls this both when focus is gained and when it is lost; only a gain sends OnResume
    /// to the SDK.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (Application.isEditor)
        {
            return;
        }
        if (focus)
        {
            var classtype = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
            classtype.CallStatic("OnResume");
        }
    }

    /// <summary>
    /// Calls the callback with false in the Editor and on a device alike, skipping a null callback;
    /// it makes no native call.
    /// </summary>
    public void CheckSecondReviewStatus(CheckSecondReviewStatusCallback callback)
    {
        if (Application.isEditor)
        {
            if (callback != null)
            {
                callback(false);
            }

            return;
        }
        if (callback != null)
        {
            callback(false);
        }
    }
}

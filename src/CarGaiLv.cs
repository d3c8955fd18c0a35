/*
 * Holds one fixed win value per car, which WawajiCtrl.GetResult reads as a chance out of 1000.
 * GetInstance builds the shared instance on its first call and fills in the values. Later calls
 * return the same object, so the values are set only that once.
 */
using UnityEngine;

public class CarGaiLv : MonoBehaviour {

    /// <summary>
    /// Static so every caller shares one set of values; GetInstance fills it only while it is null.
    /// </summary>
    public static CarGaiLv mInstance;

    public int huang_kaChe_se;
    public int huang_yaoGuang_se;
    public int huang_shanDian_se;
    public int huang_sheChe_se;

    //青
    public int qing_suv_se;  

    //蓝
    public int lan_huoChe_se;
    public int lan_piKa_se;
    public int lan_kaChe_se;
    public int lan_shanDian_se;

    //绿
    public int lv_yaoGuang_se;
    public int lv_suv_se;
    public int lv_huoChe_se;
    public int lv_juFeng_se;

    //紫
    public int zi_suv_se;

    //橙色
    public int chen_kaChe_se;

    //橘
    public int ju_piKa_se;

    //米色
    public int mi_kaChe_se;

    //灰色
    public int hui_piKa_se;

    //棕色
    public int zong_suv_se;

    //红色
    public int hong_piKa_se;
    public int hong_KaChe_se;
    public int hong_huoChe_se;
    public int hong_yaoGuang_se;

    // Use this for initialization
    void Start () {
		
	}

    public static CarGaiLv GetInstance()
    {
        if(mInstance == null)
        {
            mInstance = new CarGaiLv();
            mInstance.huang_kaChe_se = 300;
            mInstance.huang_yaoGuang_se = 100;
            mInstance.huang_shanDian_se = 10;
            // A value of 0 still wins when the draw is exactly 0, one chance in 1000.
            mInstance.huang_sheChe_se = 0;

            mInstance.qing_suv_se = 0;

            mInstance.lan_huoChe_se = 50;
            mInstance.lan_piKa_se = 200;
            mInstance.lan_kaChe_se = 0;
            mInstance.lan_shanDian_se = 100;

            mInstance.lv_yaoGuang_se = 100;
            mInstance.lv_suv_se = 200;
            mInstance.lv_huoChe_se = 150;
            mInstance.lv_juFeng_se = 50;

            mInstance.zi_suv_se = 150;
            mInstance.chen_kaChe_se = 0;
            mInstance.ju_piKa_se = 250;
            // The largest value here: draws from 0 to 400 win, 401 chances in 1000.
            mInstance.mi_kaChe_se = 400;
            mInstance.hui_piKa_se = 200;
            mInstance.zong_suv_se = 200;

            mInstance.hong_piKa_se = 0;
            mInstance.hong_KaChe_se = 50;
            mInstance.hong_huoChe_se = 100;
            mInstance.hong_yaoGuang_se = 150;
        }

        return mInstance;
    }

}

/*
 * Runs a shop panel for buying three kinds of ammunition (fugas, podkal, comul) for the player's
 * current gun. Each time the panel is enabled, Activate resets the info and price texts to zero,
 * shows the owned counts, and limits each slider to what the money can pay for. A slider callback
 * stores the chosen amount and shows its total price. The matching Buy method charges through
 * Core.Buy and, on success, adds the amount to the gun's ammo, saves, and refreshes
 * Hungar_Camera.init and the GUIPanel_Controller shell panel. Fugas, podkal and comul use price
 * index 0, 1 and 2, ammo column 1, 2 and 3, and shell panel index 0, 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Ammunition : MonoBehaviour
    {
        [SerializeField]
        Text topText;

        /// <summary>
        /// Unit prices indexed 0 fugas, 1 podkal, 2 comul; Activate divides money by each one, so
        /// all three must be nonzero.
        /// </summary>
        [SerializeField]
        int[] prices;
        #region FugasPart
        [SerializeField]
        Slider fugasSLider;
        [SerializeField]
        Text fugasInfo;
        [SerializeField]
        Text buyText;
        [SerializeField]
        Text fugasCount;
        /// <summary>
        /// Last slider value; it is truncated to int when buying, so 2.9 buys 2.
        /// </summary>
        float fugasValue;
        #endregion

        #region PodkalPart
        [SerializeField]
        Slider podkalSLider;
        [SerializeField]
        Text podkalInfo;
        [SerializeField]
        Text buyPodkalText;
        [SerializeField]
        Text podkalCount;
        float podkalValue;
        #endregion

        #region ComulPart
        [SerializeField]
        Slider comullSLider;
        [SerializeField]
        Text comulInfo;
        [SerializeField]
        Text buyComulText;
        [SerializeField]
        Text comulCount;
        float comulValue;
        #endregion

        /// <summary>
        /// Refreshes texts and slider limits every time the panel is shown, so they follow the
        /// money and gun as they are now.
        /// </summary>
        private void OnEnable()
        {
            Activate(true);
        }

        public void Activate(bool _animation)
        {
            SaveDataClass _mydata = Core.myData;

            ///fugas
            fugasInfo.text = Localization.getLocalizedString("fugas_disc") + "\n\n" + Localization.getLocalizedString("buy") + " " + 0 + " " + Localization.getLocalizedString("pcs");
            buyText.text = Localization.getLocalizedString("bFor") + " 0";
            // Row is the current gun and column 1 holds fugas; format "0" prints a whole number.
            fugasCount.text = "X" + _mydata.myGunsAmmo[(int)_mydata.currentGun, 1].ToString("0");

            //podkal
            podkalInfo.text = Localization.getLocalizedString("bb_disc") + "\n\n" + Localization.getLocalizedString("buy") + " " + 0 + " " + Localization.getLocalizedString("pcs");
            buyPodkalText.text = Localization.getLocalizedString("bFor") + " 0";
            podkalCount.text = "X" + _mydata.myGunsAmmo[(int)_mydata.currentGun, 2].ToString("0");

            //comul
            comulInfo.text = Localization.getLocalizedString("comul_disc") + "\n\n" + Localization.getLocalizedString("buy") + " " + 0 + " " + Localization.getLocalizedString("pcs");
            buyComulText.text = Localization.getLocalizedString("bFor") + " 0";
            comulCount.text = "X" + _mydata.myGunsAmmo[(int)_mydata.currentGun, 3].ToString("0");


            //sliders
            fugasSLider.maxValue = Mathf.Clamp((int)_mydata.myMoney / prices[0], 0, 100);
            podkalSLider.maxValue = Mathf.Clamp((int)_mydata.myMoney / prices[1], 0, 100);
            comullSLider.maxValue = Mathf.Clamp((int)_mydata.myMoney / prices[2], 0, 100);
        }

    #region Fugas
    public void SelectFugasCount(float value)
    {
        fugasValue = value;
        fugasInfo.text = Localization.getLocalizedString("fugas_disc") + "\n\n" + Localization.getLocalizedString("buy") + " " + value.ToString("0") + " " + Localization.getLocalizedString("pcs");
        // Shows the price of the raw slider value; e.g. 3 units at price 50 shows 150.
        buyText.text = Localization.getLocalizedString("bFor") + " " + value * prices[0];
    }

    public void BuyFugas()
    {
        // Amounts under 1 after truncation return at once, without touching the slider or charging
        // anything.
        if ((int)fugasValue < 1)
            return;

        SaveDataClass _mydata = Core.myData;
        // Captured before Core.Buy so that SuccesfullBuy receives the amount held before the
        // purchase.
        int _oldmoney = (int)_mydata.myMoney;
        int _allprice = (int)fugasValue * prices[0];

        Debug.Log("Money: " + _mydata.myMoney + "Try Buy " + _allprice);
        // Ammo is added only when Core.Buy reports success; otherwise only the error feedback
        // runs.
        if (Core.Buy(_allprice))
        {
            _mydata.myGunsAmmo[(int)_mydata.currentGun, 1] += (int)fugasValue;
            // Saves after the increment so the new ammo count is persisted.
            Core.SaveData();
            Hungar_Camera.init.SuccesfullBuy(_oldmoney);
            fugasCount.text = "X" + _mydata.myGunsAmmo[(int)_mydata.currentGun, 1].ToString("0");

            Debug.Log("Succesfull my money: " + _mydata.myMoney);
           
            string fugas = _mydata.myGunsAmmo[(int)_mydata.currentGun, 1].ToString();
            // Index 0 marks fugas on the shell panel; the scene is searched for the controller on
            // every successful purchase.
            FindObjectOfType<GUIPanel_Controller>().UpdateShellPanel(fugas, 0);
        }
        else
        {
            Debug.Log("Error");
            Hungar_Camera.init.ErrorBuy();
        }
        // The slider and stored amount go back to zero on both success and failure.
        fugasSLider.value = fugasValue = 0;
    }
    #endregion

    #region Podkal
    /// <summary>
    /// Same flow as the fugas part, using prices[1] and ammo column 2.
    /// </summary>
    public void SelectpodkalCount(float value)
    {
        podkalValue = value;
        podkalInfo.text = Localization.getLocalizedString("bb_disc") + "\n\n" + Localization.getLocalizedString("buy") + " " + value.ToString("0") + " " + Localization.getLocalizedString("pcs");
        buyPodkalText.text = Localization.getLocalizedString("bFor") + " " + value * prices[1];
    }

    public void BuyPodkal()
    {
        if ((int)podkalValue < 1)
            return;

        SaveDataClass _mydata = Core.myData;
        Debug.Log("Try Buy " + podkalValue);
        int _oldmoney = (int)_mydata.myMoney;

        int _allprice = (int)podkalValue * prices[1];
        
        // On success podkal goes to column 2 and shell panel index 1.
        if (Core.Buy(_allprice))
        {
            _mydata.myGunsAmmo[(int)_mydata.currentGun, 2] += (int)podkalValue;
            Core.SaveData();
            Hungar_Camera.init.SuccesfullBuy(_oldmoney);

            podkalCount.text = "X" + _mydata.myGunsAmmo[(int)_mydata.currentGun, 2].ToString("0");
            Debug.Log("Succesfull");
            string podkal = _mydata.myGunsAmmo[(int)_mydata.currentGun, 2].ToString();
            FindObjectOfType<GUIPanel_Controller>().UpdateShellPanel(podkal, 1);
        }
        else
        {
            Debug.Log("Error");
            Hungar_Camera.init.ErrorBuy();
        }
        podkalSLider.value = podkalValue = 0;
    }
    #endregion

    #region Comul
    /// <summary>
    /// Same flow as the fugas part, using prices[2] and ammo column 3.
    /// </summary>
    public void SelectComulCount(float value)
    {
        comulValue = value;
        comulInfo.text = Localization.getLocalizedString("comul_disc") + "\n\n" + Localization.getLocalizedString("buy") + " " + value.ToString("0") + " " + Localization.getLocalizedString("pcs");
        buyComulText.text = Localization.getLocalizedString("bFor") + " " + value * prices[2];
    }

    public void BuyComul()
    {
        if ((int)comulValue < 1)
            return;

        SaveDataClass _mydata = Core.myData;
        int _oldmoney = (int)_mydata.myMoney;

        int _allprice = (int)comulValue * prices[2];

        if (Core.Buy(_allprice))
        {
            _mydata.myGunsAmmo[(int)_mydata.currentGun, 3] += (int)comulValue;
            Core.SaveData();
            Hungar_Camera.init.SuccesfullBuy(_oldmoney);
            comulCount.text = "X" + _mydata.myGunsAmmo[(int)_mydata.currentGun, 3].ToString("0");
            Debug.Log("Succesfull");
            string comul = _mydata.myGunsAmmo[(int)_mydata.currentGun, 3].ToString();
            // Index 2 marks comul on the shell panel.
            FindObjectOfType<GUIPanel_Controller>().UpdateShellPanel(comul, 2);
        }
        else
        {
            Debug.Log("Error");
            Hungar_Camera.init.ErrorBuy();
        }
        comullSLider.value = comulValue = 0;
    }
    #endregion

}

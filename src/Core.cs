using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Holds the loaded save and the shop's money checks. The save is the whole SaveDataClass as JSON
/// in persistentDataPath/data.dat. A new player starts with 5000 money, 10 gold, 1 box, one of each
/// item and 10 / 5 / 5 shells of types 1..3 for every gun.
/// </summary>
public static class Core
{
    public static SaveDataClass myData;
    /// <summary>
    /// Games started since the last full-screen ad.
    /// </summary>
    public static int playCountAds;

    public static string dataPath
    {
        get { return Application.persistentDataPath + "/data.dat"; }
    }

    /// <summary>
    /// Reads the save, or makes a new player's data when there is none.
    /// </summary>
    public static void LoadData()
    {
        if (File.Exists(dataPath))
        {
            myData = JsonConvert.DeserializeObject<SaveDataClass>(File.ReadAllText(dataPath));
        }
        else
        {
            myData = NewData();
        }
    }

    public static void SaveData()
    {
        File.WriteAllText(dataPath, JsonConvert.SerializeObject(myData));
    }

    /// <summary>
    /// Four guns (0 owned and current), skin 0 equipped on each, shell 0 unlimited, five empty
    /// quest slots and twenty achievement flags.
    /// </summary>
    private static SaveDataClass NewData()
    {
        SaveDataClass data = new SaveDataClass();
        data.guns = new ObscuredInt[4];
        data.guns[0] = 1;
        data.myGunsProgress = new ObscuredInt[4];
        data.myGunsFreePoints = new ObscuredInt[4];
        data.myGunsUpgrades = new ObscuredInt[4, 3];
        data.myGunsAmmo = new ObscuredInt[4, 4];
        data.myGunSkins = new ObscuredInt[4, 5];
        for (int i = 0; i < 4; i++)
        {
            data.myGunsAmmo[i, 1] = 10;
            data.myGunsAmmo[i, 2] = 5;
            data.myGunsAmmo[i, 3] = 5;
            data.myGunSkins[i, 0] = 2;
        }
        data.myItems = new ObscuredInt[] { 1, 1, 1, 1 };
        data.achivementsBase = new ObscuredBool[20];
        data.myActiveQuests = new Quest[5];
        data.settings = new GameSettings();
        data.settings.languageSelected = "en";
        data.settings.Volume = 1;
        data.myMoney = 5000;
        data.myGold = 10;
        data.myBoxes = 1;
        return data;
    }

    /// <summary>
    /// Spends _price money when there is enough; false leaves the money as it is.
    /// </summary>
    public static bool Buy(int _price)
    {
        if (myData.myMoney < _price)
        {
            return false;
        }
        myData.myMoney -= _price;
        return true;
    }

    /// <summary>
    /// Spends _price gold when there is enough; false leaves the gold as it is.
    /// </summary>
    public static bool BuyGold(int _price)
    {
        if (myData.myGold < _price)
        {
            return false;
        }
        myData.myGold -= _price;
        return true;
    }

    /// <summary>
    /// The skin equipped (state 2) on gun _gun; 0 when none is.
    /// </summary>
    public static int GetActiveSkin(int _gun)
    {
        for (int i = 0; i < 5; i++)
        {
            if (myData.myGunSkins[_gun, i] == 2)
            {
                return i;
            }
        }
        return 0;
    }

    public static int GetActiveGun()
    {
        return myData.currentGun;
    }

    /// <summary>
    /// Makes gun _gun current and saves, when it is owned.
    /// </summary>
    public static void SelectGun(int _gun)
    {
        if (myData.guns[_gun] > 0)
        {
            myData.currentGun = _gun;
            SaveData();
        }
    }
}

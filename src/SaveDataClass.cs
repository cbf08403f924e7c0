/*
 * Holds the player's saved progress and currencies as one serializable object. Most counters use
 * the ObscuredInt or ObscuredBool wrappers. The timed-level result screen adds to myBoxes before
 * Core.SaveData runs.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SaveDataClass
{
        public ObscuredInt currentGun;
        public ObscuredInt[] guns;
        public ObscuredInt[] myGunsProgress;
        public ObscuredInt[] myGunsFreePoints;
        public ObscuredInt[] myItems;
        public ObscuredInt[,] myGunsUpgrades;
        public ObscuredInt[,] myGunsAmmo;
        public ObscuredInt[,] myGunSkins;
        public ObscuredBool[] achivementsBase;
        /// <summary>
        /// Created with six entries when the object is constructed.
        /// </summary>
        public int[] timeLastLogin = new int[6];
        public double timeOffsetDate;
        public ObscuredInt dayCountPlay;
        public GameSettings settings;
        public ObscuredInt myMoney;
        public ObscuredInt myGold;
        public ObscuredInt myBoxes;
        public ObscuredInt playerLevel;
        public ObscuredInt[] shareInfo;
        public List<LastGameStats> myLastGames;
        public Quest[] myActiveQuests;

}

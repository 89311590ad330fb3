/*
 * Serializable data record with public string, int, bool and int-list fields. Only isReadSignInAd,
 * centCount and coinCount get explicit initializers; the rest start at their type defaults.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class AndroidAndUnityBean
{
    public string sloatName;
    public string receiveKey;
    public string rewardNum;
    public string passGameDes;
    public int signInNum;
    public bool isReadSignInAd = false;
    public int centCount = 0;
    public int coinCount = 0;
    public int easyNum;
    public List<int> target;
    public string currencyNumOne;
    public string currencyNumTwo;
    public string currencyNumThree;
    public string currencyNumFour;
    public string currencyNumFive;
    public string currencyNumSix;
}

/*
 * Keeps the player's name, ID string, numeric ID and device identifier in static fields, so every
 * script reads the same values through the getters without an instance. InitMyID must run before
 * GetMyID or GetDeviceID return anything but defaults.
 */
using UnityEngine;
using System;

public class FirstGameData  {
    //玩家的名字
    public static string playerName, playerID;
    public static long myID;
    public static string deviceID;

    public static void SetPlayerName(string name) {
        // An empty name falls back to a fixed default name. A null name would throw on Length.
        if (name.Length == 0) {
            playerName = "梦之客";
        } else {
            playerName = name;
        }
    }

    /**
     * 初始化ID和机器码
     */
    public static void InitMyID() {
        Guid a = Guid.NewGuid();


        byte[] bb = a.ToByteArray();
         // The pattern yields 15 digits, from the two-digit year down to milliseconds, which
         // parses well inside the long range.
         myID = long.Parse(DateTime.Now.ToString("yyMMddHHmmssfff"));
         deviceID = SystemInfo.deviceUniqueIdentifier;
        
    }


    public static long GetMyID() {
        return myID;
    }

    public static string GetDeviceID() {
        return deviceID;
    }

    public static string GetPlayerName() {
        return playerName;
    }

    public static void SetPlayerID(string id) {
        playerID = id;
    }

    public static string GetPlayerID() {
        return playerID;
    }
}

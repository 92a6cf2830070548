/*
 * A lazily created singleton builds the data for a brand-new character. Identity and device values
 * come from FirstGameData, the character starts at level 1 with fixed base stats and zero
 * currency, and the skill list holds one system skill from SkillUtils.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家工具类
/// </summary>
public class PlayerUtils
{
    private static PlayerUtils instance;
    private PlayerUtils() { }
    public static PlayerUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerUtils();
        }
        return instance;
    }

    /// <summary>
    /// 新角色: 1级 , 基础属性 , 初始技能
    /// </summary>
    public PlayerDataEntity InitPlayerData()
    {
        // Rate fields hold fractions, as equipment rolls do: bob and miss at 0.05 read as 5%, and
        // zoz at 0.01 reads as 1%. The starting skill from InitDoubleAttack1 is already active and
        // needs only level 1.
        return new PlayerDataEntity()
        {
            id = FirstGameData.GetMyID(),
            objName = FirstGameData.GetPlayerName(),
            cpuSerial = FirstGameData.GetDeviceID(),
            level = 1,
            currexp = 0,
            //ExpControlScript: 1级经验 1 * 1 * (1 * 20)
            nextExp = 20,
            exp = 1,
            glod = 0,
            silver = 0,
            taskMark = 0,
            resolve = 0,
            vipLevel = 0,
            buyCount = 0,
            hp = 300,
            hpN = 0,
            initHPN = 0,
            hpNAdd = 20,
            hpNRcp = 0,
            ak = 30,
            bk = 10,
            retHp = 0,
            retHps = 0,
            bob = 0.05f,
            zoz = 0.01f,
            miss = 0.05f,
            nobk = 0,
            akrun = 0,
            diffKills = 0,
            fullHPN = 0,
            hide = 0,
            glodprc = 1,
            addLevelHP = 60,
            addLevelAK = 6,
            addLevelBK = 3,
            currSkillsNo = 0,
            skills = new List<SkillEntity>() { SkillUtils.GetInstance().InitDoubleAttack1() }
        };
    }
}

/*
 * Looks up UI text by key: each member of the nested enum maps to the same-named string field on
 * the record returned by GetConfig.GetInst().languagesConfig.GetCfg(), and SetLanguage copies that
 * field out through one large switch. When the component sits on a GameObject, Unity runs the
 * lookup for its Inspector-chosen key every time the component is enabled. Other code can call
 * SetLanguage with any key and use the returned string. Each call that gets past the config null
 * check stores its key back in languageTextEnum, so the component keeps the last key it looked up.
 * Nothing is cached: every call reads the config again.
 */
using UnityEngine;

/// <summary>
/// Unity component holding one text key, plus a static accessor and the nested key enum, which code
/// outside the class refers to as GetLanguage.LanguageTextEnum.
/// </summary>
public class GetLanguage : MonoBehaviour
{
    /// <summary>
    /// Public fields on a MonoBehaviour are serialized by Unity and can be edited per instance in
    /// the Inspector; isFormat starts out false.
    /// </summary>
    public bool isFormat;
    public string[] formatStrs;

    /// <summary>
    /// The key this component resolves when it is enabled. Unity stores an enum field as its
    /// integer value, so this Inspector choice turns into a different key if members are inserted
    /// or reordered ahead of it in LanguageTextEnum. Every SetLanguage call that passes the config
    /// null check overwrites it.
    /// </summary>
    public LanguageTextEnum languageTextEnum;

    /// <summary>
    /// Static slot that only GetInst reads and writes; components placed in a scene never assign
    /// it, so GetInst does not hand back one of those.
    /// </summary>
    private static GetLanguage inst;

    /// <summary>
    /// Serialized flag that starts true on every new instance, including one built by GetInst.
    /// </summary>
    public bool isInit = true;

    /// <summary>
    /// Returns the static inst, first storing a freshly constructed GetLanguage in it whenever the
    /// null check on inst succeeds.
    /// </summary>
    public static GetLanguage GetInst()
    {
        if (inst == null)
        {
            // An object built with new is attached to no GameObject, so Unity never calls OnEnable
            // on it and its fields keep their initial values; for example, languageTextEnum stays
            // touch (0).
            inst = new GetLanguage();
        }
        return inst;
    }

    /// <summary>
    /// Unity calls this each time the component becomes enabled, including the first activation, so
    /// the lookup runs again whenever the object is switched back on.
    /// </summary>
    private void OnEnable()
    {
        // Passes the stored key back into SetLanguage, so the assignment inside leaves the field
        // unchanged. If the config has not loaded yet, the call returns early and has no effect.
        SetLanguage(languageTextEnum);
    }

    /// <summary>
    /// Resolves lang to text and records it as the current key. The result is the config string for
    /// lang; it is string.Empty when no config is loaded or when lang has no case below. Otherwise
    /// it is whatever the config field holds, which for a string field can itself be null or empty.
    /// </summary>
    public string SetLanguage(LanguageTextEnum lang)
    {
        // This guard has to come before any GetCfg() call because every case dereferences
        // languagesConfig. Returning here also skips the assignment below, so a call made before
        // the config loads leaves the stored key as it was.
        if(GetConfig.GetInst().languagesConfig == null)
        {
            // Returns string.Empty rather than null in the not-loaded case.
            return string.Empty;
        }
        // Assigned before the switch, so a key with no case below is still stored even though its
        // text comes back empty.
        languageTextEnum = lang;
        // This starting value is what the method returns when no case matches, for example when
        // lang is travelDistance.
        string s = string.Empty;

        // Each case fetches GetConfig.GetInst() and GetCfg() again instead of sharing one local,
        // so the record used is whatever GetCfg returns at that moment. The order of the cases has
        // no effect on which one matches.
        switch (lang)
        {
            // Every case copies the config field whose name matches the enum member exactly.
            // Adding a text key takes three matching edits: a member in LanguageTextEnum, a
            // same-named field on the config record, and a case here. Without the case, the key
            // compiles but returns an empty string.
            case LanguageTextEnum.touch:
                s = GetConfig.GetInst().languagesConfig.GetCfg().touch;
                break;
            case LanguageTextEnum.bag:
                s = GetConfig.GetInst().languagesConfig.GetCfg().bag;
                break;
            case LanguageTextEnum.store:
                s = GetConfig.GetInst().languagesConfig.GetCfg().store;
                break;
            case LanguageTextEnum.weapon:
                s = GetConfig.GetInst().languagesConfig.GetCfg().weapon;
                break;
            case LanguageTextEnum.upgrade:
                s = GetConfig.GetInst().languagesConfig.GetCfg().upgrade;
                break;
            case LanguageTextEnum.info:
                s = GetConfig.GetInst().languagesConfig.GetCfg().info;
                break;
            case LanguageTextEnum.achieve:
                s = GetConfig.GetInst().languagesConfig.GetCfg().achieve;
                break;
            case LanguageTextEnum.setting:
                s = GetConfig.GetInst().languagesConfig.GetCfg().setting;
                break;
            case LanguageTextEnum.fight:
                s = GetConfig.GetInst().languagesConfig.GetCfg().fight;
                break;
            case LanguageTextEnum.accept:
                s = GetConfig.GetInst().languagesConfig.GetCfg().accept;
                break;
            case LanguageTextEnum.claim:
                s = GetConfig.GetInst().languagesConfig.GetCfg().claim;
                break;
            case LanguageTextEnum.reward:
                s = GetConfig.GetInst().languagesConfig.GetCfg().reward;
                break;
            case LanguageTextEnum.cangku:
                s = GetConfig.GetInst().languagesConfig.GetCfg().cangku;
                break;
            case LanguageTextEnum.use:
                s = GetConfig.GetInst().languagesConfig.GetCfg().use;
                break;
            case LanguageTextEnum.buy:
                s = GetConfig.GetInst().languagesConfig.GetCfg().buy;
                break;
            case LanguageTextEnum.repair:
                s = GetConfig.GetInst().languagesConfig.GetCfg().repair;
                break;
            case LanguageTextEnum.complete:
                s = GetConfig.GetInst().languagesConfig.GetCfg().complete;
                break;
            case LanguageTextEnum.hurt:
                s = GetConfig.GetInst().languagesConfig.GetCfg().hurt;
                break;
            case LanguageTextEnum.danjia:
                s = GetConfig.GetInst().languagesConfig.GetCfg().danjia;
                break;
            case LanguageTextEnum.naijiu:
                s = GetConfig.GetInst().languagesConfig.GetCfg().naijiu;
                break;
            case LanguageTextEnum.speed:
                s = GetConfig.GetInst().languagesConfig.GetCfg().speed;
                break;
            case LanguageTextEnum.mainGun:
                s = GetConfig.GetInst().languagesConfig.GetCfg().mainGun;
                break;
            case LanguageTextEnum.subGun:
                s = GetConfig.GetInst().languagesConfig.GetCfg().subGun;
                break;
            case LanguageTextEnum.upEnergeTime:
                s = GetConfig.GetInst().languagesConfig.GetCfg().upEnergeTime;
                break;
            case LanguageTextEnum.downEnergeTime:
                s = GetConfig.GetInst().languagesConfig.GetCfg().downEnergeTime;
                break;
            case LanguageTextEnum.myInfo:
                s = GetConfig.GetInst().languagesConfig.GetCfg().myInfo;
                break;
            case LanguageTextEnum.shadishu:
                s = GetConfig.GetInst().languagesConfig.GetCfg().shadishu;
                break;
            case LanguageTextEnum.baotou:
                s = GetConfig.GetInst().languagesConfig.GetCfg().baotou;
                break;
            case LanguageTextEnum.baotouLv:
                s = GetConfig.GetInst().languagesConfig.GetCfg().baotouLv;
                break;
            case LanguageTextEnum.jiluDate:
                s = GetConfig.GetInst().languagesConfig.GetCfg().jiluDate;
                break;
            case LanguageTextEnum.danchangShadi:
                s = GetConfig.GetInst().languagesConfig.GetCfg().danchangShadi;
                break;
            case LanguageTextEnum.baotouLianji:
                s = GetConfig.GetInst().languagesConfig.GetCfg().baotouLianji;
                break;
            case LanguageTextEnum.story:
                s = GetConfig.GetInst().languagesConfig.GetCfg().story;
                break;
            case LanguageTextEnum.kefu:
                s = GetConfig.GetInst().languagesConfig.GetCfg().kefu;
                break;
            // freeGold, freeCoins and freeCoins2 are separate members that read separate fields,
            // so none of them falls back to another one's text.
            case LanguageTextEnum.freeGold:
                s = GetConfig.GetInst().languagesConfig.GetCfg().freeGold;
                break;
            case LanguageTextEnum.moveSpeed:
                s = GetConfig.GetInst().languagesConfig.GetCfg().moveSpeed;
                break;
            case LanguageTextEnum.slow:
                s = GetConfig.GetInst().languagesConfig.GetCfg().slow;
                break;
            case LanguageTextEnum.fast:
                s = GetConfig.GetInst().languagesConfig.GetCfg().fast;
                break;
            case LanguageTextEnum.volume:
                s = GetConfig.GetInst().languagesConfig.GetCfg().volume;
                break;
            case LanguageTextEnum.buyAllGuns:
                s = GetConfig.GetInst().languagesConfig.GetCfg().buyAllGuns;
                break;
            case LanguageTextEnum.yuanjia:
                s = GetConfig.GetInst().languagesConfig.GetCfg().yuanjia;
                break;
            case LanguageTextEnum.retry:
                s = GetConfig.GetInst().languagesConfig.GetCfg().retry;
                break;
            case LanguageTextEnum.resume:
                s = GetConfig.GetInst().languagesConfig.GetCfg().resume;
                break;
            case LanguageTextEnum.exit:
                s = GetConfig.GetInst().languagesConfig.GetCfg().exit;
                break;
            case LanguageTextEnum.riqi:
                s = GetConfig.GetInst().languagesConfig.GetCfg().riqi;
                break;
            case LanguageTextEnum.renwujiangli:
                s = GetConfig.GetInst().languagesConfig.GetCfg().renwujiangli;
                break;
            case LanguageTextEnum.zongjiangli:
                s = GetConfig.GetInst().languagesConfig.GetCfg().zongjiangli;
                break;
            case LanguageTextEnum.renwuwancheng:
                s = GetConfig.GetInst().languagesConfig.GetCfg().renwuwancheng;
                break;
            case LanguageTextEnum.siwang:
                s = GetConfig.GetInst().languagesConfig.GetCfg().siwang;
                break;
            case LanguageTextEnum.jixuciguanqia:
                s = GetConfig.GetInst().languagesConfig.GetCfg().jixuciguanqia;
                break;
            case LanguageTextEnum.congtouzailai:
                s = GetConfig.GetInst().languagesConfig.GetCfg().congtouzailai;
                break;
            case LanguageTextEnum.tips:
                s = GetConfig.GetInst().languagesConfig.GetCfg().tips;
                break;
            case LanguageTextEnum.zombieNotMove:
                s = GetConfig.GetInst().languagesConfig.GetCfg().zombieNotMove;
                break;
            case LanguageTextEnum.restore:
                s = GetConfig.GetInst().languagesConfig.GetCfg().restore;
                break;
            case LanguageTextEnum.getGold:
                s = GetConfig.GetInst().languagesConfig.GetCfg().getGold;
                break;
            // freeResurrection and the capitalized Resurrection are distinct members reading
            // distinct fields.
            case LanguageTextEnum.freeResurrection:
                s = GetConfig.GetInst().languagesConfig.GetCfg().freeResurrection;
                break;
            case LanguageTextEnum.sound:
                s = GetConfig.GetInst().languagesConfig.GetCfg().sound;
                break;
            case LanguageTextEnum.music:
                s = GetConfig.GetInst().languagesConfig.GetCfg().music;
                break;
            case LanguageTextEnum.score:
                s = GetConfig.GetInst().languagesConfig.GetCfg().score;
                break;
            case LanguageTextEnum.continued:
                s = GetConfig.GetInst().languagesConfig.GetCfg().continued;
                break;
            case LanguageTextEnum.back:
                s = GetConfig.GetInst().languagesConfig.GetCfg().back;
                break;
            case LanguageTextEnum.moreGame:
                s = GetConfig.GetInst().languagesConfig.GetCfg().moreGame;
                break;
            case LanguageTextEnum.options:
                s = GetConfig.GetInst().languagesConfig.GetCfg().options;
                break;
            case LanguageTextEnum.freeCoins:
                s = GetConfig.GetInst().languagesConfig.GetCfg().freeCoins;
                break;
            case LanguageTextEnum.play:
                s = GetConfig.GetInst().languagesConfig.GetCfg().play;
                break;
            case LanguageTextEnum.selectLevel:
                s = GetConfig.GetInst().languagesConfig.GetCfg().selectLevel;
                break;
            case LanguageTextEnum.youHave:
                s = GetConfig.GetInst().languagesConfig.GetCfg().youHave;
                break;
            case LanguageTextEnum.noGold:
                s = GetConfig.GetInst().languagesConfig.GetCfg().noGold;
                break;
            // whatchAD and watch are two independent keys; choosing one returns that field's text,
            // never the other's.
            case LanguageTextEnum.whatchAD:
                s = GetConfig.GetInst().languagesConfig.GetCfg().whatchAD;
                break;
            case LanguageTextEnum.watch:
                s = GetConfig.GetInst().languagesConfig.GetCfg().watch;
                break;
            case LanguageTextEnum.mainMenu:
                s = GetConfig.GetInst().languagesConfig.GetCfg().mainMenu;
                break;
            case LanguageTextEnum.earned:
                s = GetConfig.GetInst().languagesConfig.GetCfg().earned;
                break;
            case LanguageTextEnum.bestScore:
                s = GetConfig.GetInst().languagesConfig.GetCfg().bestScore;
                break;
            case LanguageTextEnum.crashed:
                s = GetConfig.GetInst().languagesConfig.GetCfg().crashed;
                break;
            case LanguageTextEnum.free:
                s = GetConfig.GetInst().languagesConfig.GetCfg().free;
                break;
            case LanguageTextEnum.cancel:
                s = GetConfig.GetInst().languagesConfig.GetCfg().cancel;
                break;
            case LanguageTextEnum.ranking:
                s = GetConfig.GetInst().languagesConfig.GetCfg().ranking;
                break;
            case LanguageTextEnum.trophies:
                s = GetConfig.GetInst().languagesConfig.GetCfg().trophies;
                break;
            case LanguageTextEnum.reviews:
                s = GetConfig.GetInst().languagesConfig.GetCfg().reviews;
                break;
            case LanguageTextEnum.buyCoin:
                s = GetConfig.GetInst().languagesConfig.GetCfg().buyCoin;
                break;
            // The switch lists onceBuy, coin, removeAD, save and waiting in a different order from
            // the enum, where save and waiting come before coin. Matching is by value, so this
            // order changes nothing.
            case LanguageTextEnum.onceBuy:
                s = GetConfig.GetInst().languagesConfig.GetCfg().onceBuy;
                break;
            case LanguageTextEnum.coin:
                s = GetConfig.GetInst().languagesConfig.GetCfg().coin;
                break;
            case LanguageTextEnum.removeAD:
                s = GetConfig.GetInst().languagesConfig.GetCfg().removeAD;
                break;
            case LanguageTextEnum.save:
                s = GetConfig.GetInst().languagesConfig.GetCfg().save;
                break;
            case LanguageTextEnum.waiting:
                s = GetConfig.GetInst().languagesConfig.GetCfg().waiting;
                break;
            case LanguageTextEnum.mission:
                s = GetConfig.GetInst().languagesConfig.GetCfg().mission;
                break;
            case LanguageTextEnum.freeCoins2:
                s = GetConfig.GetInst().languagesConfig.GetCfg().freeCoins2;
                break;
            case LanguageTextEnum.or:
                s = GetConfig.GetInst().languagesConfig.GetCfg().or;
                break;
            case LanguageTextEnum.toBeContinued:
                s = GetConfig.GetInst().languagesConfig.GetCfg().toBeContinued;
                break;
            case LanguageTextEnum.Resurrection:
                s = GetConfig.GetInst().languagesConfig.GetCfg().Resurrection;
                break;
            case LanguageTextEnum.easy:
                s = GetConfig.GetInst().languagesConfig.GetCfg().easy;
                break;
            case LanguageTextEnum.normal:
                s = GetConfig.GetInst().languagesConfig.GetCfg().normal;
                break;
            case LanguageTextEnum.hard:
                s = GetConfig.GetInst().languagesConfig.GetCfg().hard;
                break;
            case LanguageTextEnum.used:
                s = GetConfig.GetInst().languagesConfig.GetCfg().used;
                break;
            case LanguageTextEnum.level:
                s = GetConfig.GetInst().languagesConfig.GetCfg().level;
                break;
            case LanguageTextEnum.missile:
                s = GetConfig.GetInst().languagesConfig.GetCfg().missile;
                break;
            case LanguageTextEnum.prop:
                s = GetConfig.GetInst().languagesConfig.GetCfg().prop;
                break;
            case LanguageTextEnum.gun:
                s = GetConfig.GetInst().languagesConfig.GetCfg().gun;
                break;
            case LanguageTextEnum.character:
                s = GetConfig.GetInst().languagesConfig.GetCfg().character;
                break;
            case LanguageTextEnum.killZombie:
                s = GetConfig.GetInst().languagesConfig.GetCfg().killZombie;
                break;
            case LanguageTextEnum.continuousKillZombie:
                s = GetConfig.GetInst().languagesConfig.GetCfg().continuousKillZombie;
                break;
            case LanguageTextEnum.wreckDrum:
                s = GetConfig.GetInst().languagesConfig.GetCfg().wreckDrum;
                break;
            case LanguageTextEnum.killAllZombies:
                s = GetConfig.GetInst().languagesConfig.GetCfg().killAllZombies;
                break;
            case LanguageTextEnum.onlyUseGun:
                s = GetConfig.GetInst().languagesConfig.GetCfg().onlyUseGun;
                break;
            case LanguageTextEnum.moreBloodSuccess:
                s = GetConfig.GetInst().languagesConfig.GetCfg().moreBloodSuccess;
                break;
            case LanguageTextEnum.useBloodBag:
                s = GetConfig.GetInst().languagesConfig.GetCfg().useBloodBag;
                break;
            case LanguageTextEnum.useMissile:
                s = GetConfig.GetInst().languagesConfig.GetCfg().useMissile;
                break;
            case LanguageTextEnum.wreckCar:
                s = GetConfig.GetInst().languagesConfig.GetCfg().wreckCar;
                break;
            case LanguageTextEnum.getBox:
                s = GetConfig.GetInst().languagesConfig.GetCfg().getBox;
                break;
            // The spelling returnd appears on both the enum member and the config field. Renaming
            // only one side stops this case from compiling.
            case LanguageTextEnum.returnd:
                s = GetConfig.GetInst().languagesConfig.GetCfg().returnd;
                break;
            case LanguageTextEnum.chapter:
                s = GetConfig.GetInst().languagesConfig.GetCfg().chapter;
                break;
            // This label matches only endLess with a capital L (value 111). The lowercase endless
            // member (142) is a different value with no case, so SetLanguage(endless) returns
            // string.Empty.
            case LanguageTextEnum.endLess:
                s = GetConfig.GetInst().languagesConfig.GetCfg().endLess;
                break;
            case LanguageTextEnum.completeReward:
                s = GetConfig.GetInst().languagesConfig.GetCfg().completeReward;
                break;
            case LanguageTextEnum.firstCompleteReward:
                s = GetConfig.GetInst().languagesConfig.GetCfg().firstCompleteReward;
                break;
            case LanguageTextEnum.allStarCompleteReward:
                s = GetConfig.GetInst().languagesConfig.GetCfg().allStarCompleteReward;
                break;
            case LanguageTextEnum.killReward:
                s = GetConfig.GetInst().languagesConfig.GetCfg().killReward;
                break;
            case LanguageTextEnum.summary:
                s = GetConfig.GetInst().languagesConfig.GetCfg().summary;
                break;
            case LanguageTextEnum.needScore:
                s = GetConfig.GetInst().languagesConfig.GetCfg().needScore;
                break;
            case LanguageTextEnum.needTime:
                s = GetConfig.GetInst().languagesConfig.GetCfg().needTime;
                break;
            case LanguageTextEnum.next:
                s = GetConfig.GetInst().languagesConfig.GetCfg().next;
                break;
            case LanguageTextEnum.needStar:
                s = GetConfig.GetInst().languagesConfig.GetCfg().needStar;
                break;
            case LanguageTextEnum.developing:
                s = GetConfig.GetInst().languagesConfig.GetCfg().developing;
                break;
            case LanguageTextEnum.life:
                s = GetConfig.GetInst().languagesConfig.GetCfg().life;
                break;
            case LanguageTextEnum.magnet:
                s = GetConfig.GetInst().languagesConfig.GetCfg().magnet;
                break;
            // In the enum, travelDistance, travelGet, destroyCars, getsprintEffect and killBOSS
            // sit between magnet and get, and none of them has a case. Each of them ends the
            // switch with s still empty, although the key is stored.
            case LanguageTextEnum.get:
                s = GetConfig.GetInst().languagesConfig.GetCfg().get;
                break;
            case LanguageTextEnum.geted:

                s = GetConfig.GetInst().languagesConfig.GetCfg().geted;
                break;
            case LanguageTextEnum.ok:
                s = GetConfig.GetInst().languagesConfig.GetCfg().ok;
                break;
            case LanguageTextEnum.failedName:
                s = GetConfig.GetInst().languagesConfig.GetCfg().failedName;
                break;
            case LanguageTextEnum.failedNameNull:
                s = GetConfig.GetInst().languagesConfig.GetCfg().failedNameNull;
                break;
            case LanguageTextEnum.minganci:
                s = GetConfig.GetInst().languagesConfig.GetCfg().minganci;
                break;
            case LanguageTextEnum.failedNameHave:
                s = GetConfig.GetInst().languagesConfig.GetCfg().failedNameHave;
                break;
            case LanguageTextEnum.failedNameNetwork:
                s = GetConfig.GetInst().languagesConfig.GetCfg().failedNameNetwork;
                break;
            // max is an ordinary key (value 137), not a count or upper bound of the enum;
            // getCrystal is the last member.
            case LanguageTextEnum.max:
                s = GetConfig.GetInst().languagesConfig.GetCfg().max;
                break;
            case LanguageTextEnum.renameTip:
                s = GetConfig.GetInst().languagesConfig.GetCfg().renameTip;
                break;
            case LanguageTextEnum.enterName:
                s = GetConfig.GetInst().languagesConfig.GetCfg().enterName;
                break;
            case LanguageTextEnum.me:
                s = GetConfig.GetInst().languagesConfig.GetCfg().me;
                break;
            case LanguageTextEnum.career:
                s = GetConfig.GetInst().languagesConfig.GetCfg().career;
                break;
            case LanguageTextEnum.leaderboards:
                s = GetConfig.GetInst().languagesConfig.GetCfg().leaderboards;
                break;
            case LanguageTextEnum.objectives:
                s = GetConfig.GetInst().languagesConfig.GetCfg().objectives;
                break;
            case LanguageTextEnum.dailyObjectives:
                s = GetConfig.GetInst().languagesConfig.GetCfg().dailyObjectives;
                break;
            case LanguageTextEnum.gift:
                s = GetConfig.GetInst().languagesConfig.GetCfg().gift;
                break;
            case LanguageTextEnum.dailyGift:
                s = GetConfig.GetInst().languagesConfig.GetCfg().dailyGift;
                break;
            case LanguageTextEnum.vibrate:
                s = GetConfig.GetInst().languagesConfig.GetCfg().vibrate;
                break;
            case LanguageTextEnum.commander:
                s = GetConfig.GetInst().languagesConfig.GetCfg().commander;
                break;
            case LanguageTextEnum.giftCode:
                s = GetConfig.GetInst().languagesConfig.GetCfg().giftCode;
                break;
            case LanguageTextEnum.diamond:
                s = GetConfig.GetInst().languagesConfig.GetCfg().diamond;
                break;
            case LanguageTextEnum.energy:
                s = GetConfig.GetInst().languagesConfig.GetCfg().energy;
                break;
            case LanguageTextEnum.skill:
                s = GetConfig.GetInst().languagesConfig.GetCfg().skill;
                break;
            // The qualified LanguageTextEnum.name refers to the enum member, not the Object.name
            // property the component inherits, and GetCfg().name is the config record's field.
            case LanguageTextEnum.name:
                s = GetConfig.GetInst().languagesConfig.GetCfg().name;
                break;
            case LanguageTextEnum.fullBlood:
                s = GetConfig.GetInst().languagesConfig.GetCfg().fullBlood;
                break;
            case LanguageTextEnum.noEnergy:
                s = GetConfig.GetInst().languagesConfig.GetCfg().noEnergy;
                break;
            case LanguageTextEnum.buyEnergy:
                s = GetConfig.GetInst().languagesConfig.GetCfg().buyEnergy;
                break;
            case LanguageTextEnum.useTime:
                s = GetConfig.GetInst().languagesConfig.GetCfg().useTime;
                break;
            case LanguageTextEnum.pause:
                s = GetConfig.GetInst().languagesConfig.GetCfg().pause;
                break;
            case LanguageTextEnum.relive:
                s = GetConfig.GetInst().languagesConfig.GetCfg().relive;
                break;
            case LanguageTextEnum.noCrystal:
                s = GetConfig.GetInst().languagesConfig.GetCfg().noCrystal;
                break;
            case LanguageTextEnum.showAD:
                s = GetConfig.GetInst().languagesConfig.GetCfg().showAD;
                break;
            // Final case. An int cast to LanguageTextEnum that names no member, such as 164 or -1,
            // matches nothing and also gives string.Empty.
            case LanguageTextEnum.getCrystal:
                s = GetConfig.GetInst().languagesConfig.GetCfg().getCrystal;
                break;
        }
        // The string is returned as the config stores it; this method applies no formatting, and
        // formatStrs plays no part in the lookup.
        return s;
    }




    /// <summary>
    /// Nested enum whose implicit values count up from 0 in declaration order, 164 members in all.
    /// Unity serializes enum fields such as languageTextEnum as these integers. Inserting, removing
    /// or reordering a member therefore shifts every later value and changes which key existing
    /// scene and prefab components point at. Adding at the end keeps existing values.
    /// </summary>
    public enum LanguageTextEnum
    {
        /// <summary>
        /// touch = 0, bag = 1, store = 2, and so on, one value per line.
        /// </summary>
        touch,
        bag,
        store,
        weapon,
        upgrade,
        info,
        achieve,
        setting,
        fight,
        accept,
        claim,
        reward,
        cangku,
        use,
        buy,
        repair,
        complete,
        hurt,
        danjia,
        naijiu,
        speed,
        mainGun,
        subGun,
        upEnergeTime,
        downEnergeTime,
        myInfo,
        shadishu,
        baotou,
        baotouLv,
        jiluDate,
        danchangShadi,
        baotouLianji,
        story,
        kefu,
        freeGold,
        moveSpeed,
        slow,
        fast,
        volume,
        buyAllGuns,
        yuanjia,
        retry,
        resume,
        exit,
        riqi,
        renwujiangli,
        zongjiangli,
        renwuwancheng,
        siwang,
        jixuciguanqia,
        congtouzailai,
        tips,
        zombieNotMove,
        restore,
        getGold,
        freeResurrection,
        sound,
        music,
        score,
        continued,
        back,
        moreGame,
        options,
        freeCoins,
        play,
        selectLevel,
        youHave,
        noGold,
        whatchAD,
        watch,
        mainMenu,
        earned,
        bestScore,
        crashed,
        free,
        cancel,
        ranking,
        trophies,
        reviews,
        buyCoin,
        onceBuy,
        /// <summary>
        /// save is 81 and coin is 83 here, even though the switch handles coin first.
        /// </summary>
        save,
        waiting,
        coin,
        removeAD,
        mission,
        freeCoins2,
        or,
        toBeContinued,
        Resurrection,
        easy,
        normal,
        hard,
        used,
        level,
        missile,
        prop,
        gun,
        character,
        killZombie,
        continuousKillZombie,
        wreckDrum,
        killAllZombies,
        onlyUseGun,
        moreBloodSuccess,
        useBloodBag,
        useMissile,
        wreckCar,
        getBox,
        returnd,
        chapter,
        endLess,
        completeReward,
        firstCompleteReward,
        allStarCompleteReward,
        killReward,
        summary,
        needScore,
        needTime,
        next,
        needStar,
        developing,
        life,
        magnet,
        /// <summary>
        /// Values 124 to 128, travelDistance through killBOSS, have no case in SetLanguage.
        /// Selecting any of them stores the key but yields empty text.
        /// </summary>
        travelDistance,
        travelGet,
        destroyCars,
        getsprintEffect,
        killBOSS,
        /// <summary>
        /// get is 129, directly after the five unhandled members.
        /// </summary>
        get,
        geted,
        ok,
        failedName,
        failedNameNull,
        minganci,
        failedNameHave,
        failedNameNetwork,
        max,
        renameTip,
        enterName,
        me,
        career,
        /// <summary>
        /// endless (142) differs from endLess (111) only in letter case, and only endLess is
        /// handled by SetLanguage.
        /// </summary>
        endless,
        leaderboards,
        objectives,
        dailyObjectives,
        gift,
        dailyGift,
        vibrate,
        commander,
        giftCode,
        diamond,
        energy,
        skill,
        name,
        fullBlood,
        noEnergy,
        buyEnergy,
        useTime,
        pause,
        relive,
        noCrystal,
        showAD,
        /// <summary>
        /// getCrystal is 163, the highest value. Members added after it leave every existing
        /// serialized value intact.
        /// </summary>
        getCrystal,
    }
}

/*
 * Holds the game's fixed catalogues of tools, tempation abilities, jail seat tiers, quests,
 * tempations, sinners, languages, caves and coin packs as static dictionaries built on first use.
 * Each public getter checks its private backing field, fills it with hard-coded entries on the
 * first call, and returns that same instance on every later call. No call order is needed, and all
 * callers share one dictionary per catalogue. The small classes at the end are plain field holders
 * used as the dictionary values, filled here through object initializers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameEngine;
using DG.Tweening;
 

//База данных 
public class GameDatabase {

    /// <summary>
    /// Cache behind GetTools, keyed by tool id string. It stays null until the first GetTools call
    /// and is never reset afterwards.
    /// </summary>
    private static Dictionary<string, ToolData> _tools;

    /// <summary>
    /// Cache behind GetTempationAbilities; like every cache here, it is filled once and then shared
    /// by reference.
    /// </summary>
    private static Dictionary<string, TempationAbility> _tempationAbilities;

    /// <summary>
    /// Returns the shared tool table. Reading GetTools()["Tool-Axes"].Cost gives 1500. An unknown
    /// key makes the Dictionary indexer throw KeyNotFoundException, so callers unsure of a key
    /// should use TryGetValue. Changes a caller makes to the returned dictionary or its ToolData
    /// objects are seen by every later caller, because the same instances are returned.
    /// </summary>
    public static Dictionary<string, ToolData> GetTools() {
        // The field is assigned before any Add runs. If an Add throws, for example on a key added
        // twice, the field already holds a partly filled dictionary, and later calls return that
        // partial table without retrying.
        if (_tools == null) {
            _tools = new Dictionary<string, ToolData>();
            // Entries are grouped by CaveId, ten per cave for caves 1, 2 and 3. Within a group,
            // Cost and DamageCoeficent never decrease from one line to the next. Dictionary.Add
            // throws ArgumentException on a repeated key, so each new id must be unique.
            _tools.Add("Tool-Tree", new ToolData { Cost = 10, DamageCoeficent = 1, CaveId = 1, StoreName = "tool_tree" });
            _tools.Add("Tool-Boiler", new ToolData { Cost = 10, DamageCoeficent = 2, CaveId = 1, StoreName = "tool_boiler" });
            _tools.Add("Tool-Saw", new ToolData { Cost = 10, DamageCoeficent = 1, CaveId = 1, StoreName = "tool_saw" });
            _tools.Add("Tool-Basket", new ToolData { Cost = 10, DamageCoeficent = 1, CaveId = 1, StoreName = "tool_basket" });
            _tools.Add("Tool-Mace", new ToolData { Cost = 10, DamageCoeficent = 1, CaveId = 1, StoreName = "tool_mace" });
            _tools.Add("Tool-Press", new ToolData { Cost = 10, DamageCoeficent = 2, CaveId = 1, StoreName = "tool_press" });
            // The first entries of each cave cost 10, then costs jump into the thousands. In cave
            // 1 the 1500 entry here is the first costly one.
            _tools.Add("Tool-Axes", new ToolData { Cost = 1500, DamageCoeficent = 2, CaveId = 1, StoreName = "tool_axes" });
            _tools.Add("Tool-Skeletons", new ToolData { Cost = 2450, DamageCoeficent = 2, CaveId = 1, StoreName = "tool_skeletons" });
            _tools.Add("Tool-Train", new ToolData { Cost = 2700, DamageCoeficent = 2, CaveId = 1, StoreName = "tool_train" });
            _tools.Add("Tool-King-Boom", new ToolData { Cost = 3000, DamageCoeficent = 3, CaveId = 1, StoreName = "tool_king_boom" });

            // In cave 2, DamageCoeficent starts at 2 and reaches 5 on the last entry at Cost 3850.
            _tools.Add("Tool-Stakes", new ToolData { Cost = 10, DamageCoeficent = 2, CaveId = 2, StoreName = "tool_stakes" });
            _tools.Add("Tool-Thorns", new ToolData { Cost = 10, DamageCoeficent = 2, CaveId = 2, StoreName = "tool_thorns" });
            _tools.Add("Tool-Hedgedog", new ToolData { Cost = 10, DamageCoeficent = 2, CaveId = 2, StoreName = "tool_hedgedog" });
            _tools.Add("Tool-Grater", new ToolData { Cost = 1500, DamageCoeficent = 3, CaveId = 2, StoreName = "tool_grater" });
            _tools.Add("Tool-Juiser", new ToolData { Cost = 1600, DamageCoeficent = 3, CaveId = 2, StoreName = "tool_juiser" });
            _tools.Add("Tool-Crazy", new ToolData { Cost = 2150, DamageCoeficent = 3, CaveId = 2, StoreName = "tool_crazy" });
            _tools.Add("Tool-Tnt", new ToolData { Cost = 2500, DamageCoeficent = 4, CaveId = 2, StoreName = "tool_tnt" });
            _tools.Add("Tool-Rock", new ToolData { Cost = 2800, DamageCoeficent = 4, CaveId = 2, StoreName = "tool_rock" });
            _tools.Add("Tool-Black-Hole", new ToolData { Cost = 3600, DamageCoeficent = 4, CaveId = 2, StoreName = "tool_black_hole" });
            _tools.Add("Tool-Wheel", new ToolData { Cost = 3850, DamageCoeficent = 5, CaveId = 2, StoreName = "tool_wheel" });

            // In cave 3, costs go from 10 up to 7000 and DamageCoeficent from 3 to 5.
            _tools.Add("Tool-Trap", new ToolData { Cost = 10, DamageCoeficent = 3, CaveId = 3, StoreName = "tool_trap" });
            _tools.Add("Tool-Saw-Round", new ToolData { Cost = 10, DamageCoeficent = 3, CaveId = 3, StoreName = "tool_saw_round" });
            _tools.Add("Tool-Big-Axes", new ToolData { Cost = 10, DamageCoeficent = 3, CaveId = 3, StoreName = "tool_big_axes" });
            _tools.Add("Tool-Two-Axes", new ToolData { Cost = 2000, DamageCoeficent = 4, CaveId = 3, StoreName = "tool_two_axes" });
            _tools.Add("Tool-Wall", new ToolData { Cost = 3300, DamageCoeficent = 4, CaveId = 3, StoreName = "tool_wall" });
            _tools.Add("Tool-Cell", new ToolData { Cost = 3700, DamageCoeficent = 4, CaveId = 3, StoreName = "tool_cell" });
            _tools.Add("Tool-Rocket", new ToolData { Cost = 4150, DamageCoeficent = 4, CaveId = 3, StoreName = "tool_rocket" });
            _tools.Add("Tool-Turbo", new ToolData { Cost = 4600, DamageCoeficent = 5, CaveId = 3, StoreName = "tool_turbo" });
            _tools.Add("Tool-Fanatics", new ToolData { Cost = 5500, DamageCoeficent = 5, CaveId = 3, StoreName = "tool_fanatics" });
            _tools.Add("Tool-Pirates", new ToolData { Cost = 7000, DamageCoeficent = 5, CaveId = 3, StoreName = "tool_pirates" });


        }

        return _tools;
    }


    /// <summary>
    /// Returns the shared ability table with three entries. Cost and AddedTime move in opposite
    /// directions across the entries: 500 buys 25, 1000 buys 15 and 1500 buys 5.
    /// </summary>
    public static Dictionary<string, TempationAbility> GetTempationAbilities() {
        if (_tempationAbilities == null) {
            _tempationAbilities = new Dictionary<string, TempationAbility>();
            // Each key embeds the same number as its AddedTime, for example "Ability-25" with
            // AddedTime 25.
            _tempationAbilities.Add("Ability-25", new TempationAbility { Cost = 500, StoreName = "temp_abil_25", AddedTime = 25 });
            _tempationAbilities.Add("Ability-15", new TempationAbility { Cost = 1000, StoreName = "temp_abil_15", AddedTime = 15 });
            _tempationAbilities.Add("Ability-5", new TempationAbility { Cost = 1500, StoreName = "temp_abil_5", AddedTime = 5 }); 
        }
        return _tempationAbilities;
    }

    /// <summary>
    /// Cache behind GetJailSeats, keyed by seat-tier id string.
    /// </summary>
    private static Dictionary<string, JailSeatsData> _jailSeats;

    /// <summary>
    /// Returns the shared jail seat table. There are four tiers, and each key's suffix equals its
    /// Seats value.
    /// </summary>
    public static Dictionary<string, JailSeatsData> GetJailSeats() {
        if (_jailSeats == null) {
            _jailSeats = new Dictionary<string, JailSeatsData>();

            // The price per seat rises with the tier: 1500 for 15 seats is 100 per seat, while
            // 10000 for 30 seats is about 333 per seat.
            _jailSeats.Add("Seat-15", new JailSeatsData { Seats = 15, Cost = 1500, StoreName = "jail_seats_15"});
            _jailSeats.Add("Seat-20", new JailSeatsData { Seats = 20, Cost = 3100, StoreName = "jail_seats_20"});
            _jailSeats.Add("Seat-25", new JailSeatsData { Seats = 25, Cost = 5000, StoreName = "jail_seats_25"});
            _jailSeats.Add("Seat-30", new JailSeatsData { Seats = 30, Cost = 10000, StoreName = "jail_seats_30"});
        }
        return _jailSeats;
    }

    /// <summary>
    /// Cache behind GetQwestData, keyed by quest number 1 to 15.
    /// </summary>
    private static Dictionary<int, QwestData> _qwestData;

    /// <summary>
    /// Returns the shared quest table. Each QwestData pairs a Targets map of int keys to int
    /// amounts with a single Reward. Rewards rise with the quest number, from 500 for quest 1 to
    /// 5000 for quest 15.
    /// </summary>
    public static Dictionary<int, QwestData> GetQwestData() {
        if (_qwestData == null) {
            _qwestData = new Dictionary<int, QwestData>(); 
            // Quests 1 and 2 share the same single target key 1 with amounts 20 and 100. Only the
            // amount and the reward differ.
            _qwestData.Add(1, new QwestData { Targets = new Dictionary<int, int>() { {1, 20} }, Reward = 500 });
            _qwestData.Add(2, new QwestData { Targets = new Dictionary<int, int>() { {1, 100} }, Reward = 1200 });
            // From quest 3 on, Targets holds several pairs. Code checking completion has to go
            // through every pair in the map rather than read one entry.
            _qwestData.Add(3, new QwestData { Targets = new Dictionary<int, int>() { {1, 50}, {2, 100} }, Reward = 1500 });
            _qwestData.Add(4, new QwestData { Targets = new Dictionary<int, int>() { {1, 100}, {2, 120} }, Reward = 2000 });
            _qwestData.Add(5, new QwestData { Targets = new Dictionary<int, int>() { {1, 50}, {3, 100} }, Reward = 2100 });
            _qwestData.Add(6, new QwestData { Targets = new Dictionary<int, int>() { {2, 50}, {3, 150} }, Reward = 2200 });
            _qwestData.Add(7, new QwestData { Targets = new Dictionary<int, int>() { {1, 50}, {4, 100} }, Reward = 2500 });
            _qwestData.Add(8, new QwestData { Targets = new Dictionary<int, int>() { {2, 50}, {4, 150} }, Reward = 2600 });
            _qwestData.Add(9, new QwestData { Targets = new Dictionary<int, int>() { {3, 50}, {5, 100} }, Reward = 2700 });
            // Quests 10 to 13 each have four target pairs of 100. Quests 11 and 13 use the same
            // keys and amounts but give different rewards.
            _qwestData.Add(10, new QwestData { Targets = new Dictionary<int, int>() { {1, 100}, {2, 100}, {4, 100}, {6, 100} }, Reward = 3500 });
            _qwestData.Add(11, new QwestData { Targets = new Dictionary<int, int>() { {2, 100}, {3, 100}, {5, 100}, {7, 100} }, Reward = 3600 });
            _qwestData.Add(12, new QwestData { Targets = new Dictionary<int, int>() { {1, 100}, {4, 100}, {6, 100}, {8, 100} }, Reward = 3800 });
            _qwestData.Add(13, new QwestData { Targets = new Dictionary<int, int>() { {2, 100}, {3, 100}, {5, 100}, {7, 100} }, Reward = 4000 });
            _qwestData.Add(14, new QwestData { Targets = new Dictionary<int, int>() { {1, 500} }, Reward = 4400 });
            _qwestData.Add(15, new QwestData { Targets = new Dictionary<int, int>() { {4, 150}, {9, 150} }, Reward = 5000 });
        }

        return _qwestData;
    }

    /// <summary>
    /// Cache behind GetTempationsData, keyed by int id 1 to 9.
    /// </summary>
    private static Dictionary<int, TempationData> _tempationsData;

    /// <summary>
    /// Returns the shared tempation table. AllowedPlayerLevel rises strictly with the id, from 1
    /// for id 1 to 60 for id 9. Code that compares a player level against these values can rely on
    /// that ordering only while new entries keep it.
    /// </summary>
    public static Dictionary<int, TempationData> GetTempationsData() {
        if (_tempationsData == null) {
            _tempationsData = new Dictionary<int, TempationData>();
            // StoreName is a lookup string in the same style as the other catalogues' StoreName
            // values.
            _tempationsData.Add(1, new TempationData { AllowedPlayerLevel = 1, StoreName = "tempation_deception" });
            _tempationsData.Add(2, new TempationData { AllowedPlayerLevel = 3, StoreName = "tempation_amorousness" });
            _tempationsData.Add(3, new TempationData { AllowedPlayerLevel = 10, StoreName = "tempation_fraud" });
            _tempationsData.Add(4, new TempationData { AllowedPlayerLevel = 15, StoreName = "tempation_greed" });
            _tempationsData.Add(5, new TempationData { AllowedPlayerLevel = 22, StoreName = "tempation_theft" });
            _tempationsData.Add(6, new TempationData { AllowedPlayerLevel = 30, StoreName = "tempation_haters" });
            _tempationsData.Add(7, new TempationData { AllowedPlayerLevel = 37, StoreName = "tempation_betrayal" });
            _tempationsData.Add(8, new TempationData { AllowedPlayerLevel = 45, StoreName = "tempation_murder" });
            _tempationsData.Add(9, new TempationData { AllowedPlayerLevel = 60, StoreName = "tempation_violence" });
        }

        return _tempationsData;
    }

    /// <summary>
    /// Cache behind GetSinnersData, keyed by sinner id string.
    /// </summary>
    private static Dictionary<string, SinnerData> _sinnersData;

    /// <summary>
    /// Returns the shared sinner table. There are 45 entries in nine blocks of five, one block for
    /// each TempationId from 1 to 9. In most blocks the first entry has ForSale false and the other
    /// four true. The TempationId 1 block has three entries with ForSale false and two with true.
    /// </summary>
    public static Dictionary<string, SinnerData> GetSinnersData() {
        if (_sinnersData == null) {
            _sinnersData = new Dictionary<string, SinnerData>();
            // Cost, CoinsCost and ScoresCost are separate fields. For example, "Sinner-Odysseus"
            // has Cost 100, CoinsCost 3 and ScoresCost 15.
            _sinnersData.Add("Sinner-Banker", new SinnerData { Cost = 10, CoinsCost = 2, TempationId = 1, ScoresCost = 7, StoreName = "sinner_banker", ForSale = false });
            _sinnersData.Add("Sinner-Politican", new SinnerData { Cost = 10, CoinsCost = 2, TempationId = 1, ScoresCost = 10, StoreName = "sinner_politican", ForSale = false });
            _sinnersData.Add("Sinner-Magican", new SinnerData { Cost = 10, CoinsCost = 2,TempationId = 1, ScoresCost = 12, StoreName = "sinner_magican", ForSale = false });
            _sinnersData.Add("Sinner-Odysseus", new SinnerData { Cost = 100, CoinsCost = 3, TempationId = 1, ScoresCost = 15, StoreName = "sinner_odysseus", ForSale = true });
            _sinnersData.Add("Sinner-Inquisitor", new SinnerData { Cost = 700, CoinsCost = 5, TempationId = 1, ScoresCost = 17, StoreName = "sinner_inquisitor", ForSale = true });


            // From this block on, the ForSale entries' Cost climbs across blocks, for example 1000
            // here up to 5500 for the last TempationId 9 entry.
            _sinnersData.Add("Sinner-Gi", new SinnerData { Cost = 10, CoinsCost = 3, TempationId = 2, ScoresCost = 19, StoreName = "sinner_gi", ForSale = false});
            _sinnersData.Add("Sinner-Nikolo", new SinnerData { Cost = 1000, CoinsCost = 6, TempationId = 2, ScoresCost = 21, StoreName = "sinner_nikolo", ForSale = true});
            _sinnersData.Add("Sinner-Pharaoh", new SinnerData { Cost = 1100, CoinsCost = 7, TempationId = 2, ScoresCost = 23, StoreName = "sinner_pharaoh", ForSale = true});
            _sinnersData.Add("Sinner-Napoleon", new SinnerData { Cost = 1300, CoinsCost = 9, TempationId = 2, ScoresCost = 25, StoreName = "sinner_napoleon", ForSale = true});
            _sinnersData.Add("Sinner-Alexandr", new SinnerData { Cost = 1500, CoinsCost = 10, TempationId = 2, ScoresCost = 27, StoreName = "sinner_alexandr", ForSale = true});


            _sinnersData.Add("Sinner-Gel", new SinnerData { Cost = 10, CoinsCost = 3, TempationId = 3, ScoresCost = 27, StoreName = "sinner_gel", ForSale = false});
            _sinnersData.Add("Sinner-Dmitry", new SinnerData { Cost = 1600, CoinsCost = 11, TempationId = 3, ScoresCost = 29, StoreName = "sinner_dmitry", ForSale = true});
            _sinnersData.Add("Sinner-Boss", new SinnerData { Cost = 1650, CoinsCost = 12, TempationId = 3, ScoresCost = 31, StoreName = "sinner_boss", ForSale = true});
            _sinnersData.Add("Sinner-Lustig", new SinnerData { Cost = 1700, CoinsCost = 13, TempationId = 3, ScoresCost = 33, StoreName = "sinner_lustig", ForSale = true});
            _sinnersData.Add("Sinner-Coach", new SinnerData { Cost = 1900, CoinsCost = 15, TempationId = 3, ScoresCost = 35, StoreName = "sinner_coach", ForSale = true});


            _sinnersData.Add("Sinner-Tom", new SinnerData { Cost = 5, CoinsCost = 37, TempationId = 4, ScoresCost = 34, StoreName = "sinner_tom", ForSale = false});
            _sinnersData.Add("Sinner-Viking", new SinnerData { Cost = 2000, CoinsCost = 16, TempationId = 4, ScoresCost = 35, StoreName = "sinner_viking", ForSale = true});
            _sinnersData.Add("Sinner-Capone", new SinnerData { Cost = 2100, CoinsCost = 17, TempationId = 4, ScoresCost = 37, StoreName = "sinner_capone", ForSale = true});
            _sinnersData.Add("Sinner-Goblin", new SinnerData { Cost = 2300, CoinsCost = 18, TempationId = 4, ScoresCost = 39, StoreName = "sinner_goblin", ForSale = true});
            _sinnersData.Add("Sinner-Xerxes", new SinnerData { Cost = 2500, CoinsCost = 20, TempationId = 4, ScoresCost = 41, StoreName = "sinner_xerxes", ForSale = true});


            _sinnersData.Add("Sinner-Paris", new SinnerData { Cost = 10, CoinsCost = 6, TempationId = 5, ScoresCost = 41, StoreName = "sinner_paris", ForSale = false});
            _sinnersData.Add("Sinner-Bill", new SinnerData { Cost = 2600, CoinsCost = 21, TempationId = 5, ScoresCost = 43, StoreName = "sinner_bill", ForSale = true});
            _sinnersData.Add("Sinner-Clyde", new SinnerData { Cost = 2700, CoinsCost = 22, TempationId = 5, ScoresCost = 45, StoreName = "sinner_clyde", ForSale = true});
            _sinnersData.Add("Sinner-Dellinger", new SinnerData { Cost = 2900, CoinsCost = 23, TempationId = 5, ScoresCost = 47, StoreName = "sinner_dellinger", ForSale = true});
            _sinnersData.Add("Sinner-Robber", new SinnerData { Cost = 3000, CoinsCost = 25, TempationId = 5, ScoresCost = 49, StoreName = "sinner_robber", ForSale = true});


            _sinnersData.Add("Sinner-Worm", new SinnerData { Cost = 10, CoinsCost = 7, TempationId = 6, ScoresCost = 49, StoreName = "sinner_worm", ForSale = false});
            _sinnersData.Add("Sinner-Botan", new SinnerData { Cost = 3100, CoinsCost = 26, TempationId = 6, ScoresCost = 51, StoreName = "sinner_botan", ForSale = true});
            _sinnersData.Add("Sinner-Hater", new SinnerData { Cost = 3150, CoinsCost = 27, TempationId = 6, ScoresCost = 53, StoreName = "sinner_hater", ForSale = true});
            _sinnersData.Add("Sinner-Zadrot", new SinnerData { Cost = 3200, CoinsCost = 28, TempationId = 6, ScoresCost = 55, StoreName = "sinner_zadrot", ForSale = true});
            _sinnersData.Add("Sinner-Gamer", new SinnerData { Cost = 3250, CoinsCost = 30, TempationId = 6, ScoresCost = 57, StoreName = "sinner_gamer", ForSale = true});


            _sinnersData.Add("Sinner-Brut", new SinnerData { Cost = 10, CoinsCost = 8, TempationId = 7, ScoresCost = 57, StoreName = "sinner_brut", ForSale = false});
            _sinnersData.Add("Sinner-Judas", new SinnerData { Cost = 3400, CoinsCost = 31, TempationId = 7, ScoresCost = 59, StoreName = "sinner_judas", ForSale = true});
            _sinnersData.Add("Sinner-Petir", new SinnerData { Cost = 3450, CoinsCost = 32, TempationId = 7, ScoresCost = 61, StoreName = "sinner_petir", ForSale = true});
            _sinnersData.Add("Sinner-Jake", new SinnerData { Cost = 3600, CoinsCost = 33, TempationId = 7, ScoresCost = 63, StoreName = "sinner_jake", ForSale = true});
            _sinnersData.Add("Sinner-Adolf", new SinnerData { Cost = 3700, CoinsCost = 35, TempationId = 7, ScoresCost = 65, StoreName = "sinner_adolf", ForSale = true});


            _sinnersData.Add("Sinner-Dantes", new SinnerData { Cost = 10, CoinsCost = 9, TempationId = 8, ScoresCost = 65, StoreName = "sinner_dantes", ForSale = false});
            _sinnersData.Add("Sinner-Hangman", new SinnerData { Cost = 3750, CoinsCost = 31, TempationId = 8, ScoresCost = 67, StoreName = "sinner_hangman", ForSale = true});
            _sinnersData.Add("Sinner-Catting", new SinnerData { Cost = 3800, CoinsCost = 32, TempationId = 8, ScoresCost = 69, StoreName = "sinner_catting", ForSale = true});
            _sinnersData.Add("Sinner-Dracula", new SinnerData { Cost = 4000, CoinsCost = 33, TempationId = 8, ScoresCost = 71, StoreName = "sinner_dracula", ForSale = true});
            _sinnersData.Add("Sinner-Don", new SinnerData { Cost = 4100, CoinsCost = 35, TempationId = 8, ScoresCost = 73, StoreName = "sinner_don", ForSale = true});


            // In the last block, ScoresCost steps by 2 or 3 (75, 78, 80, 83, 85), not by the
            // steady 2 seen in most earlier blocks.
            _sinnersData.Add("Sinner-Ork", new SinnerData { Cost = 10, CoinsCost = 10, TempationId = 9, ScoresCost = 75, StoreName = "sinner_ork", ForSale = false});
            _sinnersData.Add("Sinner-Ivan", new SinnerData { Cost = 4200, CoinsCost = 36, TempationId = 9, ScoresCost = 78, StoreName = "sinner_ivan", ForSale = true});
            _sinnersData.Add("Sinner-Khan", new SinnerData { Cost = 4500, CoinsCost = 37, TempationId = 9, ScoresCost = 80, StoreName = "sinner_khan", ForSale = true});
            _sinnersData.Add("Sinner-Joffrey", new SinnerData { Cost = 5000, CoinsCost = 38, TempationId = 9, ScoresCost = 83, StoreName = "sinner_joffrey", ForSale = true});
            _sinnersData.Add("Sinner-Zombie", new SinnerData { Cost = 5500, CoinsCost = 40, TempationId = 9, ScoresCost = 85, StoreName = "sinner_zombie", ForSale = true});
        }

        return _sinnersData;
    }

    /// <summary>
    /// Cache behind GetLanguages, keyed by int language id.
    /// </summary>
    private static Dictionary<int, LanguageData> _languages;
    /// <summary>
    /// Returns the shared language table with ids 1 and 2. SysName holds the English name, and
    /// StoreName holds the text in the language's own script.
    /// </summary>
    public static Dictionary<int, LanguageData> GetLanguages() {
        if (_languages == null) {
            _languages = new Dictionary<int, LanguageData>();
            // For English both fields are the same string. For Russian they differ, so code must
            // pick the field that fits its use.
            _languages.Add(1, new LanguageData { SysName = "English", StoreName = "English"});
            _languages.Add(2, new LanguageData { SysName = "Russian", StoreName = "Русский"});
        }

        return _languages;
    }

    /// <summary>
    /// Cache behind GetCaves, keyed by the integer value of an ECaves member.
    /// </summary>
    private static Dictionary<int, CaveData> _caveData;

    /// <summary>
    /// Returns the shared cave table with three entries. Keys are made by casting ECaves members to
    /// int, so lookups need the same cast, for example GetCaves()[(int)
    /// ECaves.STEPPE].OpenedOnTempation gives 3.
    /// </summary>
    public static Dictionary<int, CaveData> GetCaves() {
        if (_caveData == null) {
            _caveData = new Dictionary<int, CaveData>();

            // If two ECaves members shared an underlying value, the second Add would throw
            // ArgumentException, so each cave member needs a distinct value.
            _caveData.Add((int) ECaves.OLD_SILO, new CaveData { OpenedOnTempation = 1});
            _caveData.Add((int) ECaves.STEPPE, new CaveData { OpenedOnTempation = 3});
            _caveData.Add((int) ECaves.SUNNY_ROAD, new CaveData { OpenedOnTempation = 6});
        } 

        return _caveData;
    }

    /// <summary>
    /// Cache behind GetCoinsData, keyed by pack id string.
    /// </summary>
    private static Dictionary<string, CoinData> _coinData;
    /// <summary>
    /// Returns the shared coin pack table with four packs. Each key's number equals its Coins
    /// amount, for example "pack_40000" with Coins 40000.
    /// </summary>
    public static Dictionary<string, CoinData> GetCoinsData() {
        if (_coinData == null) {
            _coinData = new Dictionary<string, CoinData>();
            // IapId is a separate string per pack and is not derived from the key or StoreName, so
            // a new pack needs all three set.
            _coinData.Add("pack_5000", new CoinData { StoreName = "coins_pack_5000", Coins = 5000, IapId = "com.example.devils.coins_5000" });
            _coinData.Add("pack_15000", new CoinData { StoreName = "coins_pack_15000", Coins = 15000, IapId = "com.example.devils.coins_15000" });
            _coinData.Add("pack_40000", new CoinData { StoreName = "coins_pack_40000", Coins = 40000, IapId = "com.example.devils.coins_40000" });
            _coinData.Add("pack_120000", new CoinData { StoreName = "coins_pack_120000", Coins = 120000, IapId = "com.example.devils.coins_120000" });
        }
        return _coinData;
    }
}

/// <summary>
/// Value type for GetJailSeats. A field missing from an initializer keeps its default of 0 or null.
/// </summary>
public class JailSeatsData {
    public int Cost;
    public int Seats;
    public string StoreName;
}

/// <summary>
/// Value type for GetTools.
/// </summary>
public class ToolData {
    public int Cost;
    /// <summary>
    /// Set here to integers from 1 to 5.
    /// </summary>
    public int DamageCoeficent;
    public string StoreName;
    /// <summary>
    /// GetTools sets no value for this field, so every shown tool entry keeps the default 0.
    /// </summary>
    public int AllowedTempation;
    /// <summary>
    /// Takes the values 1, 2 and 3 in GetTools, which group the tools into three sets of ten.
    /// </summary>
    public int CaveId;
}

/// <summary>
/// Value type for GetSinnersData.
/// </summary>
public class SinnerData {
    public int TempationId;
    public int Cost;
    public int CoinsCost;
    public int ScoresCost;
    public string StoreName;
    /// <summary>
    /// False for the first entry of most TempationId blocks and for three entries of block 1. True
    /// for the rest.
    /// </summary>
    public bool ForSale;
}

/// <summary>
/// Value type for GetTempationAbilities.
/// </summary>
public class TempationAbility {
    public int Cost;
    public string StoreName;
    public int AddedTime;
}

/// <summary>
/// Value type for GetTempationsData.
/// </summary>
public class TempationData {
    public int AllowedPlayerLevel;
    public string StoreName;
}

/// <summary>
/// Value type for GetLanguages.
/// </summary>
public class LanguageData {
    public string SysName;
    public string StoreName;
}

/// <summary>
/// Value type for GetCoinsData.
/// </summary>
public class CoinData {
    public string StoreName;
    public string IapId;
    public int Coins;
} 

/// <summary>
/// Value type for GetQwestData.
/// </summary>
public class QwestData {
    /// <summary>
    /// Holds int key to int amount pairs. Each quest in GetQwestData has one, two or four pairs.
    /// </summary>
    public Dictionary<int, int> Targets;
    public int Reward;
}

/// <summary>
/// Value type for GetCaves. GetCaves sets its one field to 1, 3 and 6 for its three entries.
/// </summary>
public class CaveData {
    public int OpenedOnTempation;
    
}

/*
 * Chooses what a bonus door holds each time OnReset runs. GetPrizesList rebuilds a weight (Poll)
 * for every prize key from the launch count, the best score, the current HUD score and how often
 * each key has been drawn, and Prize.Roulette then returns one key. The key's prefix sets the
 * door's BonusType and its two numbers bound the random bonus. Draw counts live in a static
 * dictionary shared by every instance and cleared in each instance's Awake.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BonusDoor))]
public class BonusGenerator : MonoBehaviour
{
    private BonusDoor bonusDoor;
    private CurvyMainGameController mainGame;

    /// <summary>
    /// Keys read as Type_min:max; every Poll is zeroed and rebuilt before each draw, so these
    /// initial 1s never reach a draw.
    /// </summary>
    private static Prize[] prizes = new Prize[]
    {
        new Prize{Key = "GameOver",   Poll = 1},
        new Prize{Key = "Score_1:10", Poll = 1},
        new Prize{Key = "Score_10:20", Poll = 1},
        new Prize{Key = "Score_20:40",Poll = 1},
        new Prize{Key = "Score_40:60", Poll = 1},
        new Prize{Key = "Score_60:80", Poll = 1},
        new Prize{Key = "Score_80:100", Poll = 1},
        new Prize{Key = "Money_1:10"  ,Poll = 1},
        new Prize{Key = "Money_10:30" ,Poll = 1},
        new Prize { Key = "Money_30:60", Poll = 1 },
        new Prize { Key = "Money_60:100", Poll = 1 },

    };
    /// <summary>
    /// Counts how often each key has been drawn; AddTopPrizeRoll reads it to cap the large score
    /// prizes.
    /// </summary>
    private static Dictionary<string, int> prizesCount = new Dictionary<string, int>();

    private int bestTopScore;
    private int launchTime;

    private void Awake()
    {
        bonusDoor = GetComponentInChildren<BonusDoor>();
        foreach (var prize in prizes)
        {
            prizesCount[prize.Key] = 0;
        }
    }

    private void Start()
    {
        // Both values are read once here and are not refreshed between resets.
        bestTopScore = PlayerWarehouse.BestScoreRecord;
        launchTime = GameInfo.LaunchTimes;
    }

    private void OnReset()
    {
        var listPrize = GetPrizesList();
        string key = Prize.Roulette(listPrize);
        // The returned key must be one of the prizes keys, because the dictionary indexer throws
        // on a missing key.
        prizesCount[key] = prizesCount[key] + 1;
        Prize prize = listPrize.Find(x => x.Key == key);
        // Splitting on '_' and ':' turns "Score_10:20" into Score, 10 and 20, while "GameOver"
        // yields a single part, so only the Score and Money branches read keys[1] and keys[2].
        string[] keys = prize.Key.Split("_:".ToCharArray());

        BonusDoor.BonusType bonusType
            = (BonusDoor.BonusType)System.Enum.Parse(typeof(BonusDoor.BonusType), keys[0]);
        bonusDoor.bonusType = bonusType;
        switch (bonusType)
        {
            case BonusDoor.BonusType.Score:
                bonusDoor.bonus =
                    this.RandomRange(int.Parse(keys[1]), int.Parse(keys[2]));
                break;

            case BonusDoor.BonusType.Money:
                bonusDoor.bonus =
                    this.RandomRange(int.Parse(keys[1]), int.Parse(keys[2]));
                break;

            default:
                bonusDoor.bonus = 0;
                break;
        }
    }
    private List<Prize> GetPrizesList()
    {
        // The copy holds the same Prize objects as the static array (Prize is a class, since Poll
        // is assigned through a foreach variable), so the reset below keeps one draw's weights
        // from leaking into the next; every later step only adds.
        List<Prize> listPrize = new List<Prize>(prizes);
        ResetPrizeList(listPrize);
        AddRollWithLaunchTimes(listPrize);
        AddRollWithTopScore(listPrize);
        AddTopPrizeRoll(listPrize);
        AddGameOverRoll(listPrize);
        AddMoneyRoll(listPrize);
        return listPrize;
    }
    private void AddMoneyRoll(List<Prize> list)
    {
        int score = MainGameController.Instance.gameHUD.Score;
        AddPrizePoll(list, "Money_1:10", 100);
        // Integer division: a score of 250 adds 25, 5 and 2 to the three higher money ranges, and
        // a score below 10 adds nothing to them.
        AddPrizePoll(list, "Money_10:30", score / 10);
        AddPrizePoll(list, "Money_30:60", score / 50);
        AddPrizePoll(list, "Money_60:100", score / 100);
    }
    private void AddGameOverRoll(List<Prize> list)
    {
        int score = MainGameController.Instance.gameHUD.Score;
        if (bestTopScore > 100 && score > bestTopScore)
        {
            // Weight runs from 20 to 50: a score of 250 against a best of 120 gives 250/120 = 2,
            // so 10 + 20 = 30.
            AddPrizePoll(list, "GameOver",
                10 + 10 * Mathf.Min(score / bestTopScore, 4));
        }
    }
    private void AddTopPrizeRoll(List<Prize> list)
    {
        AddPrizePoll(list, "Score_1:10", 100);
        // Each large score range is offered only after enough launches and started games, and only
        // while it has been drawn fewer times than its cap.
        if (launchTime > 30 && HomePanel.startedGames > 30 && prizesCount["Score_80:100"] == 0)
        {
            AddPrizePoll(list, "Score_80:100", 30);
        }
        if (launchTime > 20 && HomePanel.startedGames > 20 && prizesCount["Score_60:80"] < 2)
        {
            AddPrizePoll(list, "Score_60:80", 30);
        }
        if (launchTime > 10 && HomePanel.startedGames > 5 && prizesCount["Score_40:60"] < 3)
        {
            AddPrizePoll(list, "Score_40:60", 30);
        }
    }
    private void AddRollWithTopScore(List<Prize> list)
    {
        if (bestTopScore < 10)
        {
            AddPrizePoll(list, "Score_20:40", 30);
        }
        else if (bestTopScore < 100)
        {
            AddPrizePoll(list, "Score_10:20", 30);
        }
    }
    private void AddRollWithLaunchTimes(List<Prize> list)
    {
        if(launchTime>60)
        {
            // Cycles 10, 20, 30 every 20 launches: 75 gives 75/20 = 3, 3 % 3 = 0, weight 10; 85
            // gives 4 % 3 = 1, weight 20.
            AddPrizePoll(list, "Score_20:40", (launchTime / 20 % 3) * 10 + 10);
        }
        else if (launchTime > 50)
        {
            AddPrizePoll(list, "Score_20:40", 10);
        }
        else if (launchTime > 40)
        {
            AddPrizePoll(list, "Score_20:40", 20);
        }
        else if (launchTime > 30)
        {
            AddPrizePoll(list, "Score_20:40", 5);
        }
        else if(launchTime>15 )
        {
            AddPrizePoll(list, "Score_20:40", 10);
        }
        else if (launchTime > 10)
        {
            AddPrizePoll(list, "Score_20:40", 20);
        }
        else if (launchTime > 5)
        {
            AddPrizePoll(list, "Score_20:40", 5);
        }
        else
        {
            AddPrizePoll(list, "Score_20:40", 10);
        }
    }
    private void ResetPrizeList(List<Prize> list)
    {
        foreach (var prize in list)
        {
            prize.Poll = 0;
        }
    }
    private void AddPrizePoll(List<Prize> listPrizes, string key,int pollAddition)
    {
        foreach (var prize in listPrizes)
        {
            // Adds to every entry with a matching key, and an unknown key changes nothing.
            if (prize.Key == key)
            {
                prize.Poll += pollAddition;
            }
        }
    }
}

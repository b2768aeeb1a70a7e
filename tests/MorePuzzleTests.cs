/*
 * Plays each of ten puzzle levels by reading the answer off the screen: texts, sprite names,
 * colours, positions and active or enabled flags. The generic Play runs two right answers and one
 * wrong one. A right answer must raise the score and change what is asked, and a wrong one must
 * leave the score alone and cost two seconds. One helper per level builds the right or wrong
 * choice. Some tests add a check of their own, such as modes asked by the hand game or the single
 * matching sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Hand, Sum, MaxDice, MoveArrow, FindRepeat, Toilet, ShapeCount, OddCode, Sum2, OddEmoji:
/// answers are picked from what the screen shows.
/// </summary>
public class MorePuzzleTests : GameTest
{
    /// <summary>
    /// Two right answers (each scores and brings a new round), then a wrong one (-2Sec, 2 seconds off).
    /// </summary>
    static void Play<T>(int id, Action<T> right, Action<T> wrong, Func<T, string> question = null) where T : LevelBase
    {
        // Each round records what is asked, answers, then runs half a second. The score must equal
        // the round number and the question must change. The wrong answer's time loss may reach
        // 2.05 seconds because Click also runs a frame of clock.
        T level = StartLevel<T>(id);
        question = question ?? (l => Screen(l));
        for (int score = 1; score <= 2; score++)
        {
            string asked = question(level);
            right(level);
            Engine.Run(0.5f);
            Assert.Equal(score, level.score);
            Assert.NotEqual(asked, question(level));
        }
        float time = Levels.curLevelTime;
        wrong(level);
        Assert.Equal(2, level.score);
        Assert.Equal("-2Sec", UI.hudText.reduceSecText.text);
        Assert.InRange(time - Levels.curLevelTime, 2f, 2.05f);
    }

    /// <summary>
    /// What shows of the level: each text, sprite, colour and place.
    /// </summary>
    static string Screen(Component level)
    {
        string screen = "";
        // Only enabled graphics count. Each adds its name, its text or sprite name, its colour and
        // its world position, separated by "|". Any change in a round therefore changes the
        // string.
        foreach (Graphic g in level.GetComponentsInChildren<Graphic>().Where(g => g.enabled))
        {
            Image image = g as Image;
            screen += g.name + (g is Text ? ((Text)g).text : image.sprite == null ? "" : image.sprite.name) + g.color + g.transform.position + "|";
        }
        return screen;
    }

    /// <summary>
    /// The text an item shows (the other one waits below, clipped).
    /// </summary>
    static string Shown(Component item)
    {
        // The shown text is the one whose local y lies within 1 of zero. First throws if none
        // does.
        return item.GetComponentsInChildren<Text>().First(t => Math.Abs(t.transform.localPosition.y) < 1f).text;
    }

    static int SumOf(string terms)
    {
        // For example "3+4" gives 7; int.Parse throws on a term that is not a number.
        return terms.Split('+').Sum(int.Parse);
    }

    static string Sprite(Image image)
    {
        return image.sprite.name;
    }

    /// <summary>
    /// Maps each hand to the hand that beats it: Rock is beaten by Paper.
    /// </summary>
    static readonly Dictionary<string, string> beatenBy = new Dictionary<string, string> { { "Rock", "Paper" }, { "Scissors", "Rock" }, { "Paper", "Scissors" } };

    /// <summary>
    /// The hand to play, from the asked outcome and the shown hand.
    /// </summary>
    static Button HandAnswer(LevelHand hand)
    {
        string shown = Sprite(hand.targetImage);
        // Win plays what beats the shown hand (Rock gives Paper). Lose plays the hand that the
        // shown one beats: the key whose value is the shown hand, so Rock gives Scissors. Any
        // other text draws with the same hand.
        string play = hand.targetText.text.StartsWith("Win") ? beatenBy[shown] : hand.targetText.text.StartsWith("Lose") ? beatenBy.First(p => p.Value == shown).Key : shown;
        return new[] { hand.btn1, hand.btn2, hand.btn3 }.First(b => Sprite(b.image) == play);
    }

    [Fact]
    public void HandPlays()
    {
        // The wrong answer is the first of the three buttons that is not the right one.
        Play<LevelHand>(10, h => Click(HandAnswer(h)), h => Click(new[] { h.btn1, h.btn2, h.btn3 }.First(b => b != HandAnswer(h))));
    }

    /// <summary>
    /// Normal and Hard ask to win, lose or draw; Easy, also after Normal was played, only to win or lose.
    /// </summary>
    [Fact]
    public void HandAsksByMode()
    {
        // Normal runs before Easy in the same test, so Easy is also checked after another mode has
        // been played. Twenty rounds collect every question text asked.
        foreach (GameMode mode in new[] { GameMode.Normal, GameMode.Easy, GameMode.Hard })
        {
            Levels.StartLevel(10, mode, LevelType.LevelHand);
            Engine.Run(0.5f);
            LevelHand hand = Levels.levelHand;
            HashSet<string> asked = new HashSet<string>();
            for (int round = 1; round <= 20; round++)
            {
                asked.Add(hand.targetText.text);
                Click(HandAnswer(hand));
                Assert.Equal(round, hand.score);
            }
            Assert.Equal(mode != GameMode.Easy ? new[] { "Draw with it", "Lose against it", "Win against it" } : new[] { "Lose against it", "Win against it" }, asked.OrderBy(s => s));
        }
    }

    [Fact]
    public void SumPlays()
    {
        // The right item is the one whose shown terms add up to the target.
        Play<LevelSum>(31, s => Click(s.sumItems.First(i => SumOf(Shown(i)) == int.Parse(s.targetText.text))), s => Click(s.sumItems.First(i => SumOf(Shown(i)) != int.Parse(s.targetText.text))));
        // only one item holds the target sum, round after round
        for (int round = 0; round < 30; round++)
        {
            // Assert.Single fails if no item or more than one item matches the target, for thirty
            // rounds in a row.
            Click(Assert.Single(Levels.levelSum.sumItems, i => SumOf(Shown(i)) == int.Parse(Levels.levelSum.targetText.text)));
            Engine.Run(0.5f);
        }
    }

    static int Dice(LevelMaxDiceItem group)
    {
        // Sums the number after the first four characters of each active die's sprite name.
        return group.dices.Where(d => d.gameObject.activeSelf).Sum(d => int.Parse(Sprite(d).Substring(4)));
    }

    [Fact]
    public void MaxDicePlays()
    {
        // The group with the highest total is right; the lowest is the wrong answer.
        Play<LevelMaxDice>(32, d => Click(d.diceItems.OrderBy(Dice).Last()), d => Click(d.diceItems.OrderBy(Dice).First()));
    }

    /// <summary>
    /// Where the arrows point (their turn; the sprite points up) and where they move.
    /// </summary>
    static Button[] Arrow(LevelMoveArrow level)
    {
        // Steps one frame to see which way the first arrow moves.
        Image arrow = level.arrowTsf1.GetComponentsInChildren<Image>()[0];
        Vector3 from = arrow.transform.position;
        Engine.Step();
        Vector3 move = arrow.transform.position - from;
        // Normalises the z turn to 0 to 359, so -90 becomes 270. Then turn / 90 picks Up, Left,
        // Down or Right, and 270 gives Right. No movement leaves moving null.
        int turn = ((int)Math.Round(arrow.transform.eulerAngles.z) % 360 + 360) % 360;
        Button[] byTurn = { level.buttonUp, level.buttonLeft, level.buttonDown, level.buttonRight };
        Button moving = move.x > 0 ? level.buttonRight : move.x < 0 ? level.buttonLeft : move.y > 0 ? level.buttonUp : move.y < 0 ? level.buttonDown : null;
        return new[] { byTurn[turn / 90], moving };
    }

    [Fact]
    public void MoveArrowPlays()
    {
        // The question is the pair of button names, and reading it also steps a frame. The wrong
        // answer is Down when the arrow points up, otherwise Up.
        Play<LevelMoveArrow>(13, m => Click(Arrow(m)[0]), m => Click(m.buttonUp == Arrow(m)[0] ? m.buttonDown : m.buttonUp), m => string.Join(",", Arrow(m).Select(b => b == null ? "" : b.name)));
    }

    [Fact]
    public void FindRepeatPlays()
    {
        Play<LevelFindRepeat>(14, f =>
        {
            // The right pair is the first sprite that appears exactly twice, then its partner.
            LevelFindRepeatItem first = f.items.First(i => f.items.Count(j => Sprite(j.image) == Sprite(i.image)) == 2);
            Click(first);
            Click(f.items.First(i => i != first && Sprite(i.image) == Sprite(first.image)));
        }, f =>
        {
            // Two items with different sprites must leave no selection highlight behind.
            Click(f.items[0]);
            Click(f.items.First(i => Sprite(i.image) != Sprite(f.items[0].image)));
            Assert.DoesNotContain(f.items, i => i.selectImage.enabled);
        });
    }

    /// <summary>
    /// The gender of the figure at the front of the queue.
    /// </summary>
    static Button Toilet(LevelToilet level, bool right)
    {
        // The front figure is the image placed exactly at the first queue node. A Man sprite maps
        // to manBtn for the right answer, and the other button is wrong.
        Image front = level.imageItems.First(i => i.transform.position == level.tsfNode[0].position);
        return (Sprite(front) == "Man") == right ? level.manBtn : level.womenBtn;
    }

    [Fact]
    public void ToiletPlays()
    {
        Play<LevelToilet>(35, t => Click(Toilet(t, true)), t => Click(Toilet(t, false)));
    }

    static Button ShapeCount(LevelShapeCount level, bool right)
    {
        // Counts the enabled images on each side. For example, 3 and 2 with "-" give 1, and the
        // button showing that number is right.
        int left = level.leftItem.GetComponentsInChildren<Image>().Count(i => i.enabled);
        int other = level.rightItem.GetComponentsInChildren<Image>().Count(i => i.enabled);
        int result = level.addSubText.text == "+" ? left + other : left - other;
        return level.buttons.First(b => (int.Parse(Shown(b)) == result) == right).btn;
    }

    [Fact]
    public void ShapeCountPlays()
    {
        Play<LevelShapeCount>(16, s => Click(ShapeCount(s, true)), s => Click(ShapeCount(s, false)));
    }

    static LevelOddCodeItem Code(LevelOddCode level, bool odd)
    {
        // The odd code is the one with more than one distinct character.
        return level.GetComponentsInChildren<LevelOddCodeItem>().First(i => (i.codeText.text.Distinct().Count() > 1) == odd);
    }

    [Fact]
    public void OddCodePlays()
    {
        Play<LevelOddCode>(37, c => Click(Code(c, true)), c => Click(Code(c, false)));
        // Checks that twenty code items still exist after the rounds.
        Assert.Equal(20, Levels.levelOddCode.GetComponentsInChildren<LevelOddCodeItem>().Length);
    }

    static LevelSum2Button Sum2(LevelSum2 level, bool right)
    {
        // Adds the shown numbers of the items whose colour equals the highlight colour.
        int sum = level.GetComponentsInChildren<LevelSum2Item>().Where(i => i.colorImage.color == level.hightLightColor).Sum(i => int.Parse(Shown(i)));
        return level.buttons.First(b => (int.Parse(Shown(b)) == sum) == right);
    }

    [Fact]
    public void Sum2Plays()
    {
        Play<LevelSum2>(18, s => Click(Sum2(s, true)), s => Click(Sum2(s, false)));
    }

    static LevelOddEmojiItem Emoji(LevelOddEmoji level, bool odd)
    {
        LevelOddEmojiItem[] items = level.GetComponentsInChildren<LevelOddEmojiItem>();
        // The odd emoji is the one whose sprite appears only once among the items.
        return items.First(i => (items.Count(j => Sprite(j.emojiImage) == Sprite(i.emojiImage)) == 1) == odd);
    }

    [Fact]
    public void OddEmojiPlays()
    {
        Play<LevelOddEmoji>(39, e => Click(Emoji(e, true)), e => Click(Emoji(e, false)));
    }
}

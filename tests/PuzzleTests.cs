/*
 * Plays each puzzle level through GameTest's StartLevel and Click, reading the answer from
 * on-screen components as a player would: rolled labels, colours, disc widths, square sizes and
 * clock hand angles. Right and Wrong wrap a single tap with the checks every puzzle shares,
 * comparing score, remaining Levels.curLevelTime and the round's visible state before and after.
 * Shown, Value, Discs and Inside turn screen state into comparable values, and RunUntil steps the
 * engine until a moving target reaches the wanted state. Several tests use LINQ Single, so a round
 * without exactly one right answer fails.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// BiggerNumber to TextColor: each puzzle read as the player reads the screen; a right answer scores and renews the round,
/// a wrong one shows "-2Sec" and takes 2 seconds off.
/// </summary>
public class PuzzleTests : GameTest
{
    /// <summary>
    /// Parallel arrays: the word at each index names the ink at the same index, so a TextColor ink
    /// can be read as a word.
    /// </summary>
    static readonly string[] colorNames = { "Red", "Yellow", "Blue", "Green" };
    static readonly Color[] inks = { Color.red, Color.yellow, Color.blue, Color.green };

    /// <summary>
    /// round returns a fingerprint of the visible round; after the tap and half a second it must
    /// differ, showing the puzzle was renewed, and the score must be one higher.
    /// </summary>
    static void Right(LevelBase level, Component button, Func<string> round)
    {
        int score = level.score;
        string before = round();
        Click(button);
        Engine.Run(0.5f);
        Assert.Equal(score + 1, level.score);
        Assert.NotEqual(before, round());
    }

    /// <summary>
    /// No engine time is run after the click, so the penalty is checked at once; the range allows
    /// up to 0.03 seconds beyond the 2-second penalty.
    /// </summary>
    static void Wrong(LevelBase level, Component button)
    {
        int score = level.score;
        float time = Levels.curLevelTime;
        Click(button);
        Assert.Equal(score, level.score);
        Assert.InRange(time - Levels.curLevelTime, 2f, 2.03f);
        Assert.Equal("-2Sec", UI.hudText.reduceSecText.text);
    }

    static void RunUntil(Func<bool> condition)
    {
        // Gives up after 500 steps and then asserts, so a condition that never holds fails instead
        // of looping.
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Engine.Step();
        }
        Assert.True(condition());
    }

    /// <summary>
    /// Of the two texts an item rolls between, the one at its centre.
    /// </summary>
    static string Shown(Text text1, Text text2)
    {
        // The comparison with 0 is exact, so the result only reflects the visible label once the
        // roll has settled.
        return text1.rectTransform.localPosition.y == 0 ? text1.text : text2.text;
    }

    static int Value(string text)
    {
        string[] parts = text.Split(' ');
        // Reads a plain number or a three-part sum such as "5 + 3" (8) or "7 - 2" (5); any
        // operator other than + is taken as minus.
        return parts.Length == 1 ? int.Parse(text) : int.Parse(parts[0]) + (parts[1] == "+" ? 1 : -1) * int.Parse(parts[2]);
    }

    /// <summary>
    /// The discs from the bottom up: a side disc 50 wide per size step stands for the ring sprite of that size.
    /// </summary>
    static string Discs(LevelHanoiItem item)
    {
        // Skips the background Image named Item and zero-width images, orders by name for
        // bottom-up order, and appends each colour so equal shapes in different colours differ; a
        // side disc 150 wide becomes Ring3.
        return string.Join(",", item.GetComponentsInChildren<Image>().Where(i => i.name != "Item" && i.rectTransform.sizeDelta.x > 0).OrderBy(i => i.name)
            .Select(i => (item.viewType == ViewType.Side ? "Ring" + i.rectTransform.sizeDelta.x / 50 : i.sprite.name) + i.color));
    }

    static bool Inside(LevelSunShine level)
    {
        // World positions are compared strictly, so a red line sitting on either edge line counts
        // as outside.
        float x = level.redLineTsf.position.x;
        return x > level.leftLine.position.x && x < level.rightLine.position.x;
    }

    [Fact]
    public void BiggerNumberTakesTheLargestNumber()
    {
        LevelBiggerNumber level = StartLevel<LevelBiggerNumber>(20);
        Func<LevelBiggerNumberItem[]> byNumber = () => level.items.Where(i => i.gameObject.activeSelf).OrderBy(i => int.Parse(i.numberText.text)).ToArray();
        // Seven items are shown; ordering by parsed number puts the right answer last and a wrong
        // one first.
        Assert.Equal(7, byNumber().Length);
        Right(level, byNumber().Last(), () => string.Join(",", level.items.Select(i => i.numberText.text)));
        Wrong(level, byNumber().First());
        // The wrongly tapped item shows its error marker.
        Assert.True(byNumber().First().errorObj.activeSelf);
    }

    [Fact]
    public void BiggerNumber2TakesTheLargestValue()
    {
        LevelBiggerNumber2 level = StartLevel<LevelBiggerNumber2>(1);
        Func<LevelBiggerNumber2Item[]> byValue = () => level.items.OrderBy(i => Value(i.numberText.text)).ToArray();
        Right(level, byValue().Last(), () => string.Join(",", level.items.Select(i => i.numberText.text)));
        // Checked on the new round, the smallest and largest values differ, so the Wrong tap below
        // has a real wrong answer.
        Assert.True(Value(byValue().First().numberText.text) < Value(byValue().Last().numberText.text));
        Wrong(level, byValue().First());
    }

    [Fact]
    public void SunShineTakesATapWhileTheRedLineIsInTheSun()
    {
        StartLevel<LevelSunShine>(2);
        LevelSunShine level = StartLevel<LevelSunShine>(22);
        // half of Normal's 1-second way from 253 to -253, also after Easy's 1.5 seconds were played
        Assert.InRange(level.redLineTsf.localPosition.x, -3f, 3f);
        // The red line moves, so the test waits for it to enter the sun band before tapping, then
        // for it to leave before the wrong tap.
        RunUntil(() => Inside(level));
        Right(level, level.sunshineBtn, () => level.leftLine.position.x + "," + level.rightLine.position.x);
        RunUntil(() => !Inside(level));
        Wrong(level, level.sunshineBtn);
    }

    [Fact]
    public void SunShineIgnoresTapsWhileTheRedLineStands()
    {
        LevelSunShine level = StartLevel<LevelSunShine>(2);
        RunUntil(() => !Inside(level));
        Wrong(level, level.sunshineBtn);
        // After the wrong tap the red line stands still: a further tap costs under 0.02 seconds
        // and leaves the line where it is, and 0.3 seconds later the line is moving again.
        float time = Levels.curLevelTime;
        float x = level.redLineTsf.position.x;
        Click(level.sunshineBtn);
        Assert.InRange(time - Levels.curLevelTime, 0f, 0.02f);
        Assert.Equal(x, level.redLineTsf.position.x);
        Engine.Run(0.3f);
        Assert.NotEqual(x, level.redLineTsf.position.x);
    }

    [Fact]
    public void HanoiTakesTheTopViewOfTheSideView()
    {
        LevelHanoi level = StartLevel<LevelHanoi>(23);
        // Exactly one top view must match the side view disc for disc.
        LevelHanoiItem right = Assert.Single(level.topItems, t => Discs(t) == Discs(level.sideItem));
        Right(level, right.itemBtn, () => Discs(level.sideItem));
        Wrong(level, level.topItems.First(t => Discs(t) != Discs(level.sideItem)).itemBtn);
        level = StartLevel<LevelHanoi>(3);
        for (int round = 0; round < 20; round++)
        {
            // Counting Ring in the side view's string gives its disc count, which must stay at 3
            // or 4 through 20 rounds of right answers.
            Assert.InRange(Discs(level.sideItem).Split("Ring").Length - 1, 3, 4);
            Click(level.topItems.Single(t => Discs(t) == Discs(level.sideItem)).itemBtn);
            Engine.Run(0.5f);
        }
    }

    [Fact]
    public void SmallToLargeTakesTheNumbersInRisingOrder()
    {
        LevelSmallToLarge level = StartLevel<LevelSmallToLarge>(4);
        LevelSmallToLargeItem[] cells = level.GetComponentsInChildren<LevelSmallToLargeItem>();
        Func<int, LevelSmallToLargeItem> cell = n => cells.Single(c => Shown(c.text1, c.text2) == n.ToString());
        // Twelve cells; after 1 is taken the same cell rolls to 13, and tapping 3 is wrong because
        // 2 is now next.
        Assert.Equal(12, cells.Length);
        LevelSmallToLargeItem first = cell(1);
        Right(level, first, () => Shown(first.text1, first.text2));
        Assert.Equal("13", Shown(first.text1, first.text2));
        Wrong(level, cell(3));
    }

    [Fact]
    public void OddColorTakesTheOddShade()
    {
        LevelOddColor level = StartLevel<LevelOddColor>(25);
        LevelOddColorItem[] cells = level.GetComponentsInChildren<LevelOddColorItem>();
        // The odd cell is the one whose colour no other cell shares; Single fails unless exactly
        // one such cell exists among the 20.
        Func<LevelOddColorItem> odd = () => cells.Single(c => cells.Count(o => o.colorImage.color == c.colorImage.color) == 1);
        Assert.Equal(20, cells.Length);
        Right(level, odd(), () => odd().name + odd().colorImage.color);
        Wrong(level, cells.First(c => c != odd()));
    }

    [Fact]
    public void BiggerSquareTakesTheColourOfTheBiggestSquare()
    {
        LevelBiggerSquare level = StartLevel<LevelBiggerSquare>(6);
        // Biggest square by width; the right button is the one painted in its colour.
        Func<Image> biggest = () => level.squarRoot.GetComponentsInChildren<Image>().OrderBy(i => i.rectTransform.sizeDelta.x).Last();
        Image square = biggest();
        // The fingerprint is whether the picked square is gone, so a right answer must remove it
        // within half a second.
        Right(level, level.colorButtons.Single(b => b.image.color == square.color), () => (square == null).ToString());
        Wrong(level, level.colorButtons.First(b => b.image.color != biggest().color));
        // the squares that come in the first seconds start no smaller than Easy's smallest size (seen half a second after they come)
        Engine.Run(0.5f);
        for (int second = 0; second < 20; second++)
        {
            Engine.Run(1f);
            Assert.All(level.squarRoot.GetComponentsInChildren<Image>(), s => Assert.True(s.rectTransform.sizeDelta.x >= 50f));
            Click(level.colorButtons.Single(b => b.image.color == biggest().color));
        }
    }

    [Fact]
    public void BiggerSquareSquaresGrowFromTheFirstAnswerAndGoAtFullSize()
    {
        LevelBiggerSquare level = StartLevel<LevelBiggerSquare>(6);
        Image[] squares = level.squarRoot.GetComponentsInChildren<Image>().OrderBy(i => i.rectTransform.sizeDelta.x).ToArray();
        float size = squares[0].rectTransform.sizeDelta.x;
        Engine.Run(1f);
        // Squares keep their size until the first right answer, then grow, and are gone eight
        // seconds later.
        Assert.Equal(size, squares[0].rectTransform.sizeDelta.x);
        Click(level.colorButtons.Single(b => b.image.color == squares[1].color));
        Engine.Run(1f);
        Assert.True(squares[0].rectTransform.sizeDelta.x > size);
        Engine.Run(8f);
        Assert.True(squares[0] == null);
    }

    [Fact]
    public void ColockTakesTheTimeTheHandsShow()
    {
        LevelColock level = StartLevel<LevelColock>(27);
        // The hour hand turns 30 degrees per hour and the minute hand 6 per minute, with z
        // negated; the hour is truncated, the minute rounded, and both padded to two digits, as in
        // 03:45.
        Func<string> dial = () => string.Format("{0:00}:{1:00}", (int)(-level.hourTsf.eulerAngles.z / 30), (int)Math.Round(-level.minuteTsf.eulerAngles.z / 6));
        Func<LevelColockItem> right = () => Assert.Single(level.items, i => Shown(i.text1, i.text2) == dial());
        Right(level, right(), dial);
        Wrong(level, level.items.First(i => i != right()));
    }

    [Fact]
    public void MissColorTakesTheColourMissingFromTheSet()
    {
        LevelMissColor level = StartLevel<LevelMissColor>(28);
        Func<Color[]> set = () => level.GetComponentsInChildren<LevelMissColorItem>().Single().colorImages.Select(i => i.color).ToArray();
        Func<LevelMissColorButton[]> buttons = () => level.GetComponentsInChildren<LevelMissColorButton>();
        // The missing colour's button is the only one whose colour is absent from the set; the set
        // has 3 or 4 colours and there is one button more.
        Func<LevelMissColorButton> missing = () => buttons().Single(b => set().All(c => c != b.image.color));
        Assert.InRange(set().Length, 3, 4);
        Assert.Equal(set().Length + 1, buttons().Length);
        Right(level, missing().btn, () => string.Join(",", set()));
        Wrong(level, buttons().First(b => b != missing()).btn);
    }

    [Fact]
    public void TextColorTakesTheWordNamingTheInk()
    {
        LevelTextColor level = StartLevel<LevelTextColor>(9);
        // Looks up the ink's index in inks and takes the word at the same index in colorNames.
        Func<string> ink = () => colorNames[Array.FindIndex(inks, c => c == level.colorText.color)];
        Func<LevelTextColorItem> right = () => Assert.Single(level.colorItems, i => Shown(i.text1, i.text2) == ink());
        Right(level, right(), () => level.colorText.text + ink() + string.Join(",", level.colorItems.Select(i => Shown(i.text1, i.text2))));
        Wrong(level, level.colorItems.First(i => i != right()));
        // a second right pick while the labels still roll: each item ends with one label shown and one waiting below
        Click(right());
        Engine.Run(0.15f);
        // Mid-roll no label sits exactly at 0, so the label within 50 of the centre is taken as
        // the one being read.
        Click(level.colorItems.Single(i => (Math.Abs(i.text1.rectTransform.localPosition.y) < 50 ? i.text1 : i.text2).text == ink()));
        Engine.Run(0.5f);
        // Once settled, each item has one label at 0 and one at -100, whichever text holds which.
        Assert.All(level.colorItems, i => Assert.Equal(new[] { -100f, 0f }, new[] { i.text1.rectTransform.localPosition.y, i.text2.rectTransform.localPosition.y }.OrderBy(y => y)));
        Right(level, right(), () => string.Join(",", level.colorItems.Select(i => Shown(i.text1, i.text2))));
    }

    [Fact]
    public void TextColorNormalWordNamesItsOwnInk()
    {
        LevelTextColor level = StartLevel<LevelTextColor>(29);
        // On this level the word and its ink name the same colour.
        Assert.Equal(colorNames[Array.FindIndex(inks, c => c == level.colorText.color)], level.colorText.text);
    }
}

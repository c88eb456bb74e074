/*
 * Tests drive MathBase, ImgMouseEventHandler and the Play settings store directly, then check the
 * results. For MathBase they check the queued draws, the win and finish flags and RemainMine. For
 * the mouse handler they collect each IEvent as its name followed by column and row. For Play they
 * check the strings that come back after saving and resetting settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Minesweeper02;
using Xunit;

namespace Minesweeper02.Tests
{
    /// <summary>The rules that the game rests on: MathBase, the mouse translation and the saved settings.</summary>
    public class RuleTests : Game
    {
        /// <summary>Empties the queue as (column, row, image) triples.</summary>
        private static int[][] Drawn(MathBase mb)
        {
            // Clearing after reading lets a test call this and discard the result just to skip
            // earlier draws before the step it checks.
            int[][] drawn = mb.ThisQueue.ToArray().Cast<DrawQueue>().Select(d => new[] { d.X, d.Y, d.NImg }).ToArray();
            mb.ThisQueue.Clear();
            return drawn;
        }

        [Fact]
        public void OpeningFloodsEmptyCellsButNotFlagsAndWinsOnTheLastSafeCell()
        {
            var full = new MathBase(3, 3, 8);
            // The test expects (1,1) to be safe and show image 8, with every neighbour a mine, and
            // opening that only safe cell to set IsWin without IsFinished.
            full.MakeMineMap(4);
            full.LeftClick(1, 1);
            Assert.Equal(new[] { new[] { 1, 1, 8 } }, Drawn(full));
            Assert.True(full.IsWin && !full.IsFinished);

            var empty = new MathBase(3, 3, 0);
            // The flood from (0,0) leaves this early right-clicked cell shut: nine draws and no
            // win until (2,2) is right-clicked again and opened.
            empty.RightClick(2, 2);
            empty.MakeMineMap(0);
            empty.LeftClick(0, 0);
            Assert.Equal(9, Drawn(empty).Length);
            Assert.False(empty.IsWin);
            empty.RightClick(2, 2);
            empty.LeftClick(2, 2);
            Assert.True(empty.IsWin);
        }

        [Fact]
        public void RightClicksCycleWithMarkAndMoveRemainMine()
        {
            // With Mark on, a cell's images run 10, 11, 9; with Mark off, a cell at 10 goes
            // straight back to 9. RemainMine falls by one per cell at 10, so two such cells on a
            // one-mine board give -1 and one gives 0.
            var mb = new MathBase(3, 3, 1) { Mark = true };
            mb.RightClick(0, 0);
            mb.RightClick(1, 0);
            Assert.Equal(-1, mb.RemainMine);
            mb.RightClick(0, 0);
            mb.RightClick(0, 0);
            mb.Mark = false;
            mb.RightClick(1, 0);
            mb.RightClick(1, 0);
            Assert.Equal(new[] { 10, 10, 11, 9, 9, 10 }, Drawn(mb).Select(d => d[2]));
            Assert.Equal(0, mb.RemainMine);
            mb.MakeMineMap(4);
            mb.LeftClick(1, 1);
            Drawn(mb);
            // A right-click on an opened cell queues nothing.
            mb.RightClick(1, 1);
            Assert.Empty(Drawn(mb));
        }

        [Fact]
        public void BothButtonsPressCoveredNeighboursAndOpenThemOnlyWhenTheFlagsMatch()
        {
            foreach (bool rightFlag in new[] { true, false })
            {
                var mb = new MathBase(3, 1, 1);
                mb.MakeMineMap(1);
                // The middle cell is treated as safe, so the one mine lies in column 0 or 2, found
                // from the cells array.
                int mine = Get<StatusMine[]>(mb, "cells")[0].IsMine ? 0 : 2, safe = 2 - mine;
                mb.LeftClick(1, 0);
                // With no flag beside it, a both-click leaves the covered neighbour at status 9.
                mb.BothClick(1, 0);
                Assert.Equal(9, Get<StatusMine[]>(mb, "cells")[safe].Status);
                mb.RightClick(rightFlag ? mine : safe, 0);
                Drawn(mb);
                // Only the covered neighbour without a flag is redrawn, with image 0.
                mb.BothDown(1, 0);
                Assert.Equal(new[] { new[] { rightFlag ? safe : mine, 0, 0 } }, Drawn(mb));
                // One flag beside a cell with one adjacent mine lets the both-click open the other
                // neighbour: a safe cell wins, the mine finishes the game.
                mb.BothClick(1, 0);
                Assert.Equal(rightFlag, mb.IsWin);
                Assert.Equal(!rightFlag, mb.IsFinished);
                Drawn(mb);
                if (rightFlag) mb.Win(); else mb.Finished();
                int[][] end = rightFlag ? new[] { new[] { mine, 0, 10 } } : new[] { new[] { mine, 0, 12 }, new[] { safe, 0, 13 } };
                // Sorting by column ignores the order of the end draws; the wrongly flagged safe
                // cell gets image 13.
                Assert.Equal(end.OrderBy(d => d[0]), Drawn(mb).OrderBy(d => d[0]));
            }
        }

        [Fact]
        public void MouseGesturesReachTheGameOnce()
        {
            // Nine columns of 16 pixels span x from 0 to 143, so (24, 8) is column 1, row 0 and x
            // = 200 is outside.
            var ime = new ImgMouseEventHandler(9, 9, 16, 16);
            var got = new List<string>();
            ime.IEvent += (s, e) => got.Add(e.Event + " " + e.X + e.Y);
            MouseButtons L = MouseButtons.Left, R = MouseButtons.Right, N = MouseButtons.None;
            void Do(string what, MouseButtons b, int x, int y)
            {
                var e = new MouseEventArgs(b, 1, x, y, 0);
                if (what == "Down") ime.MouseDown(null, e); else if (what == "Move") ime.MouseMove(null, e); else ime.MouseUp(null, e);
            }
            // A move with no button held reports nothing.
            Do("Move", N, 40, 40);
            // Moves within one cell report nothing; leaving the grid reports Out once with the
            // last cell, and further moves outside add nothing.
            Do("Down", L, 8, 8); Do("Move", L, 9, 9); Do("Move", L, 24, 8); Do("Move", L, -1, 8); Do("Move", L, 200, 8);
            Do("Move", L, 24, 24); Do("Up", L, 24, 24);
            // A right press reports only a click, on release.
            Do("Down", R, 8, 8); Do("Up", R, 8, 8);
            // Mono names every button held in e.Button, before a release and after a press.
            Do("Down", L, 8, 8); Do("Down", L | R, 8, 8); Do("Move", L | R, 24, 8); Do("Up", L | R, 24, 8); Do("Move", L, 40, 8); Do("Up", L, 40, 8);
            // Releasing after Out gives no click.
            Do("Down", L, 8, 8); Do("Move", L, 8, 200); Do("Up", L, 8, 200);
            // After ResetAttribute a held-button move reports nothing.
            Do("Down", L, 8, 8); ime.ResetAttribute(); Do("Move", L, 24, 8);
            Assert.Equal(new[] { "LeftDown 00", "LeftMove 10", "LeftOut 10", "LeftMove 11", "LeftClick 11", "RightClick 00",
                "LeftDown 00", "BothDown 00", "BothMove 10", "BothClick 10", "LeftDown 00", "LeftOut 00", "LeftDown 00" }, got);
        }

        [Fact]
        public void SavedSettingsKeepTheKeysThatAreNotChanged()
        {
            // Best times load as time and name pairs, Intermediate third and fourth; unsaved
            // levels keep 999 and Anonymous.
            Play.SaveBestTime("Intermediate", "77", "Ivy");
            // The false argument is stored as "0"; the last two fields come back empty.
            Play.SaveAttribute("Custom", 20, 10, 30, false);
            Play.SetIsContinue(true);
            Assert.Equal(new[] { "999", "Anonymous", "77", "Ivy", "999", "Anonymous" }, Play.LoadBestTime());
            Assert.Equal(new[] { "Custom", "20", "10", "30", "0", "", "" }, Play.LoadAttributeStartGame());
            // Resetting best times restores the names but leaves the continue flag set.
            Play.ResetDefaultBestTime();
            Assert.Equal("Anonymous", Play.LoadBestTime()[3]);
            Assert.True(Play.IsContinue());
            // The Intermediate level in the resources starts with 16, 16 and 40.
            Assert.Equal(new[] { "16", "16", "40" }, new MineResourceSet("Minesweeper.resources").LoadGameLevel("Intermediate").Take(3));
        }
    }
}

/*
 * Plays a real MainForm the way a player would. Mouse events go to the board at the centres of
 * 16-pixel cells, and menus and buttons are clicked through reflection. Results are read back from
 * the pictures on screen, from the private cells array and from Play.resources. Tests that start
 * through RunMain, or that open a modal dialog, run under Drive, whose steps each receive the next
 * window that appears. The others build a MainForm directly, on a board whose 9 by 9 size comes
 * from the copied resources.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Minesweeper02;
using Xunit;

namespace Minesweeper02.Tests
{
    /// <summary>One test for each thing the game does, through MainForm as Main builds it.</summary>
    public class GameTests : Game
    {
        /// <summary>
        /// Short names for the two buttons the tests press.
        /// </summary>
        private static readonly MouseButtons L = MouseButtons.Left, R = MouseButtons.Right;

        /// <summary>A covered cell of the Beginner board, with or without a mine.</summary>
        private static int Covered(MainForm f, bool mine, int skip = 0) =>
            Enumerable.Range(0, 81).Where(i => Cells(f)[i].Status == 9 && Cells(f)[i].IsMine == mine).Skip(skip).First();

        [Fact]
        public void StartOpensTheSavedLevel()
        {
            // Saved before RunMain so that Main opens this level. 16 cells of 16 pixels give the
            // expected 256 by 256 picture, and the false mark flag is why markmenu starts
            // unchecked.
            Play.SaveAttribute("Intermediate", 16, 16, 40, false);
            Drive(RunMain, f =>
            {
                var m = (MainForm)f;
                Assert.Equal(new Size(256, 256), Get<PictureBox>(m, "mineform").Image.Size);
                Assert.Equal("040", Number(m, "remainmine"));
                Assert.Equal("000", Number(m, "clock"));
                Assert.Equal(0, Face(m));
                Assert.Equal(9, Cell(m, 0));
                Assert.True(Get<MenuItem>(m, "intermediatemenu").Checked);
                Assert.False(Get<MenuItem>(m, "beginnermenu").Checked || Get<MenuItem>(m, "markmenu").Checked);
                m.Close();
            });
        }

        [Fact]
        public void FirstClickIsSafeOpensItsRegionAndStartsTheClock()
        {
            // The form is never shown. The mouse helpers call its handlers directly, so no message
            // loop is needed until the clock check.
            var f = new MainForm();
            Click(f, L, 40);
            StatusMine[] c = Cells(f);
            Assert.False(c[40].IsMine);
            Assert.Equal(c[40].NearMine, Cell(f, 40));
            for (int i = 0; i < 81; i++)
            {
                // Covered cells must still show picture 9, and every opened cell must show its own
                // count.
                Assert.Equal(c[i].Status == 9 ? 9 : c[i].NearMine, Cell(f, i));
                // A cell with no mines around it must have opened all its neighbours. Statuses 0
                // to 8 mean opened.
                if (c[i].Status == 0)
                    for (int j = 0; j < 81; j++)
                        if (Math.Abs(i % 9 - j % 9) <= 1 && Math.Abs(i / 9 - j / 9) <= 1) Assert.True(c[j].Status <= 8);
            }
            // The clock is a message-based timer, so DoEvents pumps messages for up to five
            // seconds, until the first tick moves it off 000.
            for (var end = DateTime.Now.AddSeconds(5); DateTime.Now < end && Number(f, "clock") == "000"; Thread.Sleep(20))
                Application.DoEvents();
            Assert.Equal("001", Number(f, "clock"));
        }

        [Fact]
        public void PressFollowsThePointerAndAReleaseOffTheBoardOpensNothing()
        {
            var f = new MainForm();
            // Cell 0's centre is pixel (8, 8). While the button is down, the cell shows the
            // pressed look (0) and the face shows picture 1.
            Press(f, L, 0);
            Assert.Equal(0, Cell(f, 0));
            Assert.Equal(1, Face(f));
            // Pixel (24, 8) lies in cell 1 (24/16 = 1), so the press moves there: cell 0 goes back
            // to covered and cell 1 shows as pressed.
            Mouse(f, "Move", L, 24, 8);
            Assert.Equal(new[] { 9, 0 }, new[] { Cell(f, 0), Cell(f, 1) });
            // A negative x is off the board, so the press is lifted and cell 1 is drawn covered
            // again.
            Mouse(f, "Move", L, -5, 8);
            Assert.Equal(9, Cell(f, 1));
            // A release off the board raises no click, so no mines are laid, every cell stays
            // covered and the clock doesn't start.
            Mouse(f, "Up", L, -5, 8);
            Assert.Equal(0, Face(f));
            Assert.All(Cells(f), s => Assert.Equal(9, s.Status));
            Assert.False(Get<System.Windows.Forms.Timer>(f, "timer").Enabled);
        }

        [Fact]
        public void RightClicksFlagMarkAndCoverAndMoveTheCounter()
        {
            var f = new MainForm();
            // A flag takes one off the counter: 10 mines less 1 flag shows 009.
            Click(f, R, 0);
            Assert.Equal(new object[] { 10, "009" }, new object[] { Cell(f, 0), Number(f, "remainmine") });
            // Mark is on in the copied resources, so a flagged cell turns into '?' and the counter
            // goes back to 010.
            Click(f, R, 0);
            Assert.Equal(new object[] { 11, "010" }, new object[] { Cell(f, 0), Number(f, "remainmine") });
            Click(f, R, 0);
            Assert.Equal(9, Cell(f, 0));
            // Turning Mark off makes a flag go straight back to covered, which the two clicks that
            // follow show.
            Menu(f, "markmenu");
            Click(f, R, 0);
            Click(f, R, 0);
            Assert.Equal(9, Cell(f, 0));
            Click(f, R, 0);
            // A left click on a flag opens nothing; the flag stays.
            Click(f, L, 0);
            Assert.Equal(10, Cell(f, 0));
            // Flags cells 79 down to 70. With cell 0 that makes 11 flags on 10 mines, so the
            // counter shows a minus, -01.
            for (int i = 1; i <= 10; i++) Click(f, R, 80 - i);
            Assert.Equal("-01", Number(f, "remainmine"));
        }

        [Fact]
        public void BothButtonsOnASatisfiedNumberOpenItsNeighbours()
        {
            var f = new MainForm();
            Click(f, L, 40);
            // This is the live cells array, so c keeps showing the statuses that later clicks set.
            StatusMine[] c = Cells(f);
            Func<int, int[]> around = i => Enumerable.Range(0, 81).Where(j => j != i && Math.Abs(i % 9 - j % 9) <= 1 && Math.Abs(i / 9 - j / 9) <= 1).ToArray();
            // Picks a covered safe numbered cell that has a covered safe neighbour, so opening its
            // neighbours has something visible to open.
            int s = Enumerable.Range(0, 81).First(i => c[i].Status == 9 && !c[i].IsMine && c[i].NearMine > 0
                && around(i).Any(j => c[j].Status == 9 && !c[j].IsMine));
            Click(f, L, s);
            // Flagging every mine around s brings its remaining count to zero, which BothClick
            // requires.
            foreach (int j in around(s).Where(j => c[j].IsMine)) Click(f, R, j);
            // As Mono hands them on: e.Button names every button held.
            Press(f, L, s);
            // The second press names both buttons. Right is new here, so BothDown presses every
            // covered neighbour.
            Press(f, L | R, s);
            Assert.All(around(s).Where(j => c[j].Status == 9), j => Assert.Equal(0, Cell(f, j)));
            // The first release while both buttons are held raises BothClick; the second one only
            // clears the button state.
            Release(f, L | R, s);
            Release(f, L, s);
            Assert.All(around(s), j => Assert.Equal(c[j].IsMine ? 10 : c[j].NearMine, Cell(f, j)));
        }

        [Fact]
        public void OpeningAMineShowsTheLossAndStopsTheGame()
        {
            var f = new MainForm();
            Click(f, L, 40);
            // All four are chosen before any flag is placed, so skipping 1 and 2 gives three
            // different covered mines and wrong is a safe cell.
            int wrong = Covered(f, false), flagged = Covered(f, true), hit = Covered(f, true, 1), other = Covered(f, true, 2);
            Click(f, R, wrong);
            Click(f, R, flagged);
            Click(f, L, hit);
            // The loss shows 13 for a flag without a mine, keeps 10 for a correct flag, 12 for the
            // mine hit, and 14 for a mine that wasn't flagged.
            Assert.Equal(new[] { 13, 10, 12, 14 }, new[] { wrong, flagged, hit, other }.Select(i => Cell(f, i)));
            Assert.Equal(3, Face(f));
            Assert.False(Get<System.Windows.Forms.Timer>(f, "timer").Enabled);
            int safe = Covered(f, false);
            // After a loss, a click on a safe cell leaves it covered.
            Click(f, L, safe);
            Assert.Equal(9, Cell(f, safe));
        }

        [Fact]
        public void WinningFlagsTheMinesAndARecordIsSavedAndShown()
        {
            // The record of 999 is beaten by any win, and the test expects the record dialog to
            // start with this name.
            Play.SaveBestTime("Beginner", "999", "Ann");
            var f = new MainForm();
            // The clicks run inside Drive because the win opens modal dialogs that only the steps
            // can answer.
            Drive(() =>
            {
                Click(f, L, 40);
                // Cells(f) is read again for each cell, since earlier clicks may have flood-opened
                // it.
                for (int i = 0; i < 81; i++)
                    if (!Cells(f)[i].IsMine && Cells(f)[i].Status == 9) Click(f, L, i);
            }, d =>
            {
                Assert.IsType<NewBestTime>(d);
                Assert.Equal("Ann", Get<TextBox>(d, "PlayerName").Text);
                Get<TextBox>(d, "PlayerName").Text = "Bob";
                Button(d, "OkButton");
            }, d =>
            {
                // The second step is the best-times dialog that opens after the name is entered.
                Assert.Matches("Beginner: +0 seconds +Bob", Get<Label>(d, "BeginnerLabel").Text);
                Button(d, "OkButton");
            });
            // Face 4 is the won face, and the counter reads 000 once every mine is flagged.
            Assert.Equal(new object[] { 4, "000" }, new object[] { Face(f), Number(f, "remainmine") });
            Assert.All(Enumerable.Range(0, 81), i => Assert.Equal(Cells(f)[i].IsMine ? 10 : Cells(f)[i].NearMine, Cell(f, i)));
            // The clicks run back to back with no messages pumped, so the clock never ticks and
            // the recorded time is 0.
            Assert.Equal(new[] { "0", "Bob" }, Play.LoadBestTime().Take(2));
        }

        [Fact]
        public void TheFaceStartsANewGame()
        {
            var f = new MainForm();
            f.Show();
            Click(f, L, 40);
            // Opening a mine ends the game, so the face click below has a finished game to
            // replace.
            Click(f, L, Covered(f, true));
            bool redrawn = false;
            // The board must be redrawn after the face click.
            Get<PictureBox>(f, "mineform").Invalidated += (s, e) => redrawn = true;
            // The face is a PictureBox, which has no PerformClick, so its protected OnClick is
            // called through reflection.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Get<PictureBox>(f, "face"), new object[] { EventArgs.Empty });
            Assert.True(redrawn);
            Assert.All(Enumerable.Range(0, 81), i => Assert.Equal(9, Cell(f, i)));
            Assert.Equal(new object[] { 0, "010", "000" }, new object[] { Face(f), Number(f, "remainmine"), Number(f, "clock") });
            // After the restart, a first click opens a cell again.
            Click(f, L, 0);
            Assert.True(Cell(f, 0) <= 8);
            f.Close();
        }

        [Fact]
        public void ALevelIsSavedAndTheWindowReopensAtItsSize()
        {
            // After Expert is chosen, the next step receives a new game window, rebuilt at 30 by
            // 16 cells.
            Drive(RunMain, f => Menu(f, "expertmenu"), f =>
            {
                Assert.Equal(new Size(480, 256), Get<PictureBox>(f, "mineform").Image.Size);
                Assert.True(Get<MenuItem>(f, "expertmenu").Checked);
                Assert.Equal("099", Number((MainForm)f, "remainmine"));
                f.Close();
            });
            // LoadAttributeStartGame returns the level name, columns, rows and mines in that
            // order.
            Assert.Equal(new[] { "Expert", "30", "16", "99" }, Play.LoadAttributeStartGame().Take(4));
        }

        [Fact]
        public void CustomReopensAtTheGivenSizeHeldToItsBoundsAndCancelKeepsIt()
        {
            // This check is run on both reopened windows: once after OK, and again after Cancel,
            // to show that the size was kept.
            Action<Form> sized = f =>
            {
                Assert.Equal(new Size(480, 144), Get<PictureBox>(f, "mineform").Image.Size);
                Assert.True(Get<MenuItem>(f, "custommenu").Checked);
                Assert.Equal("010", Number((MainForm)f, "remainmine"));
            };
            Drive(RunMain, f => Menu(f, "custommenu"), d =>
            {
                // The box is filled from the current Beginner height.
                Assert.Equal("9", Get<TextBox>(d, "HeightBox").Text);
                // The width of 100 is clamped to 30, the empty height keeps 9, and 5 mines are
                // raised to the minimum of 10. That gives a 480 by 144 board.
                Get<TextBox>(d, "WidthBox").Text = "100";
                Get<TextBox>(d, "HeightBox").Text = "";
                Get<TextBox>(d, "MinesBox").Text = "5";
                Button(d, "OkButton");
            }, f => { sized(f); Menu(f, "custommenu"); }, d => Button(d, "CancelCustomButton"), f => { sized(f); f.Close(); });
        }

        [Fact]
        public void MarkIsToggledAndKeptByALevelChange()
        {
            var f = new MainForm();
            // Mark starts on in the copied resources, so this click turns it off.
            Menu(f, "markmenu");
            Assert.False(Get<MenuItem>(f, "markmenu").Checked);
            Menu(f, "intermediatemenu");
            // Index 4 of the saved attributes is the mark flag, and the level change writes it as
            // "0".
            Assert.Equal("0", Play.LoadAttributeStartGame()[4]);
        }

        [Fact]
        public void BestTimesShowTheRecordsAndResetThem()
        {
            Play.SaveBestTime("Expert", "42", "Zed");
            // Best Time opens its dialog modally, so the menu click runs inside Drive.
            Drive(() => Menu(new MainForm(), "besttimemenu"), d =>
            {
                Assert.Matches("Expert: +42 seconds +Zed", Get<Label>(d, "ExpertLabel").Text);
                Button(d, "ResetButton");
                Assert.Matches("Expert: +999 seconds +Anonymous", Get<Label>(d, "ExpertLabel").Text);
                Button(d, "OkButton");
            });
            // Reset writes the default time and name for all three levels.
            Assert.Equal(new[] { "999", "Anonymous", "999", "Anonymous", "999", "Anonymous" }, Play.LoadBestTime());
        }

        [Theory]
        [InlineData("contentmenu", typeof(ContentsHelp))]
        [InlineData("aboutmenu", typeof(Aboutus))]
        public void HelpWindowsOpenOnTheirOwnThreadAndTheGameStaysUsable(string menu, Type window)
        {
            var f = new MainForm();
            // The help window opens on another thread, so WaitFor polls the open forms until it is
            // visible.
            Menu(f, menu);
            Form w = WaitFor(window);
            // The game window still answers clicks on this thread while the help window is open.
            Click(f, L, 40);
            Assert.True(Cell(f, 40) <= 8);
            // A background thread doesn't keep the program alive after the game window closes.
            Assert.True((bool)w.Invoke(new Func<bool>(() => Thread.CurrentThread.IsBackground)));
            // The window belongs to the other thread, so it is closed there through Invoke.
            w.Invoke(new Action(w.Close));
        }

        [Fact]
        public void ExitOrClosingTheWindowEndsTheProgram()
        {
            // Exit and the close box must each end RunMain, with IsContinue left false so that
            // Main doesn't build the window again.
            Drive(RunMain, f => Menu(f, "exitmenu"));
            Drive(RunMain, f => f.Close());
            Assert.False(Play.IsContinue());
        }
    }
}

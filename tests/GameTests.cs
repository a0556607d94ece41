/*
 * Runs Game1 end to end on the XNA stubs and checks what it prints. Play puts a StepReader in
 * place of standard input and a StringWriter in place of output, runs the game until the input
 * runs out or the game exits, and strips each printed "frame N: " prefix. Actions placed among the
 * steps run between lines, inside Run, so a test can read or change Game1's private fields
 * mid-match through Field. Chosen and Values pick menu rows out of frames using the "@alpha" mark
 * that the stub's DrawString adds. Game.Run prints only frames whose text changed, so each
 * asserted list holds change points, not every update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

// Each test swaps the console's input and output, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LightBikes360.Tests
{
    /// <summary>
    /// Each test runs Game1 as Program does, on pad steps fed to standard input, and reads the
    /// printed frames.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Hands the game its steps one line at a time; an Action among them runs when the game
        /// asks for the line after it.
        /// </summary>
        class StepReader : TextReader
        {
            /// <summary>
            /// Once flattened, the queue may hold only strings and Actions, because ReadLine casts
            /// every item that is not an Action to string.
            /// </summary>
            Queue<object> steps;

            public StepReader(IEnumerable<object> steps)
            {
                this.steps = new Queue<object>(steps);
            }

            /// <summary>
            /// Every Action at the head of the queue runs before the next line is returned, so an
            /// Action placed after a line runs only after all the updates that the line asked for.
            /// Returning null at the end makes Game.Run leave its loop and call UnloadContent.
            /// </summary>
            public override string ReadLine()
            {
                while (steps.Count > 0 && steps.Peek() is Action) ((Action)steps.Dequeue())();
                return steps.Count > 0 ? (string)steps.Dequeue() : null;
            }
        }

        /// <summary>
        /// Runs the game on the steps (lines, arrays of lines and actions) and returns the printed
        /// frames' texts in order.
        /// </summary>
        static List<string> Play(Game1 game, params object[] steps)
        {
            StringWriter output = new StringWriter();
            // Flatten lets the steps mix single lines with arrays such as TwoPlayerMatch or Press
            // results, nested to any depth.
            Console.SetIn(new StepReader(Flatten(steps)));
            Console.SetOut(output);
            // Run returns once the input runs out or the game exits; after an exit, any steps left
            // in the queue never run.
            game.Run();
            // Each printed line reads "frame N: text", and only the text after the first ": " is
            // kept, so "frame 12: 100/0 | 100/0" gives "100/0 | 100/0". TrimEnd drops the '\r'
            // that a Windows newline leaves after the split on '\n'.
            return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(f => f.Substring(f.IndexOf(": ") + 2).TrimEnd('\r')).ToList();
        }

        static IEnumerable<object> Flatten(object step)
        {
            // A string or an Action yields itself, and any object[] is expanded recursively.
            // Through array covariance a string[] is also an object[], so the arrays from Press
            // come out as single lines, in order.
            return step is object[] steps ? steps.SelectMany(Flatten) : new[] { step };
        }

        static T Field<T>(Game1 game, string name)
        {
            // Reads a private instance field by name through reflection; a misspelt name makes
            // GetField return null, and GetValue then throws NullReferenceException.
            return (T)typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
        }

        /// <summary>
        /// Presses a control the given number of times, each press followed by a release.
        /// </summary>
        static string[] Press(string control, int times)
        {
            // Press("1:A", 2) gives "1:A", "", "1:A", "". Each empty line runs one update with
            // every control released, because ReadStep resets all pads on every line.
            return Enumerable.Repeat(new[] { control, "" }, times).SelectMany(s => s).ToArray();
        }

        /// <summary>
        /// The row of a menu frame drawn at full alpha.
        /// </summary>
        static string Chosen(string frame)
        {
            // The title and the rows that are not chosen carry "@alpha", so the one row without
            // '@' is taken as chosen; Single throws if no row, or more than one row, lacks it.
            return frame.Split(" | ").Single(row => !row.Contains('@'));
        }

        /// <summary>
        /// The values that the labelled row shows, frame by frame, each change once.
        /// </summary>
        static List<string> Values(List<string> frames, string label)
        {
            List<string> values = new List<string>();
            // Rows are matched by prefix across all frames, so the label must not also begin some
            // other row.
            foreach (string row in frames.SelectMany(f => f.Split(" | ")).Where(r => r.StartsWith(label)))
            {
                // The label and any "@alpha" suffix are cut off and the rest is trimmed, so
                // "PLAYERS               2@50" gives "2".
                string value = row.Substring(label.Length).Split('@')[0].Trim();
                // Only changes are kept, so a value held over many frames counts once, while a
                // value that returns after another counts again, as Sea Green does at both ends of
                // the BACKGROUND cycle.
                if (values.Count == 0 || values.Last() != value) values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// Two pads join, PLAYERS steps to 2 and START GAME, chosen by wrapping up, begins the match.
        /// </summary>
        static readonly object[] TwoPlayerMatch = { "1:Start", "2:Start", "1:A", "", "1:A", "", "1:A", "", "1:DPadUp", "", "1:A", "" };
        /// <summary>
        /// The same with FRAGS wrapped round to 1.
        /// </summary>
        static readonly object[] FragsOneMatch = { "1:Start", "2:Start", "1:A", "", "1:A", "", "1:A", "", "1:DPadUp", "", "1:DPadUp", "", Press("1:A", 8), "1:DPadDown", "", "1:A", "" };

        /// <summary>
        /// Bike 1 turns to face left while docked, rides off, wraps past the left edge and, once bike
        /// 2 has left its block, runs into the trail that bike 2 left there.
        /// </summary>
        static readonly object[] Bike1RidesIntoTrail = { "32 1:Left=0.9817477,0", "1:A", "20", "2:A", "40" };

        const string Title = "LIGHT BIKES 360@200";

        [Fact]
        public void StartScreenJoinsPadsThenGoesOnToTheMenus()
        {
            // Only four frames print because unchanged frames are skipped. The blank step draws
            // the join screen, and 1:A before any pad joins changes nothing. Pad 1's Start adds
            // "Ready" and "Press A to Begin...", and pad 2's Start adds its own Ready row. The
            // last steps reach the main menu.
            List<string> frames = Play(new Game1(), "", "1:A", "1:Start", "", "1:Start", "2:Start", "", "1:Start", "1:A");
            Assert.Equal(4, frames.Count);
            Assert.Equal(Title + " | Player 1 - Press START@200 | Player 2 - Press START@200 | Player 3 - Press START@200 | Player 4 - Press START@200", frames[0]);
            Assert.Equal(Title + " | Player 1 - Ready | Player 2 - Press START@200 | Player 3 - Press START@200 | Player 4 - Press START@200 | Press A to Begin...@200", frames[1]);
            Assert.Contains("Player 2 - Ready | Player 3 - Press START@200", frames[2]);
            Assert.Equal(Title + " | NEW GAME | CONTINUE@50 | OPTIONS@50 | QUIT@50", frames[3]);

            // An empty result means the first update, with 1:Back held, called Exit. Run then
            // breaks before drawing and never reads the 1:Start line.
            Assert.Empty(Play(new Game1(), "1:Back", "1:Start"));
        }

        [Fact]
        public void MainMenuMovesWrapsAndOpensItsScreens()
        {
            List<string> frames = Play(new Game1(), "1:Start", "1:A", "1:DPadDown", "", "1:Left=0,-1", "1:Left=0,-1", "",
                "1:DPadDown", "", "1:DPadDown", "", "1:Left=0,1", "", "1:DPadUp", "", "1:DPadUp", "", "1:A", "", "1:DPadUp", "", "1:A",
                "1:B", "1:DPadUp", "", "1:DPadUp", "", "1:A", "1:B", "1:DPadDown", "", "1:A", "1:DPadUp");
            // Traced: a stick at Y=-1 steps down like DPadDown and, held across two lines, steps
            // only once; Y=1 steps up; both directions wrap between NEW GAME and QUIT. The A
            // pressed on CONTINUE before any match prints no new frame, so the next change is NEW
            // GAME.
            Assert.Equal(new[] { "NEW GAME", "CONTINUE", "OPTIONS", "QUIT", "NEW GAME", "QUIT", "OPTIONS", "CONTINUE", "NEW GAME",
                "PLAYERS               1", "NEW GAME", "QUIT", "OPTIONS", "BLOOM FX: On", "OPTIONS", "QUIT" }, frames.Skip(1).Select(Chosen));
        }

        [Fact]
        public void MatchSetupStepsEachValueAndStartsTheMatch()
        {
            List<string> frames = Play(new Game1(), "1:Start", "2:Start", "1:A", "", Press("1:A", 3), "1:DPadDown", "", Press("1:A", 10),
                "1:DPadDown", "", Press("1:A", 9), "1:DPadDown", "", Press("1:A", 3), "1:DPadDown", "", Press("1:A", 8),
                "1:B", "", "1:A", "1:DPadUp", "", "1:A");
            // The first A opens setup with PLAYERS at 1, and each further A steps the highlighted
            // value and wraps: PLAYERS goes 1, 2, 1, BACKGROUND cycles through ten colours, AMMO
            // rises by 50 up to 500 and then wraps to 0, MINES wraps from 5 to 0, and FRAGS wraps
            // from 10 to 1.
            Assert.Equal(new[] { "1", "2", "1" }, Values(frames, "PLAYERS"));
            Assert.Equal(new[] { "Sea Green", "Violet", "Magenta", "Gold", "Silver", "Lavender", "Slate Blue", "Cadet Blue", "Purple", "Sky Blue", "Sea Green" }, Values(frames, "BACKGROUND"));
            Assert.Equal(new[] { "100", "150", "200", "250", "300", "350", "400", "450", "500", "0" }, Values(frames, "AMMO"));
            Assert.Equal(new[] { "3", "4", "5", "0" }, Values(frames, "MINES"));
            Assert.Equal(new[] { "3", "4", "5", "6", "7", "8", "9", "10", "1" }, Values(frames, "FRAGS"));
            // The last four frames are the main menu after 1:B, setup, setup with START GAME
            // chosen after DPadUp, and the match, so frames.Count - 4 is that main menu.
            Assert.Equal("NEW GAME", Chosen(frames[frames.Count - 4]));
            // Each HUD row reads health/score for one bike in play; the later tests show the
            // second number rising with a kill.
            Assert.Equal("100/0 | 100/0", frames.Last());
        }

        [Fact]
        public void OptionsToggleBloomAndAFrameStillDrawsWithItOff()
        {
            List<string> frames = Play(new Game1(), "1:Start", "1:A", "1:DPadUp", "", "1:DPadUp", "", Press("1:A", 4),
                "1:B", "1:DPadUp", "", "1:DPadUp", "", "1:A", "1:DPadUp", "", "1:A");
            // Press("1:A", 4) opens OPTIONS showing On, and then toggles three times.
            Assert.Equal(new[] { "On", "Off", "On", "Off" }, Values(frames, "BLOOM FX:"));
            // The frame right after the last "BLOOM FX: Off" is the main menu reached by 1:B, with
            // OPTIONS still chosen.
            Assert.Equal("OPTIONS", Chosen(frames[frames.FindLastIndex(f => f.EndsWith("BLOOM FX: Off")) + 1]));
            Assert.Equal("100/0 | 100/0", frames.Last());
        }

        [Fact]
        public void BikesRideWrapAndDieOnAnotherRidersTrail()
        {
            Game1 game = new Game1();
            List<string> frames = Play(game, TwoPlayerMatch, Bike1RidesIntoTrail);
            // After the first match frame only one change prints: bike 1 at zero health and bike 2
            // with a score of 1.
            Assert.Equal(new[] { "100/0 | 100/0", "0/0 | 100/1" }, frames.Skip(frames.IndexOf("100/0 | 100/0")));
            Bike bike1 = Field<Bike>(game, "bike1");
            // Bike 1 ends near (1200, 100), just past bike 2's block at (1180, 100), which it
            // reached by wrapping from the left edge.
            Assert.InRange(bike1.position.X, 1200, 1210);
            Assert.InRange(bike1.position.Y, 99, 101);
        }

        [Fact]
        public void XDocksALaunchedBikeOnTheBlockBesideIt()
        {
            Game1 game = new Game1();
            Bike bike1 = null, bike2 = null;
            Action docked = () =>
            {
                Assert.True(bike1.isTowered && bike2.isTowered);
                Assert.Equal(new Vector2(100, 100), bike1.position);
                Assert.Equal(new Vector2(1180, 100), bike2.position);
            };
            // The first Action fetches the bikes once the match is running. Both bikes launch on A
            // and ride for 5 updates, undocked. X docks each one back at its block, (100,100) and
            // (1180,100), and both stay there through 10 more updates.
            Play(game, TwoPlayerMatch, (Action)(() => { bike1 = Field<Bike>(game, "bike1"); bike2 = Field<Bike>(game, "bike2"); }),
                "1:A 2:A", "5", (Action)(() => Assert.False(bike1.isTowered || bike2.isTowered)), "1:X 2:X", docked, "10", docked);
        }

        [Fact]
        public void BulletsHitOneHealthAtATimeAndTheKillScoresForTheShooter()
        {
            // Bike 1 turns to face down while docked and fires at bike 3, docked at the end of the
            // bullets' range, where each bullet overlaps it for three updates.
            Game1 game = new Game1();
            List<string> frames = Play(game, "1:Start", "2:Start", "3:Start", "1:A", "", "1:A", "", Press("1:A", 2), "1:DPadUp", "",
                "1:DPadUp", "", Press("1:A", 8), "1:DPadDown", "", "1:A", "", "16 1:Left=0.9817477,0", "50 1:RightTrigger", "70",
                (Action)(() =>
                {
                    // After 50 updates with RightTrigger held and 70 idle ones, ten shots have
                    // left and bike 3 has lost 10 health, so each bullet cost 1 health even though
                    // it overlapped the bike for three updates.
                    Assert.Equal(10, Field<Bike>(game, "bike1").bulletsFired);
                    Assert.Equal(90, Field<Bike>(game, "bike3").health);
                }),
                "500 1:RightTrigger", "300");
            // "99/0" in bike 3's row is the first hit landing.
            Assert.Contains("100/0 | 100/0 | 99/0", frames);
            Assert.Contains("100/1 | 100/0 | 0/0", frames);
            // Eight presses of A took FRAGS from 3 to 10 and then wrapped it to 1, so bike 1's
            // kill of bike 3 ends the match on the statistics screen.
            Assert.StartsWith("STATISTICS", frames.Last());
            Assert.EndsWith("| 100 | 0 | 0 | 0 | 0 | 0 | 1 | 0 | 0 | 0 | 0 | 1 | 1 | 0 | 0 | Press BACK to return to menu", frames.Last());
        }

        [Fact]
        public void MinesKillOtherRidersAndPickupsGiveAmmoOnce()
        {
            Game1 game = new Game1();
            List<Mine> mines = Field<List<Mine>>(game, "myMineList");
            // Nine presses of A take AMMO from 100 to 0, while MINES keeps 3. Holding LeftTrigger
            // for 3 updates lays one mine, and three more presses leave the count at 3.
            List<string> frames = Play(game, "1:Start", "2:Start", "1:A", "", "1:A", "", "1:A", "", "1:DPadDown", "", "1:DPadDown", "", Press("1:A", 9),
                "1:DPadDown", "", "1:DPadDown", "", "1:DPadDown", "", "1:A", "",
                "3 1:LeftTrigger", "", (Action)(() => Assert.Single(mines)), Press("1:LeftTrigger", 3), (Action)(() => Assert.Equal(3, mines.Count)),
                "5 1:RightTrigger", (Action)(() =>
                {
                    Assert.Equal(0, Field<Bike>(game, "bike1").bulletsFired);
                    // AMMO is 0, so this pickup at bike 1's docked position is its only
                    // ammunition; 50 shots over 300 held updates show that the pickup was
                    // collected only once.
                    Ammo pickup = new Ammo();
                    pickup.position = new Vector2(100, 100);
                    Field<List<Ammo>>(game, "myAmmunitionList").Add(pickup);
                }),
                "300 1:RightTrigger", (Action)(() => Assert.Equal(50, Field<Bike>(game, "bike1").bulletsFired)),
                "12 2:Left=0.951327,0", "2:A", "300");
            // Bike 2 rode into a mine: it is no longer alive, bike 1 has scored, and one mine has
            // left the list.
            Assert.Equal("100/1 | 100/0", frames.Last());
            Assert.False(Field<Bike>(game, "bike2").isAlive);
            Assert.Equal(2, mines.Count);
        }

        [Fact]
        public void ADeadRiderRespawnsAtItsCornerWithFullHealth()
        {
            Game1 game = new Game1();
            List<string> frames = Play(game, TwoPlayerMatch, Bike1RidesIntoTrail, "1:A");
            // After the death, 1:A brings bike 1 back at full health, with its HUD row now drawn
            // at alpha 1.
            Assert.Equal(new[] { "0/0 | 100/1", "100/0@1 | 100/1" }, frames.Skip(frames.Count - 2));
            Bike bike1 = Field<Bike>(game, "bike1");
            Assert.Equal(new Vector2(100, 100), bike1.position);
            Assert.True(bike1.isTowered);
        }

        [Fact]
        public void StartPausesToContinueAndAResumesTheSameMatch()
        {
            List<string> frames = Play(new Game1(), TwoPlayerMatch, Bike1RidesIntoTrail, "1:Start", "", "1:A");
            // 1:Start during the match opens the main menu with CONTINUE chosen, and A there
            // returns to the same match frame.
            Assert.Equal(new[] { "0/0 | 100/1", Title + " | NEW GAME@50 | CONTINUE | OPTIONS@50 | QUIT@50", "0/0 | 100/1" }, frames.Skip(frames.Count - 3));
        }

        [Fact]
        public void ARiderLeftOutOfASmallerMatchIsNotInPlay()
        {
            Game1 game = new Game1();
            List<string> frames = Play(game, "1:Start", "2:Start", "3:Start", "1:A", "", Press("1:A", 3), "1:DPadUp", "", "1:A", "", "20",
                "1:Start", "", "1:DPadUp", "", Press("1:A", 3), "1:DPadUp", "", "1:A", "", "20", "16 1:Left=1,0", "1:A", "", "200");
            // The first setup gives three bikes in play; the second, reached through the pause
            // menu, leaves two HUD rows, and bike 3 is not alive although its pad joined.
            Assert.Contains("100/0 | 100/0 | 100/0", frames);
            Assert.Equal("100/0 | 100/0", frames.Last());
            Assert.False(Field<Bike>(game, "bike3").isAlive);
        }

        [Fact]
        public void TheComputerRidesBike2FromTheFirstUpdate()
        {
            Game1 game = new Game1();
            Play(game, "1:Start", "1:A", "", "1:A", "", "1:DPadUp", "", "1:A");
            // With one pad joined, bike 2 has moved 4 units (to three decimal places) from its
            // block at (1180,100) by the end, while bike 1, given no stick input, is still on its
            // block.
            Assert.Equal(4, Vector2.Distance(new Vector2(1180, 100), Field<Bike>(game, "bike2").position), 3);
            Assert.Equal(new Vector2(100, 100), Field<Bike>(game, "bike1").position);
        }

        [Fact]
        public void TheFragLimitEndsTheMatchOnStatisticsAndBackLeavesNoMatchToContinue()
        {
            List<string> frames = Play(new Game1(), FragsOneMatch, Bike1RidesIntoTrail, "260", "1:Back", "1:DPadDown", "", "1:A", "1:DPadUp");
            // The kill frame, with bike 1's row drawn at alpha 254.
            Assert.Contains("0/0@254 | 100/1", frames);
            // Back leaves the statistics screen for the main menu. A on CONTINUE prints no new
            // frame, since the next change is DPadUp returning to NEW GAME, so the ended match
            // cannot be resumed.
            Assert.Equal(new[] { "STATISTICS | Player | Shots Fired | Mines Deployed | Kills | Killed | Total Score | 1 | 2 | 0 | 0 | 0 | 0 | 0 | 1 | 1 | 0 | 0 | 1 | Press BACK to return to menu",
                "NEW GAME", "CONTINUE", "NEW GAME" }, frames.Skip(frames.Count - 4).Select((f, i) => i == 0 ? f : Chosen(f)));
        }
    }
}

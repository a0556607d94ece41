using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LightBikes360;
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
            Queue<object> steps;

            public StepReader(IEnumerable<object> steps)
            {
                this.steps = new Queue<object>(steps);
            }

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
            Console.SetIn(new StepReader(steps.SelectMany(s => s as string[] ?? new[] { s })));
            Console.SetOut(output);
            game.Run();
            return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(f => f.Substring(f.IndexOf(": ") + 2).TrimEnd('\r')).ToList();
        }

        static T Field<T>(Game1 game, string name)
        {
            return (T)typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
        }

        /// <summary>
        /// Presses a control the given number of times, each press followed by a release.
        /// </summary>
        static string[] Press(string control, int times)
        {
            return Enumerable.Repeat(new[] { control, "" }, times).SelectMany(s => s).ToArray();
        }

        [Fact]
        public void StartScreenShowsTitleThenJoinedPad()
        {
            List<string> frames = Play(new Game1(), "", "1:Start");
            Assert.Equal("LIGHT BIKES 360@200 | Player 1 - Press START@200 | Player 2 - Press START@200 | Player 3 - Press START@200 | Player 4 - Press START@200", frames[0]);
            Assert.Contains("Player 1 - Ready", frames[1]);
        }
    }
}

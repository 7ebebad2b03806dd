/*
 * Drives a fresh Game for each test by calling its non-public OnKeyPress and OnPaint through
 * reflection, then reads non-public fields and the static GameData to check the result. Commands
 * are typed one character at a time and ended with a carriage return, so they pass through the
 * Commander as a player's keys would. Answers are read from the description box, and checks on
 * drawn state call Paint first.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SAIA.Tests
{
    // Each test starts the game on the shipped Data/ and types into its window, as a player does.
    public class GameTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        readonly Game game;

        public GameTests()
        {
            Program.KeepAlive = false;
            game = new Game();
        }

        /// <summary>
        /// Looks up a non-public instance field of Game by name and casts its value; a misspelt
        /// name makes GetField return null, so the test fails with an exception rather than an
        /// assertion.
        /// </summary>
        T Field<T>(string name) => (T)typeof(Game).GetField(name, Private).GetValue(game);

        /// <summary>
        /// Sends each character separately because the Commander handles one key per event;
        /// backspace and carriage return are passed through like any other character.
        /// </summary>
        void Type(string keys)
        {
            foreach (char key in keys)
                typeof(Game).GetMethod("OnKeyPress", Private).Invoke(game, new object[] { new KeyPressEventArgs(key) });
        }

        string Command(string line)
        {
            // The trailing carriage return makes the Commander run the line; the action's reply is
            // then read back from the description box.
            Type(line + "\r");
            return Field<TextGraphic>("DescriptionBox").Text;
        }

        /// <summary>
        /// Paints into an offscreen 1200 by 650 bitmap; tests that check the room label, inventory
        /// boxes or background image call this first.
        /// </summary>
        void Paint()
        {
            using (var bitmap = new Bitmap(1200, 650))
            using (var g = Graphics.FromImage(bitmap))
                typeof(Game).GetMethod("OnPaint", Private).Invoke(game, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 1200, 650)) });
        }

        string[] Held() => game.Inventory.Select(item => item.Name).ToArray();

        [Fact]
        public void StartsInTheEntranceWithThreeItems()
        {
            Paint();
            Assert.Equal("01_Entrance", Field<TextGraphic>("RoomBox").Text);
            Assert.Equal(new[] { "flashlight", "oxygen tank", "sidearm" }, Held());
            // Three occupied inventory boxes after painting match the three starting items.
            Assert.Equal(3, Field<ImageGraphic[]>("InventoryBoxes").Count(box => box.Bitmap != null));
        }

        [Fact]
        public void CommandLineShowsTypingAndRunsOnEnter()
        {
            // The backspace removes the "x", leaving "dancw" in the buffer.
            Type("dancx\bw");
            Assert.Equal("dancw", Field<Commander>("Commander").Text);
            // An empty command sends only the carriage return, which runs the buffered "dancw";
            // that matches no command, and the buffer is then cleared.
            Assert.Equal("Sorry, unknown action", Command(""));
            Assert.Equal("", Field<Commander>("Commander").Text);
        }

        [Fact]
        public void ExamineListsAndTellsWhatEachHolds()
        {
            Assert.Equal("You see: \n\t- locker\n\t- bench\n\t- terminal\n", Command("examine"));
            Assert.Equal("You examine \"locker\" and find \"oxygen tank\".\n", Command("examine locker"));
            Assert.Equal("You examine \"bench\" and find nothing of interest.\n", Command("examine bench"));
            Assert.StartsWith("The terminal flickers", Command("examine terminal"));
            Assert.Equal("Sorry, examine what?", Command("examine window"));
        }

        [Fact]
        public void GotoEntersTheMiddleAndUsesOxygen()
        {
            Assert.Equal("You can go to: \n\t- corridor\n", Command("goto"));
            Command("goto corridor");
            Assert.Equal("02_Corridor", Field<RoomData>("CurrentRoom").Name);
            Assert.Equal("middle", Field<StandingPoint>("CurrentPoint").Id);
            // The test expects 29 after one move between rooms.
            Assert.Equal(29, GameData.oxygenTime);
        }

        [Fact]
        public void GoBackReturnsToThePreviousRoom()
        {
            Command("goto corridor");
            Assert.Equal("Stepped into previous room.", Command("go back"));
            Assert.Equal("01_Entrance", Field<RoomData>("CurrentRoom").Name);
            // A second "go back" from the entrance is refused.
            Assert.StartsWith("You need to finish exploring", Command("go back"));
        }

        [Fact]
        public void PickupPutsTheItemInTheNextBox()
        {
            Command("pickup oxygen tank");
            Assert.Equal(new[] { "flashlight", "oxygen tank", "sidearm", "oxygen tank" }, Held());
            Assert.Equal("You can't pick up nothing.", Command("pickup"));
            Assert.Equal("That isn't there!", Command("pickup keycard"));
        }

        [Fact]
        public void MoveStandsAtAPoint()
        {
            Assert.Equal("You can only stand here.\n", Command("move"));
            Command("goto corridor");
            Assert.Equal("You can go: \n\t left\n\t middle\n\t right\n", Command("move"));
            Assert.Equal("Can't stand there.", Command("move nowhere"));
            Command("move left");
            Paint();
            Assert.Equal("02_Corridor - left", Field<TextGraphic>("RoomBox").Text);
            Assert.Same(GameData.BitmapCache["02_Corridor_left.png"], Field<ImageGraphic>("BackgroundGraphic").Bitmap);
        }

        [Fact]
        public void DestroyEmptiesTheSlotAndRedrawsTheBoxes()
        {
            Paint();
            // Slots are counted from zero, so slot 0 is the flashlight and the two later items
            // remain.
            Command("destroy 0");
            Paint();
            Assert.Equal(new[] { "oxygen tank", "sidearm" }, Held());
            Assert.Equal(2, Field<ImageGraphic[]>("InventoryBoxes").Count(box => box.Bitmap != null));
        }

        [Fact]
        public void UsingTheOxygenTankAddsFiveUnits()
        {
            // Slot 1 holds the oxygen tank; the test expects 35, five more than the 30 implied by
            // the 29 expected after one room change.
            Command("use 1");
            Assert.Equal(35, GameData.oxygenTime);
        }

        [Fact]
        public void DanceHasTwoAnswers()
        {
            Assert.StartsWith("You flail your arms", Command("dance"));
            Assert.StartsWith("A sudden urge", Command("dance like there is no tomorrow"));
        }

        [Fact]
        public void HarmlessMistakesAnswerAsJobsSay()
        {
            Assert.Equal("Can't go there.", Command("goto nowhere"));
            // With three items held, slot 3 is out of range; a non-number or a missing slot gets
            // the same answer.
            Assert.Equal("You have indicated an incorrect item slot.\n", Command("destroy 3"));
            Assert.Equal("You have indicated an incorrect item slot.\n", Command("use 3"));
            Assert.Equal("You have indicated an incorrect item slot.\n", Command("destroy x"));
            Assert.Equal("You have indicated an incorrect item slot.\n", Command("use"));
            Command("pickup oxygen tank");
            Assert.Equal("You already picked that up!\n", Command("examine locker"));
            // Fills the inventory to nine items so the next pickup hits the full-inventory answer.
            while (game.Inventory.Count < 9)
                game.Inventory.Add(GameData.Items["sidearm"]);
            Assert.Equal("Inventory full, destroy an item to make room.", Command("pickup oxygen tank"));
        }

        [Fact]
        public void RunningOutOfOxygenLoses()
        {
            // With one unit left, the oxygen used by moving to another room ends the game.
            GameData.oxygenTime = 1;
            Assert.Equal("You lose!\n", Command("goto corridor"));
        }
    }
}

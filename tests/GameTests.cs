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

        T Field<T>(string name) => (T)typeof(Game).GetField(name, Private).GetValue(game);

        void Type(string keys)
        {
            foreach (char key in keys)
                typeof(Game).GetMethod("OnKeyPress", Private).Invoke(game, new object[] { new KeyPressEventArgs(key) });
        }

        string Command(string line)
        {
            Type(line + "\r");
            return Field<TextGraphic>("DescriptionBox").Text;
        }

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
            Assert.Equal(3, Field<ImageGraphic[]>("InventoryBoxes").Count(box => box.Bitmap != null));
        }
    }
}

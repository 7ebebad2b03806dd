/*
 * Loads game content from the Data folder into the static GameData maps, then runs a Windows Forms
 * text adventure whose window repaints in a polling loop. The Game constructor sizes the form,
 * calls GameDataReader.LoadData, places the player in room "01_Entrance" with three items and then
 * blocks in mainLoop until the form closes. The action_ methods change the shared state
 * (CurrentRoom, CurrentPoint, Inventory, roomStack and GameData.oxygenTime) and write their reply
 * into DescriptionBox. OnPaint reads that state on every frame to draw the background, room title,
 * text boxes, command line and inventory slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Globalization;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace SAIA
{
    public class Conversation
    {
        public string[] Messages { get; private set; }

        public Conversation(string[] messages)
        {
            Messages = messages;
        }
    }

    public static class GameData
    {
        public static bool saia_activated = false;
        public static int game_step;
        /// <summary>
        /// Set to 30 by the Game constructor. Each successful goto takes off 1 and each use of a
        /// tank item adds 5; goto reports a loss once it reaches 0 or below.
        /// </summary>
        public static int oxygenTime;

        public static readonly Map<Conversation> Conversations = new Map<Conversation>();
        public static readonly Map<RoomData> Rooms = new Map<RoomData>();
        public static readonly Map<InventoryItem> Items = new Map<InventoryItem>();

        /// <summary>
        /// Keyed by bare file name with no folder, so rooms and items refer to images such as
        /// "x.png" without a path.
        /// </summary>
        public static readonly Map<Bitmap> BitmapCache = new Map<Bitmap>();
    }

    public class GameDataReader
    {
        const string PREFIX = "";

        /// <summary>
        /// These paths are relative, so they resolve against the process working directory.
        /// </summary>
        const string PATH_IMAGES = PREFIX + "Data/Images/";
        const string PATH_ROOMS = PREFIX + "Data/Rooms/";

        const string DIALOG_PATH = PREFIX + @"Data/Dialog.xml";
        const string ITEMS_PATH = PREFIX + @"Data/Items.xml";
        const string IMAGE_PATH = PREFIX + @"Data/Images/";

        /// <summary>
        /// Caches every .png in Images and then in Images/Inv. Because the Inv pass runs second, an
        /// Inv file with the same name as a top-level file replaces it in the cache.
        /// </summary>
        private static void loadImages()
        {
            foreach (string path in Directory.GetFiles(PATH_IMAGES, "*.png"))
            {
                string filename = Path.GetFileName(path);
                GameData.BitmapCache[filename] = new Bitmap(PATH_IMAGES + filename);
            }

            foreach (string path in Directory.GetFiles(PATH_IMAGES + "Inv/", "*.png"))
            {
                string filename = Path.GetFileName(path);
                GameData.BitmapCache[filename] = new Bitmap(PATH_IMAGES + "Inv/" + filename);
            }
        }

        /// <summary>
        /// Reads only the first ItemList element. Each child needs name and image attributes, and
        /// the image must already be in BitmapCache, otherwise the Dictionary indexer throws
        /// KeyNotFoundException. A repeated name keeps the last entry.
        /// </summary>
        private static void loadItems()
        {
            var items = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            items.XmlResolver = null;
            items.Load(ITEMS_PATH);
            var nodes = items.GetElementsByTagName("ItemList");
            if (nodes.Count > 0)
            {
                XmlNode item_list = nodes[0];
                foreach (XmlNode child in item_list.ChildNodes)
                {
                    string name = child.Attributes["name"].Value;
                    string image = child.Attributes["image"].Value;
                    GameData.Items[name] = new InventoryItem(name, GameData.BitmapCache[image]);
                }
            }
            
        }

        /// <summary>
        /// Each child of the first Dialog element becomes a Conversation keyed by its id. Its
        /// messages are the trimmed inner text of that child's own children, in document order.
        /// </summary>
        private static void loadDialog()
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(DIALOG_PATH);
            var nodes = doc.GetElementsByTagName("Dialog");
            if(nodes.Count > 0)
            {
                XmlNode dialog = nodes[0];
                foreach(XmlNode child in dialog.ChildNodes)
                {
                    string id = child.Attributes["id"].Value;
                    List<string> next = new List<string>();
                    foreach (XmlNode message in child.ChildNodes)
                        next.Add(message.InnerText.Trim());
                    GameData.Conversations[id] = new Conversation(next.ToArray());
                }
            }
        }

        /// <summary>
        /// The room key is the file name without its extension, so "01_Entrance.xml" becomes the
        /// "01_Entrance" that the Game constructor looks up. The room is registered in
        /// GameData.Rooms before its sections are parsed. A missing required attribute (name,
        /// contains, id or image) makes the Attributes indexer return null and throws.
        /// </summary>
        private static void loadRoom(string path, string filename)
        {
            
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path + filename);
            string name = Path.GetFileNameWithoutExtension(filename);
            RoomData room = GameData.Rooms[name] = new RoomData(name);

            var connection_list = doc.GetElementsByTagName("Connections");
            if(connection_list.Count > 0)
            {
                foreach (XmlNode child in connection_list[0].ChildNodes)
                {
                    string connected = child.Attributes["name"].Value;
                    // Connections are keyed by the target room name, so two connections to the
                    // same room keep only the last one.
                    string alias = child.Attributes.GetNamedItem("alias") == null ? "" : child.Attributes["alias"].Value;
                    room.ConnectedRooms[connected] = new RoomConnection(connected, alias);
                }
            }

            var interactable_list = doc.GetElementsByTagName("Interactables");
            if(interactable_list.Count > 0)
            {
                foreach (XmlNode child in interactable_list[0].ChildNodes)
                {
                    string interactable = child.Attributes["name"].Value;
                    string contains = child.Attributes["contains"].Value;
                    if (child.Attributes.GetNamedItem("dialog") != null)
                    {
                        string dialog = child.Attributes["dialog"].Value;
                        room.Interactables[interactable] = new Interactable(interactable, contains, dialog);
                    }
                    else
                        room.Interactables[interactable] = new Interactable(interactable, contains, "");
                }
            }

            var standingpoints_list = doc.GetElementsByTagName("StandingPoints");
            if (standingpoints_list.Count > 0)
            {
                foreach (XmlNode child in standingpoints_list[0].ChildNodes)
                {
                    string standingpoint = child.Attributes["id"].Value;
                    string bg_image = child.Attributes["image"].Value;
                    Console.WriteLine(standingpoint + " || " + bg_image);
                    // An empty image attribute gives a null bitmap, which ImageGraphic draws as an
                    // outline only.
                    Bitmap bmp = bg_image == "" ? null : GameData.BitmapCache[bg_image];
                    var sp = new StandingPoint(standingpoint, bmp);
                    // Every attribute, including id and image, is copied only if not already
                    // present. For example, point "1" with image a.png followed by point "middle"
                    // with b.png leaves RoomVariables["image"] as "a.png".
                    foreach(XmlAttribute att in child.Attributes)
                    {
                        if (!room.RoomVariables.ContainsKey(att.Name))
                            room.RoomVariables[att.Name] = att.Value;
                    }
                    room.StandingPoints[standingpoint] = sp;
                    
                }
            }
        }

        /// <summary>
        /// Images must load first because both loadRoom and loadItems index BitmapCache. Every file
        /// in the Rooms folder is parsed as a room whatever its extension. Interactables store only
        /// a dialog id, so loading dialogs after rooms is fine.
        /// </summary>
        internal static void LoadData()
        {

            loadImages();

            foreach (string path in Directory.GetFiles(PATH_ROOMS))
            {
                loadRoom(PATH_ROOMS, Path.GetFileName(path));
            }

            loadDialog();
            loadItems();
        }
    }

    public abstract class Graphic
    {
        public abstract void Draw(Graphics g);
        public virtual Rectangle Bounds { get; set; }

        public Graphic(Rectangle bounds)
        {
            Bounds = bounds;
        }
    }

    public class ImageGraphic : Graphic
    {
        public Bitmap Bitmap = null;
        public ImageGraphic(Rectangle bounds) : base(bounds) { }

        /// <summary>
        /// A null bitmap draws just the border, which marks empty inventory slots.
        /// </summary>
        public override void Draw(Graphics g)
        {
            if (Bitmap == null)
                g.DrawRectangle(Palette.TextBoxColor, Bounds);
            else
                g.DrawImage(Bitmap, Bounds);
        }
    }

    public class TextGraphic : Graphic
    {
        public string Text;
        Font font;
        StringFormat format = new StringFormat();

        // lines: how many lines of text the box holds
        public TextGraphic(Rectangle bounds, int lines, string text) : base(bounds)
        {
            Text = text;
            // Worked example: the description box is 300 px high with 15 lines, giving 20 px
            // lines, a 14 px font and a 40 px tab stop for the "\t- " list items. The one-line
            // room box at 30 px gets a 21 px font.
            float lineHeight = (float)bounds.Height / lines;
            font = new Font(Fonts.ConsoleFont, lineHeight * 0.7f, GraphicsUnit.Pixel);
            format.SetTabStops(0, new float[] { lineHeight * 2 });
        }

        public override void Draw(Graphics g)
        {
            g.FillRectangle(Palette.TextBox, Bounds);
            g.DrawRectangle(Palette.TextBoxColor, Bounds);
            // Text is inset 5 px at each side and 3 px from the top.
            var textBounds = new RectangleF(Bounds.X + 5, Bounds.Y + 3, Bounds.Width - 10, Bounds.Height - 3);
            g.DrawString(Text, font, Palette.TextBoxColor, textBounds, format);
        }
    }

    /// <summary>
    /// The static constructor runs the first time ConsoleFont is read, which happens when the first
    /// TextGraphic is built.
    /// </summary>
    public static class Fonts
    {
        static PrivateFontCollection collection;

        public static FontFamily ConsoleFont;

        static Fonts()
        {
            collection = new PrivateFontCollection();
            ConsoleFont = LoadFont(@"Data/Fonts/pixelmix.ttf");
        }

        /// <summary>
        /// Returns the generic monospace family, so ConsoleFont is that family whatever path is
        /// passed in.
        /// </summary>
        static FontFamily LoadFont(string path)
        {
            return FontFamily.GenericMonospace;
        }
    }

    /// <summary>
    /// A string-keyed wrapper around Dictionary. Reading a missing key throws KeyNotFoundException
    /// and setting a key adds or replaces it. Enumeration yields only the values, in the
    /// dictionary's value order, and the examine, goto and move listings follow that order.
    /// </summary>
    public class Map<T> : IEnumerable<T>, IEnumerable
    {
        private Dictionary<string, T> items = new Dictionary<string, T>();

        public T this[string key] { get { return items[key]; } set { items[key] = value; } }
        public int Count { get { return items.Count; } }

        public bool ContainsKey(string key) { return items.ContainsKey(key); }

        public Dictionary<string, T>.ValueCollection GetValues()
        {
            return items.Values;
        }
        public IEnumerator<T> GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }
    }

    public struct Paint
    {
        Color Color;
        Brush Brush;
        Pen Pen;

        public Paint(string hex)
        {
            // The hex text is parsed as a 32-bit ARGB value, with alpha in the top byte.
            Color = Color.FromArgb(int.Parse(hex, NumberStyles.HexNumber));
            Brush = new SolidBrush(Color);
            Pen = new Pen(Brush, 1.0f);
        }

        /// <summary>
        /// These conversions let a Paint stand in wherever a Pen, Brush or Color is expected, as in
        /// DrawRectangle, FillRectangle and Graphics.Clear.
        /// </summary>
        public static implicit operator Pen(Paint paint) => paint.Pen;
        public static implicit operator Brush(Paint paint) => paint.Brush;
        public static implicit operator Color(Paint paint) => paint.Color;
    }

    public static class Palette
    {
        public static readonly Paint Background = new Paint("AA222222");
        public static readonly Paint TextBoxColor = new Paint("FFAAFFFF");
        public static readonly Paint TextBox = new Paint("D0334444");
        public static readonly Paint Darken = new Paint("EE000000");
    }

    public class Program
    {
        public static readonly Stopwatch Stopwatch = Stopwatch.StartNew();
        /// <summary>
        /// Cleared by the form's FormClosed handler, which ends Game.mainLoop.
        /// </summary>
        public static bool KeepAlive = true;

        public static Game Game { get; private set; }

        public static void Main(string[] args)
        {
            // Returns only after the window closes, because the Game constructor runs mainLoop
            // itself instead of using Application.Run.
            Game = new Game();
        }
    }

    public class Game : Form
    {
        //------- CONSTANTS -------//

        public const int PADDING = 15;
        /// <summary>
        /// Sets the description box to 15 lines of 20 px in its 300 px height.
        /// </summary>
        public const int TEXTBOX_LINES = 15;
        public const int TEXTBOX_SIZE = 300;
        public const int COMMAND_SIZE = 25;
        public const int INV_ITEM_SIZE = 50;


        //------- VARIABLES -------//


        Commander Commander;
        TextGraphic DescriptionBox;
        TextGraphic RoomBox;
        public Dictionary<string, RoomData> Rooms = new Dictionary<string, RoomData>();
        public List<InventoryItem> Inventory = new List<InventoryItem>();
        ImageGraphic BackgroundGraphic;
        ImageGraphic[] InventoryBoxes;
        RoomData CurrentRoom;
        StandingPoint CurrentPoint;
        /// <summary>
        /// Each successful goto pushes the room being left, so repeated go-back steps retrace the
        /// path in reverse.
        /// </summary>
        Stack<RoomData> roomStack = new Stack<RoomData>();

        /// <summary>
        /// While false, OnPaint dims the scene with Palette.Darken.
        /// </summary>
        bool shipPower = false;

        public Game()
        {
            ClientSize = new Size(1200, 650);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            DoubleBuffered = true;

            MaximizeBox = false;
            // The window is shown before any data loads.
            Visible = true;
            Activate();

            GameData.game_step = 0;
            GameData.oxygenTime = 30;

            FormClosed += (o, e) => Program.KeepAlive = false;
            // With a 1200x650 client area, the description box is at (15, 335) with a size of
            // 1105x300. The command line at y 610 sits inside its bottom 25 px, and the room title
            // is 585x30 at the top left.
            var textbounds = new Rectangle(PADDING, ClientSize.Height - TEXTBOX_SIZE - PADDING, ClientSize.Width - INV_ITEM_SIZE - 3 * PADDING, TEXTBOX_SIZE);
            var cmdbounds = new Rectangle(PADDING, ClientSize.Height - COMMAND_SIZE - PADDING, ClientSize.Width - INV_ITEM_SIZE - 3 * PADDING, COMMAND_SIZE);
            var roombounds = new Rectangle(PADDING, PADDING, ClientSize.Width / 2 - PADDING, 30);
            // Worked example: startY = (650 - 15 - 9 * 65) / 2 = 25, so slot i lies at x 1135, y
            // 40 + 65i, and the last slot ends at y 610.
            var invBounds = CalculateInventoryRects(9);
            // Must run before the Rooms and Items lookups below, each of which throws if its key
            // was not loaded.
            GameDataReader.LoadData();

            CurrentRoom = GameData.Rooms["01_Entrance"];

            //instantiate player's inventory
            Inventory.Add(GameData.Items["flashlight"]);
            Inventory.Add(GameData.Items["oxygen tank"]);
            Inventory.Add(GameData.Items["sidearm"]);

            Commander = new Commander(this, cmdbounds);
            DescriptionBox = new TextGraphic(textbounds, TEXTBOX_LINES, "");
            RoomBox = new TextGraphic(roombounds, 1, "");
            // The slot count of 9 also acts as the inventory capacity checked by action_pickup.
            InventoryBoxes = new ImageGraphic[invBounds.Length];

            for (int i = 0; i < InventoryBoxes.Length; i++)
            {
                InventoryBoxes[i] = new ImageGraphic(invBounds[i]);
            }

            BackgroundGraphic = new ImageGraphic(new Rectangle(0, 0, ClientSize.Width, ClientSize.Height));

            mainLoop();
        }
        private Rectangle[] CalculateInventoryRects(int size)
        {
            Rectangle[] invBounds = new Rectangle[size];
            int startY = (ClientSize.Height - PADDING - invBounds.Length * (INV_ITEM_SIZE + PADDING)) / 2;

            for (int i = 0; i < invBounds.Length; i++)
            {
                invBounds[i] = new Rectangle(ClientSize.Width - INV_ITEM_SIZE - PADDING, startY + PADDING + i * (INV_ITEM_SIZE + PADDING), INV_ITEM_SIZE, INV_ITEM_SIZE);
            }

            return invBounds;
        }

        /// <summary>
        /// Pumps window messages, sleeps 10 ms and forces a synchronous repaint on each pass.
        /// </summary>
        void mainLoop()
        {
            while (Program.KeepAlive)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                this.Refresh();
            }
            Application.Exit();
        }

        /// <summary>
        /// Left empty because OnPaint clears the whole client area itself on every frame.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Initialize graphics
            Graphics g = e.Graphics;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            
            g.Clear(Palette.Background);

            // CurrentPoint is null only before the first paint, so the starting room needs a
            // standing point with id "1".
            if (CurrentPoint == null)
                CurrentPoint = CurrentRoom.StandingPoints["1"];
            // Point "1" shows the room name alone, while point "middle" gives, for example,
            // "01_Entrance - middle".
            RoomBox.Text = CurrentRoom.Name + (CurrentPoint.Id == "1" ? "" : " - " + CurrentPoint.Id);

            BackgroundGraphic.Bitmap = CurrentPoint.Bitmap;

            // Slots past the end of Inventory get null and draw as outlines.
            for (int i = 0; i < InventoryBoxes.Length; i++)
                InventoryBoxes[i].Bitmap = i < Inventory.Count ? Inventory[i].Bitmap : null;

            // Draw graphics

            BackgroundGraphic.Draw(g);

            // The overlay goes above the background but below the text boxes, so the text keeps
            // full contrast.
            if (!shipPower)
                g.FillRectangle(Palette.Darken, 0, 0, ClientSize.Width, ClientSize.Height);

            RoomBox.Draw(g);
            DescriptionBox.Draw(g);

            Commander.Draw(g);

            for (int i = 0; i < InventoryBoxes.Length; i++)
                InventoryBoxes[i].Draw(g);
        }

        /// <summary>
        /// With no target, lists interactables whose Contains is non-empty, so taken items drop out
        /// while "nothing" and "plotInfo" entries still show. With a target, looks up the
        /// interactable by name and describes what it contains. A plotInfo entry shows only the
        /// first message of its conversation.
        /// </summary>
        internal void action_examine(string target)
        {
            string message = "";
            if (target == "")
            {
                message += "You see: \n";
                foreach(Interactable inter in CurrentRoom.Interactables)
                {
                    if(inter.Contains != "")
                    {
                        message += "\t- " + inter.Name + "\n";
                    }
                }
                if (GameData.saia_activated)
                {
                    message += "\t- saia\n"; //to access Ship's AI
                }

            }
            else
            {
                if (CurrentRoom.Interactables.ContainsKey(target))
                {
                    
                    Interactable inter = CurrentRoom.Interactables[target];
                    if (inter.Contains == "")
                    {
                        message += "You already picked that up!\n";
                    }
                    else
                    {
                        if("plotInfo" == inter.Contains)
                        {
                            if (inter.Dialog == "")
                                message += "plotInfo and not a dialog...?";
                            else
                            message += GameData.Conversations[inter.Dialog].Messages[0];
                        }
                        else if ("nothing" == inter.Contains)
                        {
                            message += "You examine \"" + target + "\" and find nothing of interest.\n";
                        }
                        else
                            message += "You examine \"" + target + "\" and find \"" + inter.Contains + "\".\n";
                    }
                    
                }
                else if(GameData.saia_activated && target == "saia")
                {
                }
                else
                {
                    message += "Sorry, examine what?";
                }
            }
            
            DescriptionBox.Text = message;
        }

        /// <summary>
        /// With no target, lists the aliases. Otherwise it matches the target exactly against
        /// aliases, not room names, and the matched connection name must be a loaded room key. The
        /// player lands on "middle" when the new room has more than one standing point, otherwise
        /// on "1". A successful move leaves the message empty unless oxygen has run out.
        /// </summary>
        internal void action_goto(string target)
        {
            string message = "";

            if(target == "")
            {
                message += "You can go to: \n";
                foreach(RoomConnection item in CurrentRoom.ConnectedRooms)
                {
                    message += "\t- " + item.Alias + "\n";
                }
            }
            else
            {
                bool found = false;
                foreach (RoomConnection item in CurrentRoom.ConnectedRooms)
                {
                    if (item.Alias == target)
                    {
                        roomStack.Push(CurrentRoom);

                        CurrentRoom = GameData.Rooms[item.Name];
                        if (CurrentRoom.StandingPoints.Count > 1)
                            CurrentPoint = CurrentRoom.StandingPoints["middle"];
                        else
                            CurrentPoint = CurrentRoom.StandingPoints["1"];
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    message += "Can't go there.";
                }
                else
                {
                    GameData.oxygenTime--;
                    // Example: starting at 30, the thirtieth move reaches 0 and shows "You lose!",
                    // but play state is left unchanged.
                    if (GameData.oxygenTime <= 0)
                        message = "You lose!\n";
                }
            }

            DescriptionBox.Text = message;
        }
        /// <summary>
        /// Ignores its argument and uses the same landing-point rule as goto. It does not push onto
        /// the stack or cost oxygen.
        /// </summary>
        internal void action_go_back(string target)
        {
            string message = "";

            if(roomStack.Count > 0)
            {
                CurrentRoom = roomStack.Pop();
                if (CurrentRoom.StandingPoints.Count > 1)
                    CurrentPoint = CurrentRoom.StandingPoints["middle"];
                else
                    CurrentPoint = CurrentRoom.StandingPoints["1"];
                message = "Stepped into previous room.";
            }
            else
            {
                message = "You need to finish exploring the ship! Don't abandon your quest now!";
            }

            DescriptionBox.Text = message;

        }
        

        /// <summary>
        /// The target is matched against each interactable's Contains value, not its name, and that
        /// value must name an item loaded from Items.xml. Capacity is checked as soon as the loop
        /// reaches any interactable, so a full inventory is reported before the target is looked
        /// for. Clearing Contains hides the entry from examine and makes examining it answer
        /// "already picked up".
        /// </summary>
        internal void action_pickup(string target)
        {
            string message = "";
            if (target == "")
                message += "You can't pick up nothing.";
            else {
                bool found = false;
                foreach (Interactable inter in CurrentRoom.Interactables)
                {
                    if (Inventory.Count < InventoryBoxes.Length)
                    {
                        if (inter.Contains == target)
                        {
                            message += "You obtain \"" + inter.Contains + "\".\n";
                            InventoryItem item = GameData.Items[inter.Contains];
                            Inventory.Add(item);
                            inter.Contains = "";
                            found = true;
                            break;
                        }
                    }
                    else
                    {
                        found = true;
                        message += "Inventory full, destroy an item to make room.";
                        break;
                    }
                }
                if (!found)
                {
                    message += "That isn't there!";
                }
            }
            DescriptionBox.Text = message;
        }

        /// <summary>
        /// Rooms with a single standing point always answer "You can only stand here." A successful
        /// move leaves the message empty and does not cost oxygen.
        /// </summary>
        internal void action_move(string target)
        {
            string message = "";
            if (target == "" && CurrentRoom.StandingPoints.Count > 1)
            {
                message = "You can go: \n";
                foreach (StandingPoint point in CurrentRoom.StandingPoints)
                {
                    message += "\t " + point.Id + "\n";
                }
            }
            else if (CurrentRoom.StandingPoints.Count > 1) {
                if (CurrentRoom.StandingPoints.ContainsKey(target))
                    CurrentPoint = CurrentRoom.StandingPoints[target];
                else
                    message += "Can't stand there.";
            }
            else
            {
                message += "You can only stand here.\n";
            }
            DescriptionBox.Text = message;
        }

        internal void action_destroy(string invSlot)
        {
            string message = "";
            // The slot is a zero-based index into Inventory; since Inventory never exceeds 9
            // items, the Count check is the binding limit.
            if(!int.TryParse(invSlot, out int slot) || slot > 9 || slot < 0 || Inventory.Count <= slot)
            {
                message += "You have indicated an incorrect item slot.\n";
            }
            else
            {
                // Later items shift down one slot, so their boxes move up on screen. For example,
                // destroying "0" at the start removes the flashlight and puts the oxygen tank in
                // slot 0.
                Inventory.RemoveAt(slot);
                message += "You have removed from slot " + invSlot;
            }
            DescriptionBox.Text = message;
        }

        internal void action_use(string invSlot)
        {
            string message = "";

            if (!int.TryParse(invSlot, out int slot) || slot > 9 || slot < 0 || Inventory.Count <= slot)
            {
                message += "You have indicated an incorrect item slot.\n";
            }
            else
            {
                InventoryItem item = Inventory[slot];
                // Any item whose name contains "tank" adds 5 oxygen and stays in the inventory.
                // Other items have no effect, and a valid slot leaves the message empty.
                if (item.Name.Contains("tank"))
                {
                    GameData.oxygenTime += 5;
                }
            }
            DescriptionBox.Text = message;
        }

        internal void action_unknown()
        {
            DescriptionBox.Text = "Sorry, unknown action";
        }

        internal void action_dance(string target)
        {
            // Only this exact phrase gets the special reply.
            if (target == "like there is no tomorrow")
                DescriptionBox.Text = "A sudden urge takes over you body as you begin to seize and convulse violently to a rhythm that is very much in your head.";
            else
                DescriptionBox.Text = "You flail your arms around in way you thought might resemble dancing. It does't, but good try.";
        }

    }

    
}

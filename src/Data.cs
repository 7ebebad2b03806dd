/*
 * Data holders for the loaded game world. Each room keeps its interactables, exits, standing
 * points and copied attribute values in string-keyed Maps, while items and standing points carry
 * the bitmaps that the game window draws.
 */
using System.Drawing;
namespace SAIA
{
    public class Interactable
    {
        public string Name;
        /// <summary>
        /// Holds the item name found here. Pickup sets it to "", and examine treats "nothing" and
        /// "plotInfo" as special values.
        /// </summary>
        public string Contains;
        public string Dialog;
        public Conversation Conversation;

        public Interactable(string name, string contains, string dialog)
        {
            Name = name;
            Contains = contains;
            Dialog = dialog;
        }

    }
    public class RoomConnection
    {
        public string Name;
        /// <summary>
        /// The text the player types for goto; it is "" when the room XML gives no alias attribute.
        /// </summary>
        public string Alias;

        public RoomConnection(string name, string alias)
        {
            Name = name;
            Alias = alias;
        }
    }

    public class StandingPoint
    {
        public string Id;
        /// <summary>
        /// Null when the standing point's image attribute is empty.
        /// </summary>
        public Bitmap Bitmap;

        public StandingPoint(string id, Bitmap bitmap)
        {
            Id = id;
            Bitmap = bitmap;
        }
    }

    public class InventoryItem
    {
        public string Name;
        public Bitmap Bitmap;

        public InventoryItem(string name, Bitmap bitmap)
        {
            Name = name;
            Bitmap = bitmap;
        }
    }

    public class RoomData
    {
        public string Name;
        public Map<Interactable> Interactables = new Map<Interactable>();
        public Map<RoomConnection> ConnectedRooms = new Map<RoomConnection>();
        public Map<StandingPoint> StandingPoints = new Map<StandingPoint>();
        /// <summary>
        /// Attribute values copied from the standing points; for each attribute name, the first
        /// point that has it supplies the value.
        /// </summary>
        public Map<string> RoomVariables = new Map<string>();

        public RoomData(string name)
        {
            Name = name;
        }
    }
}

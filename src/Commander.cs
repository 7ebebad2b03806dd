/*
 * Turns key presses from the game window into a one-line command buffer. On Enter it sends the
 * line to the game action whose command word starts it, passing the rest of the line as the
 * argument; a line that matches no command goes to the unknown-action handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SAIA
{
    // The command line: shows what the player types into the game's window and runs each line on Enter.
    public class Commander : TextGraphic
    {
        readonly Dictionary<string, Action<string>> actions;
        readonly Game game;

        public Commander(Game game, Rectangle bounds) : base(bounds, 1, "")
        {
            this.game = game;
            actions = new Dictionary<string, Action<string>>
            {
                { "examine", game.action_examine },
                { "goto", game.action_goto },
                { "go back", game.action_go_back },
                { "pickup", game.action_pickup },
                { "move", game.action_move },
                { "destroy", game.action_destroy },
                { "use", game.action_use },
                { "dance", game.action_dance },
            };
            game.KeyPress += (o, e) => Type(e.KeyChar);
        }

        void Type(char key)
        {
            if (key == '\b')
            {
                if (Text.Length > 0)
                    Text = Text.Substring(0, Text.Length - 1);
            }
            else if (key == '\r')
            {
                // Runs the buffer before clearing it, so the handler sees the whole line.
                Run(Text);
                Text = "";
            }
            else if (!char.IsControl(key))
                Text += key;
        }

        void Run(string line)
        {
            foreach (var action in actions)
            {
                // A key matches only the whole line or the key followed by a space, so "dancw"
                // matches nothing, while "dance like there is no tomorrow" runs "dance" with the
                // argument "like there is no tomorrow".
                if (line == action.Key || line.StartsWith(action.Key + " "))
                {
                    action.Value(line.Substring(action.Key.Length).Trim());
                    return;
                }
            }
            game.action_unknown();
        }
    }
}

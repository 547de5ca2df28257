/*
 * Defines event argument types for input hooks: one carries a single pressed key, the other a
 * mouse event's button flags, move flag and screen position.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Health.SystemHelper
{   
    public class KeyPressedArgs : EventArgs
    {
        public Key KeyPressed { get; private set; }

        public KeyPressedArgs(Key key)
        {
            KeyPressed = key;
        }
    }

    public class MouseHookArgs: EventArgs
    {
        public bool IsLeftButton { get; set; }
        public bool IsRightButton { get; set; }
        /// <summary>
        /// pos is a public field of the struct type Point, so the constructor can set X and Y on it
        /// in place.
        /// </summary>
        public Point pos;
        public bool IsMove { get; set; }

        public MouseHookArgs(bool left, bool right, bool move, int x, int y)
        {
            IsLeftButton = left;
            IsRightButton = right;
            IsMove = move;
            pos.X = x;
            pos.Y = y;
        }
    }
}

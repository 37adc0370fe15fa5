using System;

namespace LudumDare28
{
    class Tile
    {
        private int _type;
        /// <summary>
        /// Get and set pass straight through to _type; any int, even negative, is accepted.
        /// </summary>
        public int Type { 
            get { return this._type; } 
            set { this._type = value; } 
        }

        public Tile(int type)
        {
            this._type = type;
        }
    }
}

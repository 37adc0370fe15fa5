/*
 * Holds one weapon's stats and its wear. Hits call HurtDurability, and Update turns a durability
 * at or below zero into the broken state and caps durability at 100. LevelUp either upgrades the
 * weapon or, if it is broken, only repairs it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class Weapon
    {
        private int _durability = 100;
        public int Durability
        {
            get { return _durability; }
            set { _durability = value; }
        }
        private float _attackDelay = 30f;
        public float AttackDelay
        {
            get { return _attackDelay; }
            set { _attackDelay = value; }
        }
        private int _attackDamage = -999;
        public int AttackDamage
        {
            get { return _attackDamage; }
            set { _attackDamage = value; }
        }
        private int _digPower = 2;
        public int DigPower
        {
            get { return _digPower; }
            set { _digPower = value; }
        }
        private float _range = 16f;
        public float Range
        {
            get { return _range; }
            set { _range = value; }
        }
        Texture2D _sprite;
        public Texture2D Sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }
        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _level = 1;
        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }
        bool _isBroken;
        public bool IsBroken
        {
            get { return _isBroken; }
        }
        string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        float _moveSpeedMultiplier = 1f;
        public float MoveSpeedMultiplier
        {
            get { return _moveSpeedMultiplier; }
            set { _moveSpeedMultiplier = value; }
        }

        /// <summary>
        /// Level and the broken flag are not parameters, so a weapon built here starts at level 1
        /// and unbroken.
        /// </summary>
        public Weapon(int durability, float attackDelay, int attackDamage, int digPower, float range, float moveSpeedMultiplier, Texture2D sprite, string name, string description)
        {
            _durability = durability;
            _attackDelay = attackDelay;
            _attackDamage = attackDamage;
            _digPower = digPower;
            _range = range;
            _sprite = sprite;
            _name = name;
            _description = description;
            _moveSpeedMultiplier = moveSpeedMultiplier;
        }

        /// <summary>
        /// Copies every stat except Level and IsBroken, so the copy starts at level 1 and unbroken
        /// whatever state the source is in.
        /// </summary>
        public Weapon(Weapon weapon)
        {
            _durability = weapon.Durability;
            _attackDelay = weapon.AttackDelay;
            _attackDamage = weapon.AttackDamage;
            _digPower = weapon.DigPower;
            _range = weapon.Range;
            _sprite = weapon.Sprite;
            _name = weapon.Name;
            _description = weapon.Description;
            _moveSpeedMultiplier = weapon.MoveSpeedMultiplier;
        }

        public void LevelUp()
        {
            // A broken weapon gains no level from this call; it only gets back full durability and
            // loses the broken flag.
            if (!_isBroken)
            {
                _level++;
                _attackDamage += 1;
                // Dig power rises only on even levels: going to level 2 adds 1 damage and 1 dig
                // power, while going to level 3 adds only damage.
                if (_level % 2 == 0)
                {
                    _digPower += 1;
                }
                _durability = 100;
            }
            else
            {
                _isBroken = false;
                _durability = 100;
            }
        }

        public void Update()
        {
            // Only this method sets the broken flag, so a weapon reads as broken only after the
            // Update that follows its durability reaching 0.
            if (_durability <= 0)
            {
                _isBroken = true;
            }

            // Cuts repair overflow back to 100.
            if (_durability >= 100)
            {
                _durability = 100;
            }
        }

        public void HurtDurability()
        {
            // From full, 34 calls take durability from 100 to -2; there is no lower bound.
            _durability -= 3;

            // The shake and sound fire on each call made while durability is at or below 0 and
            // Update has not yet set the broken flag.
            if (_durability <= 0 && !_isBroken)
            {
                Global.camera.Shake(12);
                // Next(-50, 50) gives -50 to 49, so the pitch ranges from -0.5 to 0.49.
                Global.soundManager.Get("weaponbreak").Play(0.5f, Global.random.Next(-50, 50) / 100f, 0f);
            }
        }
    }
}

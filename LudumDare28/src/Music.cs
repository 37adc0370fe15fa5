/*
 * Plays looping background music from Ogg files held in memory. Initialize loads every file under
 * Content/Audio/Music into a stream keyed by its path below the Music folder. PlaySong alternates
 * between two players, so a new song always goes on the player not just used, and currentCue
 * tracks the active one. Update, called each frame, pauses the song while the game is inactive and
 * resumes it afterwards. It also reapplies the volume, _vol times _volMul, which is 0.4 by
 * default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace LudumDare28
{
    class Music
    {
        private static AudioEngine audioEngine;
        private static WaveBank waveBank;
        private static SoundBank soundBank;
        public static OggPlayer currentCue;
        private static Dictionary<string, MemoryStream> _songs = new Dictionary<string, MemoryStream>();

        enum FadeState
        {
            None,
            FadeIn,
            FadeOut
        }
        static OggPlayer[] _players = new OggPlayer[2];
        static float _vol = 0.8f;
        static float _volMul = 0.5f;

        public static int _curPlayer = 0;

        /// <summary>
        /// Recurses into subfolders, so a song in a nested folder gets a key such as folder/name.
        /// </summary>
        static void SearchDir(string dir)
        {
            foreach (string song in ResourceTools.GetFiles(dir, "*.*"))
            {
                ProcessSong(song);
            }
            foreach (string resfolder in ResourceTools.GetDirectories(dir, "*.*"))
            {
                SearchDir(resfolder);
            }
        }

        static void ProcessSong(string path)
        {
            path = path.Replace('\\', '/');
            MemoryStream file =  OggSong.Load(path);
            // Drops the last four characters, whatever the extension. Example:
            // Content/Audio/Music/boss.ogg becomes the key boss, the name PlaySong receives.
            path = path.Substring(0, path.Length - ".ogg".Length);
            string fileLabel = path.Substring(path.IndexOf("/Music/") + "/Music/".Length);
            _songs[fileLabel] = file;
        }

        static void LoadAudioContent()
        {
            _players[0] = new OggPlayer();
            _players[1] = new OggPlayer();
            SearchDir("Content/Audio/Music");
        }

        /// <summary>
        /// Turns the time elapsed since start into a progress from 0 to 1 and sets _vol from it.
        /// Example: start 10, duration 2 and total time 11 give 0.5, so a fade out leaves _vol at
        /// 0.5.
        /// </summary>
        private float FadeValue(GameTime gameTime, FadeState mode, float start, float duration, string variable)
        {
            // Get current time in cue
            float seconds = (float)(gameTime.TotalGameTime.TotalSeconds - start);

            // Compute fade process
            float process = MathHelper.Clamp(seconds / duration, 0f, 1f);
            switch (mode)
            {
                case FadeState.FadeIn:
                    _vol = process;
                    break;
                case FadeState.FadeOut:
                    _vol = (1f - process);
                    break;
            }
            // Apply fade process
            if (currentCue != null)
                currentCue.volume = _vol * _volMul;

            return process;
        }

        public static void Initialize()
        {
            LoadAudioContent();
        }

        public static void StopSong()
        {
            if (currentCue != null)
                currentCue.Stop();
        }


        public static void PauseSong()
        {
            if (currentCue != null)
                currentCue.Stop();
        }

        public static void ResumeSong()
        {
            if (currentCue != null)
                currentCue.Play();
        }

        public static void PlaySong(string name)
        {
            StopSong();
            if (_curPlayer == 0)
                _curPlayer = 1;
            else
                _curPlayer = 0;
            // The name must be a loaded key, or the dictionary lookup throws.
            _players[_curPlayer].SetOgg(_songs[name]);
            _players[_curPlayer].Play();
            _players[_curPlayer].looped = true;
            _players[_curPlayer].volume = _vol * _volMul;
            currentCue = _players[_curPlayer];
        }

        public static void Update()
        {
            if (currentCue != null)
            {
                // The state checks stop Pause and Resume being called again on every frame while
                // the game stays inactive.
                if (!Global.isGameActive && currentCue.state != SoundState.Paused)
                    currentCue.Pause();
                if (Global.isGameActive && currentCue.state == SoundState.Paused)
                    currentCue.Resume();
                currentCue.volume = _vol * _volMul;
            }
        }
    }
}

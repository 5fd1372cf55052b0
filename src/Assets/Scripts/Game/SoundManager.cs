/*
 * Plays background music through one AudioSource, with clips loaded from Resources by short names.
 * Initialize must run first: it stores the GameManager, registers name-to-path entries, preloads
 * their clips and applies the saved music setting, and PlayMusic does nothing until then.
 * CheckStates maps the saved DisableMusic flag to volume 0 or 1, and PlayMusic reapplies that
 * stored volume each time a track starts.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Tools;
using UnityEngine;

namespace Assets.Scripts.Game
{
	public class SoundManager : MonoBehaviour
	{
		public AudioSource MusicAudioSource;
		
		private float _commonMusicVolume;

		/// <summary>
		/// Short names map to Resources paths, and _sounds caches the clips loaded from them.
		/// </summary>
		private Dictionary<string, string> _soundPaths = new Dictionary<string, string>();
		private Dictionary<string, AudioClip> _sounds = new Dictionary<string, AudioClip>();

		private bool _isInitialized;

		private GameManager _gameManager;


		public void Initialize(GameManager gameManager)
		{
			_gameManager = gameManager;

			_soundPaths["main_theme"] = "Music/MainTheme";			
			_soundPaths["happyrock"] = "Music/bensound-happyrock";			
			_soundPaths["dig_it"] = "Music/dig_it";			

			foreach (var soundPath in _soundPaths)
			{
				_sounds[soundPath.Key] = Resources.Load<AudioClip>(soundPath.Value);
			}

			_commonMusicVolume = 1;
			CheckStates();

			_isInitialized = true;
		}

		public void CheckStates()
		{
			// Reads the current save, so call this again after the setting changes to update the
			// volume.
			if (!_gameManager.PlayerProgressManager.CurrentSave.DisableMusic)
			{
				_commonMusicVolume = 1;
			}
			else
			{
				_commonMusicVolume = 0;
			}

			MusicAudioSource.volume = _commonMusicVolume;
		}

		public void PlayMusic(string soundName, bool looped = false)
		{
			if (!_isInitialized || string.IsNullOrEmpty(soundName))
			{
				return;
			}

			if (MusicAudioSource != null)
			{
				MusicAudioSource.Stop();
			}
			MusicAudioSource.volume = _commonMusicVolume;

            if (_sounds.ContainsKey(soundName))
            {
				MusicAudioSource.clip = _sounds[soundName];
				MusicAudioSource.loop = looped;
				MusicAudioSource.Play();
			}
            else {
                // Loads on demand from the registered path, so soundName must be a key of
                // _soundPaths.
                _sounds[soundName] = Resources.Load<AudioClip>(_soundPaths[soundName]);
                MusicAudioSource.clip = _sounds[soundName];
                MusicAudioSource.loop = looped;
                MusicAudioSource.Play();
            }
		}

		public void StopMusic()
		{
			if (MusicAudioSource != null)
			{
				MusicAudioSource.Stop();
			}
		}

		public void SetCommonMusicVolume(float musicVolume)
		{
			_commonMusicVolume = musicVolume;

			if (MusicAudioSource != null)
			{
				MusicAudioSource.volume = _commonMusicVolume;
			}
		}
	}
}

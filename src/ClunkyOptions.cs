/*
 * Builds a resolution list in which back-to-back repeats of the same width and height are
 * collapsed. It then applies any saved quality, resolution, fullscreen, vsync and three mixer
 * volumes to both the engine and the UI controls. Resolution indexes refer to that collapsed list,
 * so InitResolution and SetResolution repeat the same walk to turn an index back into a size. When
 * saving, the volumes are read back from the mixer's exposed parameters.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

/// <summary>
/// Loads display and audio options from the shared stats file at start. SaveOptions writes them
/// back together with the stored play time.
/// </summary>
public class ClunkyOptions : MonoBehaviour
{
	public string EncryptionKey= "YOUR_ENCRYPTION_KEY";
	public Toggle fullscreenToggle;
	public Toggle vSyncToggle;
	public Dropdown resolutionDropdown;
	public Dropdown qualityDropdown;
	public AudioMixer audioMixer;
	public Slider sliderMusic;
	public Slider sliderSFX;
	public Slider sliderDialogue;

	protected const string _saveFolderStats = "ClunkyHeroStats";
	protected const string _saveFileNameStats = "ClunkyStats.data";
	
	Resolution[] resolutions;

	void Start()
	{

		qualityDropdown.value = QualitySettings.GetQualityLevel();
		
		resolutions = Screen.resolutions;
		resolutionDropdown.ClearOptions();

		List<string> _options = new List<string>();



		int _width = 0;
		int _height = 0;
		// Only consecutive duplicates are skipped; e.g. 1920x1080 at 60 Hz followed by 1920x1080
		// at 144 Hz yields one entry, but a repeat that is not adjacent would add a second one.
		foreach (var _res in resolutions)
		{
			if (_width != _res.width || _height != _res.height)
			{
				string _option = _res.width + " x " + _res.height;
				_options.Add(_option);

				_width = _res.width;
				_height = _res.height;
			}
		}

		resolutionDropdown.AddOptions(_options);
		InitResolution();
		resolutionDropdown.RefreshShownValue();
		
		ClunkyStats stats = (ClunkyStats) MMSaveLoadManager.Load (typeof(ClunkyStats), _saveFileNameStats, _saveFolderStats);
		
		if (stats != null)
		{		
			//Set Quality and Dropdown
			SetQuality(stats._qualityIndex);
			qualityDropdown.value = stats._qualityIndex;
			//Set Resolution and Dropdown
			SetResolution(stats._resolutionIndex);
			resolutionDropdown.value = stats._resolutionIndex;
			//Set fullScreen and Toggle
			fullscreenToggle.isOn = stats._fullScreen;
			SetFullscreen();
			//Set vsync and Toggle
			vSyncToggle.isOn = stats._vSync;
			SetVSync();
			//Set Volume music and Slider
			SetVolumeMusic(stats._musicVolume);
			sliderMusic.value = stats._musicVolume;
			//Set Volume sfx and Slider
			SetVolumeSFX(stats._sfxVolume);
			sliderSFX.value = stats._sfxVolume;
			//Set Volume dialogue and Slider
			SetVolumeDialogue(stats._dialogueVolume);
			sliderDialogue.value = stats._dialogueVolume;
		}	
	}

	public void InitResolution()
	{
		int _width = 0;
		int _height = 0;
		// Starts at -1 so the first distinct size becomes index 0.
		int _index = -1;

		foreach (var _res in resolutions)
		{
			if (_width != _res.width || _height != _res.height)
			{
				
				_index++;
				// If no size matches the current resolution, the loop ends on the last index and
				// the dropdown lands on the final entry; an empty list leaves -1 and the dropdown
				// untouched.
				if (_res.width == Screen.currentResolution.width
				    && _res.height == Screen.currentResolution.height)
				{
					break;
				}
				
				_width = _res.width;
				_height = _res.height;
				
			}
		}

		if (_index >= 0)
		{
			resolutionDropdown.value = _index;
		}
		
	}
	
	#region Quality

	public void SetQuality(int qualityIndex)
	{
		QualitySettings.SetQualityLevel(qualityIndex);
	}

	#endregion

	
	#region Resolution

	public void SetResolution(int resolutionIndex)
	{
		// Negative indexes are ignored, and an index past the end of the collapsed list finds no
		// match and changes nothing.
		if (resolutionIndex >= 0)
		{
			int width = 0;
			int height = 0;
			int ind = -1;
			foreach (var res in Screen.resolutions)
			{
				if (width != res.width || height != res.height)
				{
					ind++;
					if (ind == resolutionIndex)
					{
						// The current fullscreen state is passed through, so only the size
						// changes.
						Screen.SetResolution(res.width, res.height, Screen.fullScreen);
						return;
					}
					width = res.width;
					height = res.height;
				}
			}
		}
	}

	#endregion
	
	#region FullScreen

	public void SetFullscreen()
	{
		Screen.fullScreen = fullscreenToggle.isOn;
	}
	#endregion
	
	#region VSYNC

	public void SetVSync()
	{
		// 1 syncs to every vertical blank; 0 turns vsync off.
		QualitySettings.vSyncCount = vSyncToggle.isOn ? 1:0;
	}

	#endregion
	
	#region Music

	
	public void SetVolumeMusic(float volume)
	{
		audioMixer.SetFloat("volumeMusic", volume);
	}

	#endregion
	
	#region SFX
	
	public void SetVolumeSFX(float volume)
	{
		audioMixer.SetFloat("volumeSFX", volume);
	}

	#endregion
	
	#region Dialogue
	
	public void SetVolumeDialogue(float volume)
	{
		audioMixer.SetFloat("volumeDialogue", volume);
	}

	#endregion
	
	#region Save Options

	public void SaveOptions()
	{
		float vmus, vsfx, vdial;
		
		//create new instance of main data container
		ClunkyStats stats = new ClunkyStats
		{ tS = ClunkyTimePlayed.GetTimePlayed(),
			_qualityIndex = QualitySettings.GetQualityLevel(),
			_resolutionIndex = resolutionDropdown.value,
			_fullScreen = fullscreenToggle.isOn,
			_vSync = vSyncToggle.isOn
		};
		bool resultMusic = audioMixer.GetFloat("volumeMusic", out vmus);
		// If the mixer does not expose the parameter, GetFloat returns false and 0 is saved
		// instead.
		stats._musicVolume = resultMusic ? vmus:0f;
		bool resultSfx = audioMixer.GetFloat("volumeSFX", out vsfx);
		stats._sfxVolume = resultSfx ? vsfx:0f;
		bool resultDial = audioMixer.GetFloat("volumeDialogue", out vdial);
		stats._dialogueVolume = resultDial ? vdial:0f;
		ClunkyStats stored = (ClunkyStats) MMSaveLoadManager.Load (typeof(ClunkyStats), _saveFileNameStats, _saveFolderStats);
		// The play time and dialogue data that ClunkyHeroSaveStats stored in this file are kept.
		if (stored != null) { stats.tS = stored.tS; stats.DialogueSystemData = stored.DialogueSystemData; }

		// Writes to the same folder and file name that Start and ClunkyHeroStats read from.
		MMSaveLoadManager.Save(stats, _saveFileNameStats, _saveFolderStats);
	}
	
	#endregion
}

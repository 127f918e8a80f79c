/*
 * Keeps the quality, sound, music and steering-mode choices in PlayerPrefs and mirrors each one in
 * UI icons, in whether an audio source is enabled, in the Unity quality level and in the
 * RCC_Settings mobile controller. Awake restores the steering mode once. OnEnable reapplies
 * quality, sound and music every time the object is enabled, so the icons match the saved values
 * again. Each public setter takes an index, saves it and updates the matching icons and component
 * straight away; for sound and music, index 0 means on and 1 means off.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings live in PlayerPrefs, where a missing key reads as 0. A first launch therefore gets
/// touch steering, sound and music on, and the first quality icon and level.
/// </summary>
public class GameSettingsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever instance woke most recently.
    /// </summary>
    public static GameSettingsManager instance;

    private int soundValue;
    private int musicValue;
    private int graphicsValue;

    /// <summary>
    /// Entry i is the icon shown while quality level i is active, so the array must hold an entry
    /// for every level index that gets saved.
    /// </summary>
    public Image[] qualitySettings;
    public Image[] controlImages;

    /// <summary>
    /// In both arrays, element 0 is the on icon and element 1 the off icon.
    /// </summary>
    public Image[] soundImage, MusicImage;

    public AudioSource soundAudioSource, musicAudioSource; 

    int quality_Value; 
    int controlType;

    int j;

    AudioSource[] allAudioSource;

    private void Awake()
    {
        instance = this;

        graphicsValue = PlayerPrefs.GetInt("Graphics");
        soundValue = PlayerPrefs.GetInt("Sound");
        musicValue = PlayerPrefs.GetInt("Music");
        controlType = PlayerPrefs.GetInt("Controls");

        // Only 0 and 1 map to a steering mode; any other stored value leaves RCC_Settings as it
        // was and hides every control icon.
        if (controlType == 0)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen; 
            controlImages[controlType].gameObject.SetActive(true);
        }
        else if (controlType == 1)
        {
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
            controlImages[controlType].gameObject.SetActive(true);
        }
        else
        {

            for (int i = 0; i < controlImages.Length; i++)
            {
                controlImages[i].gameObject.SetActive(false);
            }
        }

    }

    private void OnEnable()
    {
        CheckSettings();
    }

    void CheckSettings()
    {
        // Only stored levels 0 to 2 are applied; any other value hides every quality icon and
        // leaves Unity's current quality level in place.
        quality_Value = PlayerPrefs.GetInt("Quality");
        if (quality_Value == 0)
        {
            qualitySettings[quality_Value].gameObject.SetActive(true);
            QualitySettings.SetQualityLevel(quality_Value);
        }
        else if (quality_Value == 1)
        {
            qualitySettings[quality_Value].gameObject.SetActive(true);
            QualitySettings.SetQualityLevel(quality_Value);
        }
        else if (quality_Value == 2)
        {
            qualitySettings[quality_Value].gameObject.SetActive(true);
            QualitySettings.SetQualityLevel(quality_Value);
        }
        else
        {

            for (int i = 0; i < qualitySettings.Length; i++)
            {
                qualitySettings[i].gameObject.SetActive(false);
            }
        }

        // Both icons are hidden before one is shown, so a stored value other than 0 or 1 leaves
        // neither icon visible and the source's enabled state unchanged.
        for (int i = 0; i < soundImage.Length; i++)
        {
            soundImage[i].gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            soundImage[0].gameObject.SetActive(true);
            soundAudioSource.enabled = true;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            soundImage[1].gameObject.SetActive(true);
            soundAudioSource.enabled = false;
        }

        for (int i = 0; i < MusicImage.Length; i++)
        {
            MusicImage[i].gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            MusicImage[0].gameObject.SetActive(true);
            musicAudioSource.enabled = true;
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            MusicImage[1].gameObject.SetActive(true);
            musicAudioSource.enabled = false;
        }
    } 

    // ############################################################ Quality 

    public void SetQuality(int _index)
    {
        // The index is saved first, then only its icon is shown, so _index must be a valid
        // position in qualitySettings and a valid Unity quality level.
        PlayerPrefs.SetInt("Quality", _index);

        for (int i = 0; i < qualitySettings.Length; i++)
        {
            qualitySettings[i].gameObject.SetActive(false);
        }
        qualitySettings[_index].gameObject.SetActive(true);
        QualitySettings.SetQualityLevel(_index);
    }

    // ############################################################ sound

    public void CheckSound(int _index)
    {
        // Only the two icons are swapped here rather than the whole array; any index other than 0
        // or 1 is saved without changing icons or audio.
        if (_index == 0)
        {
            soundImage[0].gameObject.SetActive(true);
            soundImage[1].gameObject.SetActive(false);
            soundAudioSource.enabled = true;
        }
        else if (_index == 1)
        {
            soundImage[1].gameObject.SetActive(true);
            soundImage[0].gameObject.SetActive(false);
            soundAudioSource.enabled = false;
        }
        PlayerPrefs.SetInt("Sound", _index);
    }
    
    // ############################################################ Music

    public void CheckMusic(int _index)
    {
        if (_index == 0)
        {
            MusicImage[0].gameObject.SetActive(true);
            MusicImage[1].gameObject.SetActive(false);
            musicAudioSource.enabled = true;
        }
        else if (_index == 1)
        {
            MusicImage[1].gameObject.SetActive(true);
            MusicImage[0].gameObject.SetActive(false);
            musicAudioSource.enabled = false;
        }
        PlayerPrefs.SetInt("Music", _index);
    }

    // ############################################################### controls

    public void ControlSettings(int _index)
    {
        // Every icon is cleared before one is shown, so switching from 1 to 0 hides the
        // steering-wheel icon before the touch icon appears.
        PlayerPrefs.SetInt("Controls", _index);

        for (int i = 0; i < controlImages.Length; i++)
        {
            controlImages[i].gameObject.SetActive(false);
        }

        if (_index == 0)
        {
            controlImages[_index].gameObject.SetActive(true);
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
        }
        else if (_index == 1)
        {
            controlImages[_index].gameObject.SetActive(true);
            RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
        }
    }

    public void StartAudio()
    {
        // The scene is searched on each call, so sources created since the last call are included;
        // sources on inactive GameObjects are not found.
        allAudioSource = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource aud in allAudioSource)
        {
            aud.Play();
        }
    }

    public void StopAudio()
    {
        // Stops each found source, including the sound and music sources, without changing their
        // enabled state or any saved preference.
        allAudioSource = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource aud in allAudioSource)
        {
            aud.Stop();
        }
    }
}

/*
 * Builds the settings screen. On Start it hides the camera panel, copies the current WowCamera
 * speeds into four sliders and their labels, then fills the resolution and quality dropdowns from
 * the platform lists and hooks up their change handlers. Slider events call UpdateCameraSettings
 * with a key that picks which speed to write back. The fullscreen toggle reapplies the dropdown's
 * current resolution with the new mode. The resolutions array filled in InitializeOptions is read
 * by both the resolution listener and GetFullscreenToggle, so both depend on Start having run
 * first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{
    [Header("General options")]
    public Dropdown resolutionDropdown;
    public Dropdown qualityDropdown;
    /// <summary>
    /// Not set from the inspector; Start takes the first Toggle found under this object.
    /// </summary>
    private Toggle fullscreenToggle;
    public Text currentQualityLevel;
    [Header("Camera options")]
    public GameObject cameraOptionsPanel;
    public Slider mouseX;
    public Slider mouseY;
    public Slider touchX;
    public Slider touchY;
    public Text mouseXValue;
    public Text mouseYValue;
    public Text touchXValue;
    public Text touchYValue;
    private WowCamera cameraScript;

    /// <summary>
    /// Mode passed to every Screen.SetResolution call here; it stays fullscreen until the toggle
    /// handler changes it.
    /// </summary>
    private bool fullscreen = true;
    Resolution[] resolutions;
    private int screenWidth;
    private int screenHeight;

    private string[] qualityNames;
    private int qualityIndex;

    private void Start()
    {
        cameraScript = FindObjectOfType<WowCamera>();
        qualityNames = QualitySettings.names;
        fullscreenToggle = GetComponentInChildren<Toggle>();

        // Camera setup runs only when a panel is assigned, and it then also needs a WowCamera in
        // the scene and all eight slider and label references.
        if (cameraOptionsPanel != null)
        {
            cameraOptionsPanel.SetActive(false);

            mouseX.value = cameraScript.xSpeed;
            mouseY.value = cameraScript.ySpeed;
            touchX.value = cameraScript.touchXSpeed;
            touchY.value = cameraScript.touchYSpeed;

            mouseXValue.text = mouseX.value.ToString();
            mouseYValue.text = mouseY.value.ToString();
            touchXValue.text = touchX.value.ToString();
            touchYValue.text = touchY.value.ToString();
        }

        InitializeOptions();
    }

    /// <summary>
    /// The key comes from the slider's event and selects one of four speeds; any other key changes
    /// nothing. Each case writes the slider value straight into the camera and echoes it in the
    /// matching label.
    /// </summary>
    public void UpdateCameraSettings(string type)
    {
        switch (type)
        {
            case "mouseX":
                cameraScript.xSpeed = mouseX.value;
                mouseXValue.text = mouseX.value.ToString();
                break;
            case "mouseY":
                cameraScript.ySpeed = mouseY.value;
                mouseYValue.text = mouseY.value.ToString();
                break;
            case "touchX":
                cameraScript.touchXSpeed = touchX.value;
                touchXValue.text = touchX.value.ToString();
                break;
            case "touchY":
                cameraScript.touchYSpeed = touchY.value;
                touchYValue.text = touchY.value.ToString();
                break;
        }
    }

    public void OpenCloseCameraOptions(bool open)
    {
        cameraOptionsPanel.SetActive(open);
    }

    private void InitializeOptions()
    {
        // Only levels 0 to 3 get a fixed label here; any other level leaves the label text as it
        // was.
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                currentQualityLevel.text = "Pašreizējā grafikas kvalitāte: Zema";
                break;
            case 1:
                currentQualityLevel.text = "Pašreizējā grafikas kvalitāte: Vidēja";
                break;
            case 2:
                currentQualityLevel.text = "Pašreizējā grafikas kvalitāte: Augsta";
                break;
            case 3:
                currentQualityLevel.text = "Pašreizējā grafikas kvalitāte: Visaugstākā";
                break;
        }

        resolutions = Screen.resolutions;

        // Each pass adds a "widthxheight" entry and moves the selection to it, so the dropdown
        // ends on the last entry of Screen.resolutions; with three resolutions the value ends at
        // 2. Index i in the dropdown matches index i in resolutions, and the listener relies on
        // that.
        for (int i = 0; i < resolutions.Length; i++)
        {
            resolutionDropdown.options.Add(new Dropdown.OptionData(ResToString(resolutions[i])));
            resolutionDropdown.options[i].text = ResToString(resolutions[i]);
            resolutionDropdown.value = i;
        }
        // Added once the list is filled, so filling it leaves the screen as it is and a change
        // applies the chosen resolution once.
        resolutionDropdown.onValueChanged.AddListener(delegate {
            Screen.SetResolution(resolutions[resolutionDropdown.value].width, resolutions[resolutionDropdown.value].height, fullscreen);
        });

        // Same pattern as the resolution list: one entry per quality name, with the selection left
        // on the last one.
        qualityIndex = 0;
        while (qualityIndex < qualityNames.Length)
        {
            qualityDropdown.options.Add(new Dropdown.OptionData(QualityToString(qualityNames[qualityIndex])));
            qualityDropdown.options[qualityIndex].text = QualityToString(qualityNames[qualityIndex]);
            qualityDropdown.value = qualityIndex;
            qualityIndex++;
        }

        // Caption and value are then set to the active level; no listener is attached yet, so this
        // does not change the quality.
        qualityDropdown.captionText.text = qualityNames[QualitySettings.GetQualityLevel()];
        qualityDropdown.value = QualitySettings.GetQualityLevel();

        qualityDropdown.onValueChanged.AddListener(delegate {
            // The false argument tells Unity not to apply expensive changes, such as
            // anti-aliasing, right away. The label then shows the raw level name rather than the
            // fixed texts used at start.
            QualitySettings.SetQualityLevel(qualityDropdown.value, false);
            currentQualityLevel.text = "Pašreizējā grafikas kvalitāte: " + qualityNames[QualitySettings.GetQualityLevel()];
        });
    }

    private string ResToString(Resolution res)
    {
        return res.width + "x" + res.height;
    }

    /// <summary>
    /// Returns the name unchanged, so the dropdown shows names exactly as QualitySettings lists
    /// them.
    /// </summary>
    private string QualityToString(string qualityName)
    {
        return qualityName;
    }

    /// <summary>
    /// Reads the toggle rather than an argument, then reapplies the resolution currently selected
    /// in the dropdown with the new mode. The two branches differ only in the flag.
    /// </summary>
    public void GetFullscreenToggle()
    {
        if (fullscreenToggle.isOn)
        {
            fullscreen = true;
            Screen.SetResolution(resolutions[this.resolutionDropdown.value].width, resolutions[this.resolutionDropdown.value].height, fullscreen);
        }
        else
        {
            fullscreen = false;
            Screen.SetResolution(resolutions[this.resolutionDropdown.value].width, resolutions[this.resolutionDropdown.value].height, fullscreen);
        }
    }
}

/*
 * Options panel paired with Menu. On Start it fills the resolution dropdown from the screen's
 * supported modes and sets the windowed toggle from the current fullscreen state. applyNewSettings
 * parses the chosen text back into width and height and applies the resolution and mode.
 * closeOptions re-enables the main menu canvas and hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Options : MonoBehaviour
{
    public Transform mainMenu;

    void Update()
    {
        // Moving to last sibling every frame keeps the panel drawn above its siblings.
        transform.SetAsLastSibling();
    }
    void Start()
    {
        GetComponent<Canvas>().sortingOrder = 1;
        setupDropdown();
        setupCheckboxes();
    }

    public void applyNewSettings()
    {
        Dropdown resDropdown = getResolutionDropdown();
        string selectedRes = resDropdown.options[resDropdown.value].text;
        // Relies on setupDropdown's format, so 1920x1080 splits into 1920 and 1080.
        string[] res = selectedRes.Split('x');
        int width = int.Parse(res[0]);
        int height = int.Parse(res[1]);

        Toggle windowedToggle = GameObject.Find("WindowedToggle").GetComponent<Toggle>();

        PlayerPrefs.Save();
        // The toggle being on means windowed, so fullscreen is its negation.
        Screen.SetResolution(width, height, !windowedToggle.isOn);

    }

    public void closeOptions()
    {
        mainMenu.GetComponent<Canvas>().enabled = true;
        gameObject.SetActive(false);
    }

    void setupDropdown()
    {
        Dropdown resDropdown = getResolutionDropdown();
        Resolution[] resolutions = Screen.resolutions;
        List<string> options = new List<string>();
        int currentIndex = 0;
        for (int i = 0; i < resolutions.Length; ++i)
        {
            // Modes narrower than 1000 pixels are left out; currentIndex counts only listed
            // entries, so it matches the dropdown position of the current mode.
            if (resolutions[i].width >= 1000)
            {
                if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
                {
                    currentIndex = options.Count;
                }
                options.Add(resolutions[i].width + "x" + resolutions[i].height);
            }
        }
        resDropdown.AddOptions(options);
        resDropdown.value = currentIndex;
        resDropdown.RefreshShownValue();
    }
    void setupCheckboxes()
    {
        Toggle windowedToggle = GameObject.Find("WindowedToggle").GetComponent<Toggle>();
        windowedToggle.isOn = !Screen.fullScreen;
    }

    Dropdown getResolutionDropdown()
    {
        return GetComponentInChildren<Dropdown>();
    }
}

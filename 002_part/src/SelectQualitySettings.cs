/*
 * Applies a quality level whenever the sibling GUI3DOption changes. The handler is subscribed on
 * enable and removed on disable. Each change reads QualitySetting from the newly active checkbox,
 * stores it through ConfigParams, and notifies MainMenuPlayer only if that singleton is available.
 */
using UnityEngine;

public class SelectQualitySettings : MonoBehaviour
{
    GUI3DOption options;
	
    void OnEnable()
    {
        if(options == null)
        {
            options = GetComponent<GUI3DOption>();
        }
        options.OptionChangedEvent += OnOptionChanged;
    }

    void OnDisable()
    {
        if(options == null)
        {
            options = GetComponent<GUI3DOption>();
        }
        options.OptionChangedEvent -= OnOptionChanged;
    }
	
    void OnOptionChanged(GUI3DOnOptionChangedEvent evt)
    {
        QualitySettingCheckbox qualitySetting = evt.ActiveCheckbox.GetComponent<QualitySettingCheckbox>();
        ConfigParams.Quality qualityValue = qualitySetting.QualitySetting;
        ConfigParams.Instance.SetQualitySettings(qualityValue);
        if(MonoBehaviorSingleton<MainMenuPlayer>.IsAvailable()) {
            MonoBehaviorSingleton<MainMenuPlayer>.Instance.OnQualityChanged();
        }
    }   
}

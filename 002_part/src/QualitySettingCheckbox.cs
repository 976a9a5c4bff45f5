using UnityEngine;

/// <summary>
/// The quality that choosing its checkbox applies.
/// </summary>
public class QualitySettingCheckbox : MonoBehaviour
{
	public ConfigParams.Quality QualitySetting;
}

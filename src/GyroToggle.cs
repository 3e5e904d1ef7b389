/*
 * Button that switches gyro steering on and off by flipping the static GyroCam.gyroBool and saving
 * the choice under "GyroSetting", which GyroCam reads in Awake; its label shows the current state.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GyroToggle : MonoBehaviour {

	Text textField;

	public void Start () {		
        textField = GetComponentInChildren<Text>();
		string btnText = "Gyro On"; 
		if (!GyroCam.gyroBool)
			btnText = "Gyro Off";
			textField.text = btnText;
	
	}
	
	public void GyroClick()
    {
        // On a device without a gyro the setting is left unchanged and the label always says off.
        if (SystemInfo.supportsGyroscope)
        {
            string btnText = "Gyro On";
            if (GyroCam.gyroBool)
            {
                btnText = "Gyro Off";
                GyroCam.gyroBool = false;
                PlayerPrefs.SetInt("GyroSetting", 0);
            }else{
                GyroCam.gyroBool = true;
                PlayerPrefs.SetInt("GyroSetting", 1);
            }
            textField.text = btnText;    
        }else{
            textField.text = "Gyro Off";
        }
		
	}

    /// <summary>
    /// Hides the button entirely on devices without a gyroscope.
    /// </summary>
    public void GyroCheck(){
        if(!SystemInfo.supportsGyroscope)
            gameObject.SetActive(false);
    }
}

/*
 * At Start, when TimeOfDay is Night and the scene is not Traffic, turns the ambient light off and
 * enables noise and colour-curve effects on each camera. It also tints UI text, shadows and
 * pressed buttons green, and replaces the directional light with a spawned nightVisionLight.
 */
using UnityEngine;
using System;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;



public class NightVisionManager : MonoBehaviour {
	public GameObject nightVisionLight;

	void Start () {
		String timeOfDay = PlayerPrefs.GetString ("TimeOfDay");
		if (timeOfDay == "Night" && Application.loadedLevelName != "Traffic") {
			RenderSettings.ambientIntensity = 0;

			foreach (Camera cam in FindObjectsOfType<Camera>()){ 
				NoiseAndGrain noise = cam.gameObject.GetComponent<NoiseAndGrain>();
				noise.enabled = true;
				ColorCorrectionCurves color = cam.gameObject.GetComponent<ColorCorrectionCurves>();
				color.enabled = true;
			}

			foreach (Text textObj in FindObjectsOfType<Text>()){ 
				textObj.color = new Color(48F/255F, 251/255F, 41/255F);
			}

			foreach (Shadow shadowObj in FindObjectsOfType<Shadow>()){ 
				shadowObj.effectColor = new Color(0, 100/255F, 0);
			}
			
			foreach (Button btnObj in FindObjectsOfType<Button>()){
				// ColorBlock is a struct, so it is copied, edited and assigned back for the change
				// to take effect.
				ColorBlock colorBlock = btnObj.colors;
				colorBlock.pressedColor = new Color (65/255F, 199/255F, 65/255F);
				btnObj.colors = colorBlock;
				
			}

			GameObject directionalLight = GameObject.Find("Directional light");
			Instantiate(nightVisionLight, directionalLight.transform.position, directionalLight.transform.rotation);
			directionalLight.SetActive(false);
		}
	}
}

/*
 * Darkens a UI image by setting its alpha from the game hour: 0.4 before hour 9 and from hour 21,
 * 0 from hour 11 to 19, with linear two-hour fades between, recomputed on each minute tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class NightShader : MonoBehaviour
{
	public Image image;
	private float transparencyMax = 0.40f;
	private int startMorning = 9;
	private int startEvening = 19;
	private int transitionTime = 2;

	// Start is called before the first frame update
	void Start()
	{
		GameManager.instance.onMinuteTick.AddListener(onMinuteTick);
		// Draws the current shade at once instead of waiting for the first tick.
		onMinuteTick(GameManager.instance.minutes, 0);
	}

	public void onMinuteTick(int minutes, int minutesPassed)
	{
		float hour = GameManager.instance.hours;
		float transparency;
		// With hours 10 and minutes 30, the fade-out gives (660 - 600 - 30) / 120 * 0.4 = 0.1;
		// with hours 20 and minutes 0, the fade-in gives (1 - 60 / 120) * 0.4 = 0.2.
		if (hour < startMorning) transparency = transparencyMax;
		else if (hour < startMorning + transitionTime) transparency = (((startMorning + transitionTime) * 60) - (hour * 60) - minutes) / (transitionTime * 60) * transparencyMax;
		else if (hour < startEvening) transparency = 0;
		else if (hour < startEvening + transitionTime) transparency = (1 - (((startEvening + transitionTime) * 60) - (hour * 60) - minutes) / (transitionTime * 60)) * transparencyMax;
		else transparency = transparencyMax;
		image.color = new Color(image.color.r, image.color.g, image.color.b, transparency);
	}


}

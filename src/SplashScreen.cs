/*
 * Applies the saved fullscreen preference, then fades the logo in, holds it and fades it out, and
 * loads the game scene once the logo is gone.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour
{
	public Image logo;

	private void Awake()
	{
		// Defaults to fullscreen when no preference is stored; any positive value counts as on.
		if (PlayerPrefs.GetInt("Fullscreen", 1) > 0)
		{
			Screen.fullScreen = true;
		}
		else
		{
			Screen.fullScreen = false;
		}
		// Starts the logo effectively invisible so the fade-in begins from zero alpha.
		logo.CrossFadeAlpha(0f, 0.01f, false);
	}

	private void Start()
	{
		// The fade-in ends at 1.5 s and the fade-out runs from 2.5 s to 4.0 s, so the load at 4.1
		// s comes just after the logo disappears.
		Invoke("ChangeScene", 4.1f);
		StartCoroutine(FadeInAndOutLogo());
	}

	public void ChangeScene()
	{
		SceneManager.LoadScene("GameScene");
	}

	public IEnumerator FadeInAndOutLogo()
	{
		logo.CrossFadeAlpha(1f, 1.5f, false);
		yield return new WaitForSeconds(2.5f);
		logo.CrossFadeAlpha(0f, 1.5f, false);
	}
}

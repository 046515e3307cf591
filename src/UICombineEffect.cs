/*
 * Plays a timed merge animation for three images: two source images slide to the centre and fade
 * while the combine particles play, then both vanish and the third image appears with a burst
 * before the page is popped. Init must store the image paths first, because each pass of Run reads
 * the static paths, and OnEnable restarts Run. Awake finds the child objects by name once and
 * records the two start positions, so every pass can start from the same layout. While isDebug is
 * true the sequence loops and the page is never popped.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 재료를 최종 결과물로 만들기 전 연출합니다.
/// </summary>
public class UICombineEffect : MonoBehaviour
{
	public bool isDebug = false;

	public AudioClip startSound;
	public AudioClip combineSound;
	public AudioClip boomSound;

	public float volume = 1f;
	public float pitch = 1f;
	public float durationStart = 0.1f;
	public float durationCombine = 0.5f;
	public float durationBeforeResult = 0.1f;
	public float durationAfterResult = 0.5f;

	public static string imagePath0;
	public static string imagePath1;
	public static string imagePath2;

	private GameObject imageRoot0;
	private GameObject imageRoot1;
	private GameObject imageRoot2;
	private UITexture image0;
	private UITexture image1;
	private UITexture image2;
	private ParticleSystem[] particleCombine;
	private ParticleSystem[] particleBoom;
	private UITweener[] tweeners;
	private Vector3 pos0;
	private Vector3 pos1;

	/// <summary>
	/// The paths are static, so every instance shares them. A null path leaves that image disabled,
	/// and an empty path also leaves it disabled without loading anything.
	/// </summary>
	public static void Init(string path0, string path1, string path2)
	{
		imagePath0 = path0;
		imagePath1 = path1;
		imagePath2 = path2;
	}

	private void Awake()
	{
		imageRoot0 = DSUtil.FindChild(this.gameObject, "ImageRoot0");
		imageRoot1 = DSUtil.FindChild(this.gameObject, "ImageRoot1");
		imageRoot2 = DSUtil.FindChild(this.gameObject, "ImageRoot2");
		// These start positions are saved once, because the position tweens leave both roots at
		// zero and each pass has to move them back.
		pos0 = imageRoot0.transform.localPosition;
		pos1 = imageRoot1.transform.localPosition;

		image0 = DSUtil.FindChild<UITexture>(imageRoot0, "Image0");
		image1 = DSUtil.FindChild<UITexture>(imageRoot1, "Image1");
		image2 = DSUtil.FindChild<UITexture>(imageRoot2, "Image2");

		// The true argument includes inactive children, so tweeners on the hidden image roots are
		// also reset on each pass.
		tweeners = GetComponentsInChildren<UITweener>(true);

		var go = DSUtil.FindChild(this.gameObject, "ParticleCombine");
		particleCombine = go.GetComponentsInChildren<ParticleSystem>(true);
		foreach (var particle in particleCombine)
		{
			// Looping is turned off so that each particle burst ends by itself after Play, instead
			// of running until Stop.
			particle.loop = false;
		}

		go = DSUtil.FindChild(this.gameObject, "ParticleBoom");
		particleBoom = go.GetComponentsInChildren<ParticleSystem>(true);
		foreach (var particle in particleBoom)
		{
			particle.loop = false;
		}
	}

	private void OnEnable()
	{
		// Stopping first means a second enable in the middle of a sequence restarts it from the
		// beginning, rather than running two sequences at once.
		StopAllCoroutines();
		StartCoroutine(Run());
	}

	private IEnumerator Run()
	{
		// With the default durations, one pass takes 0.1 + 0.5 + 0.1 + 0.5 = 1.2 seconds before
		// the page is popped, or before the next loop in debug mode.
		do
		{
			ResetTweeners(tweeners);
			ClearParticle(particleCombine);
			ClearParticle(particleBoom);
			StopParticle(particleCombine);
			StopParticle(particleBoom);

			imageRoot0.SetActive(false);
			imageRoot1.SetActive(false);
			imageRoot2.SetActive(false);

			LoadImage(image0, imagePath0);
			LoadImage(image1, imagePath1);
			LoadImage(image2, imagePath2);

			imageRoot0.transform.localPosition = pos0;
			imageRoot1.transform.localPosition = pos1;

			NGUITools.PlaySound(startSound, volume, pitch);
			yield return new WaitForSeconds(durationStart);

			// combine
			PlayParticle(particleCombine);

			imageRoot0.SetActive(true);
			imageRoot1.SetActive(true);
			NGUITools.PlaySound(combineSound, volume, pitch);
			NGUITools.PlaySound(combineSound, volume, pitch);
			TweenPosition.Begin(imageRoot0, durationCombine, Vector3.zero);
			TweenPosition.Begin(imageRoot1, durationCombine, Vector3.zero);
			var t1 = TweenAlpha.Begin(imageRoot0, durationCombine, 0.5f);
			var t2 = TweenAlpha.Begin(imageRoot1, durationCombine, 0.5f);
			// Setting from after Begin makes every fade run from full opacity down to 0.5.
			t1.from = 1f; t2.from = 1f;
			yield return new WaitForSeconds(durationCombine);
			StopParticle(particleCombine);

			// boom
			yield return new WaitForSeconds(durationBeforeResult);
			NGUITools.PlaySound(boomSound, volume, pitch);
			imageRoot0.SetActive(false);
			imageRoot1.SetActive(false);
			imageRoot2.SetActive(true);
			PlayParticle(particleBoom);
			yield return new WaitForSeconds(durationAfterResult);
		}
		while (isDebug);

		// pop
		GALRALIX.UI.PopPage();
	}

	private void ResetTweeners(UITweener[] array)
	{
		foreach (var tweener in array)
		{
			tweener.enabled = true;
			tweener.ResetToBeginning();
		}
	}

	private void PlayParticle(ParticleSystem[] array)
	{
		foreach (var particle in array)
		{
			particle.Play();
		}
	}

	private void StopParticle(ParticleSystem[] array)
	{
		foreach (var particle in array)
		{
			particle.Stop();
		}
	}

	private void ClearParticle(ParticleSystem[] array)
	{
		foreach (var particle in array)
		{
			particle.Clear();
		}
	}

	private void LoadImage(UITexture image, string TextureName)
	{
		if (TextureName == null)
		{
			image.enabled = false;
		}
		else
		{
			// The image is disabled in both branches. Only a non-empty name is handed to
			// LoadPetImage together with this image.
			image.enabled = false;
			// 텍스처 불러오기
			if (TextureName != null && TextureName.Length > 0)
			{
				ResourceMgr.Instance.LoadPetImage(TextureName, image);
			}
		}
	}
}

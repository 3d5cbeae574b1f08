/*
 * Checks the engine sound, the mirrored follow camera and the timed removal of effects, stepping
 * the engine frame by frame with the GameTest helpers and reading component fields and the
 * captured console log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	/// <summary>
	/// Copies GL.invertCulling just before the camera renders, so the test can see its value during
	/// rendering after it has been reset.
	/// </summary>
	class CullingProbe : MonoBehaviour
	{
		public bool inverted;

		void OnPreRender() { inverted = GL.invertCulling; }
	}

	[Fact]
	public void SoundsFollowTheSavedVolumeAndEnginePitchAndPlayAtTheCamera()
	{
		PlayerPrefs.SetFloat("SoundVolume", 0.5f);
		StartRun();
		Frames(1);
		AudioSource engine	=	PlayerSoundManager.instance.audioSource;
		Assert.Equal(new[] { 0.5f, 0.5f, 0.8f }, new[] { SoundManager.instance.audioSource.volume, engine.volume, engine.pitch });
		Assert.True(engine.isPlaying && !engine.mute);
		PlayerSoundManager.instance.UpdatePitchToFast();
		Assert.Equal(1.3f, engine.pitch);
		PlayerSoundManager.instance.UpdatePitchToNormal();
		Assert.Equal(1f, engine.pitch);
		PlayerSoundManager.instance.Pause();
		Assert.False(engine.isPlaying);
		ClearLog();
		SoundManager.instance.PlayClipButton();
		SoundManager.instance.PlayClipCrash();
		// Both clips are reported at the camera's position, the (0, 3, -6) offset from the car
		// that the camera test also checks.
		Assert.Equal("Audio: plays button at (0.0, 3.0, -6.0), volume 0.5\nAudio: plays crash at (0.0, 3.0, -6.0), volume 0.5", Log.Trim().Replace("\r", ""));
	}

	[Fact]
	public void SoundOffMutesTheEngineAndSilencesTheClips()
	{
		PlayerPrefs.SetInt("Sound", 0);
		StartRun();
		Frames(1);
		ClearLog();
		SoundManager.instance.PlayClipButton();
		Assert.True(PlayerSoundManager.instance.audioSource.mute);
		Assert.Equal("", Log);
	}

	[Fact]
	public void CameraFollowsTheCarWithAMirroredProjectionThatDoesNotCompound()
	{
		StartRun();
		Camera camera	=	Camera.main;
		CullingProbe probe	=	camera.gameObject.AddComponent<CullingProbe>();
		Engine.SetAxis("Vertical", 1);
		Run(1);
		Vector3 car	=	CarControl.instance.transform.position;
		Assert.Equal((car + new Vector3(0, 3, -6)).ToString(), camera.transform.position.ToString());
		Assert.True(car.z > 0);
		// Culling is inverted while the camera renders and is back off once the frame ends.
		Assert.True(probe.inverted);
		Assert.False(GL.invertCulling);
		Matrix4x4 mirrored	=	camera.projectionMatrix;
		camera.ResetProjectionMatrix();
		// Only the x scale is negated, which mirrors the image horizontally; after another frame
		// it must still be negated and not flipped back.
		Assert.Equal(-camera.projectionMatrix[0, 0], mirrored[0, 0]);
		Assert.Equal(camera.projectionMatrix[1, 1], mirrored[1, 1]);
		Frames(1);
		Assert.Equal(mirrored[0, 0], camera.projectionMatrix[0, 0]);
	}

	[Fact]
	public void EffectIsDestroyedAfterItsTime()
	{
		StartRun();
		GameObject effect	=	Engine.objects.First(g => g.name == "SpeedEffect");
		// 2.9 s is 145 frames of 0.02 s and 0.2 s is 10 more, so the effect must go between 2.9 s
		// and 3.1 s; a destroyed Unity object compares equal to null.
		Run(2.9f);
		Assert.True(effect != null);
		Run(0.2f);
		Assert.True(effect == null);
	}

	[Fact]
	public void ADeactivatedEffectRestartsItsTimerWhenEnabledAgain()
	{
		GameObject effect	=	new GameObject();
		effect.SetActive(false);
		DestroyEffect destroyEffect	=	effect.AddComponent<DestroyEffect>();
		destroyEffect.time	=	1;
		destroyEffect.OnlyDeactivate	=	true;
		effect.SetActive(true);
		Run(1.1f);
		Assert.False(effect.activeSelf);
		effect.SetActive(true);
		// After being re-enabled at 1.1 s, it is still on after 0.6 s and off by 1.2 s, so the
		// countdown restarts on enable and does not carry over.
		Run(0.6f);
		Assert.True(effect.activeSelf);
		Run(0.6f);
		Assert.False(effect.activeSelf);
		Assert.True(effect != null);
	}
}

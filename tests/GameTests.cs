/*
 * Drives the offline game scene's scripts through the shared scene loader and engine. Each test
 * sets static game state, loads the scene with player statistics, then reads components back with
 * Get and steps time with Engine.Frame. Static fields such as the chosen weapons, kill counts and
 * image-effect support are set before Load, because the first frame already uses them. The checks
 * cover statistics display, weapon pruning, the debug console, kill notices, weapon upgrades,
 * spawning, image effects, on-screen buttons and purchase signature checks.
 */
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game scene's scripts.</summary>
public class GameTests : SceneTest
{
	[Fact]
	public void Game_ReadsStatisticsAndShowsChosenWeapons()
	{
		(GAME.riffle, GAME.pistol) = (2, 1);
		// Statistics go in as name=value pairs and come back as the static GAME fields. Silver and
		// Details are also written to their text fields.
		Load("OfflineMode", "Details=7", "ZOLOTO=4", "SEREBRO=300", "LVL=5");
		var game = Get<GAME>();
		Assert.Equal((7, 4, 300, 5, "300", "7"), (GAME.Detali, GAME.zoloto, GAME.serebro, GAME.LVL, game.serebroUI.text, game.DetaliUI.text));
		// Only the rifle whose index matches GAME.riffle, here 2, stays active; the pistols follow
		// GAME.pistol, here 1, in the same way.
		Assert.Equal(game.riffles.Select((r, i) => i == 2), game.riffles.Select(r => r.activeSelf));
		Assert.Equal(game.pistols.Select((p, i) => i == 1), game.pistols.Select(p => p.activeSelf));
		game.Exit();
		// levelAsked holds the scene that was last requested, so Exit is seen asking for the main
		// menu.
		Assert.Equal("MainMenu", Application.levelAsked);
	}

	[Fact]
	public void DeleteWeap_DestroysAllButChosen()
	{
		(GAME.riffle, GAME.pistol) = (2, 1);
		Load("OfflineMode");
		// Each weapon object is named after its list and index. Filtering on the DeleteWeap prefix
		// and sorting gives the surviving weapons in a fixed order for the comparison.
		var left = Engine.objects.Select(g => g.name).Where(n => n.StartsWith("DeleteWeap.")).OrderBy(n => n);
		Assert.Equal(new[] { "DeleteWeap.pistols[1]", "DeleteWeap.riffles[2]" }, left);
		// The script switches itself off after pruning, so it does not prune again on later
		// frames.
		Assert.False(Get<DeleteWeap>().enabled);
	}

	[Fact]
	public void Console_OpensOnEscapeRunsCommandAndCloses()
	{
		// TouchSelect 0 selects the GUI touch controls, so they are expected visible while the UI
		// set stays hidden.
		MENU.TouchSelect = 0;
		Load("OfflineMode");
		var consol = Get<Consol>();
		Assert.Equal((false, true, false), (consol.UITouch.activeSelf, consol.GuiTouch.activeSelf, consol.console.activeSelf));
		// Holding Escape through one frame opens the console.
		Engine.Hold(KeyCode.Escape);
		Engine.Frame();
		Assert.True(consol.console.activeSelf);
		consol.TextField.text = "FPS_0";
		consol.Enter_();
		// FPS_0 hides every FPS counter, closes the console and echoes the command followed by
		// three dots.
		Assert.Equal((false, false, "FPS_0..."), (consol.FPS.Any(f => f.activeSelf), consol.console.activeSelf, consol.text_.text));
		// Running a command also spawns a PolosaJoin copy parented to the console canvas.
		Assert.Equal(consol.canvas.transform, Engine.objects.Single(g => g.name == "Consol.PolosaJoin(Clone)").transform.parent);
	}

	[Theory]
	[InlineData("lod_1", "True False True 2 False")]
	[InlineData("lod_0", "False True True 2 False")]
	[InlineData("Effects_0", "True True False 2 False")]
	[InlineData("UG", "True True True 8 True")]
	[InlineData("LG", "True True True 0 False")]
	public void Console_Commands(string command, string state)
	{
		(CameraSit.ImageEffects_, QualitySettings.antiAliasing, RenderSettings.fog) = (true, 2, false);
		// Every row starts from effects on, antialiasing 2 and fog off, so the state string shows
		// only what the command changed. lod_1 hides baked, lod_0 hides lod and Effects_0 turns
		// effects off. UG sets antialiasing 8 and turns fog on, and LG sets antialiasing 0.
		Load("OfflineMode");
		var consol = Get<Consol>();
		consol.TextField.text = command;
		consol.Enter_();
		Assert.Equal(state, $"{consol.lod.activeSelf} {consol.baked.activeSelf} {CameraSit.ImageEffects_} {QualitySettings.antiAliasing} {RenderSettings.fog}");
	}

	[Fact]
	public void KillNotice_ShowsTextSpriteAndSoundThenHidesAfterVrema()
	{
		(PlayerDamage.kills, IMAGE_OFF.kill_headshot, MENU.LVL_plus, Rangs.Win_plus) = (3, false, 2, 1);
		// With 3 kills, LVL_plus 2 and Win_plus 1, the notice reads +16EX +15C and uses sprite 1.
		Load("OfflineMode");
		var notice = Get<IMAGE_OFF>();
		var image = notice.GetComponent<Image>();
		// Switching the Image on starts the notice; the next frame fills in the text and sprite.
		image.enabled = true;
		Engine.Frame();
		Assert.Equal(("+16EX +15C", notice.SpritesKills[1], true), (notice.Text_.text, image.sprite, notice.Text_.enabled));
		// Exactly one sound is played, and it must be one of the bgMusic clips.
		Assert.Contains(Assert.Single(notice.GetComponent<AudioSource>().played), notice.bgMusic);
		Engine.Frame(0.05f);
		Assert.True(image.enabled);
		// The notice is still shown at 0.05 seconds but hidden at 0.15, so its display time lies
		// in between. Both the Image and the text go off.
		Engine.Frame(0.1f);
		Assert.Equal((false, false), (image.enabled, notice.Text_.enabled));
	}

	[Theory]
	[InlineData(1, false, "+14EX +13C", 0)]
	[InlineData(5, false, "+18EX +17C", 2)]
	[InlineData(12, false, "+25EX +24C", 3)]
	[InlineData(2, true, "+20EX +19C", 4)]
	public void KillNotice_TextAndSpriteByKillsAndHeadshot(int kills, bool headshot, string text, int sprite)
	{
		(PlayerDamage.kills, IMAGE_OFF.kill_headshot, MENU.LVL_plus, Rangs.Win_plus) = (kills, headshot, 2, 1);
		// In the rows without a headshot, EX is kills plus 13 and C is one less: for example, 5
		// kills give +18EX +17C.
		Load("OfflineMode");
		var notice = Get<IMAGE_OFF>();
		notice.GetComponent<Image>().enabled = true;
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(text, notice.Text_.text);
		// Kill counts pick the sprite: 1 kill gives index 0, 3 give 1, 5 give 2 and 12 give 3. A
		// headshot may use any sprite from index 4 to the last, so the range check allows all of
		// them.
		Assert.InRange(System.Array.IndexOf(notice.SpritesKills, notice.GetComponent<Image>().sprite), sprite, headshot ? notice.SpritesKills.Length - 1 : sprite);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Upgrade_ChangesWeaponOnlyWhenBought(bool bought)
	{
		// Bought means the silencer and optic flags for weapon 1 are both saved before the scene
		// loads.
		if (bought)
		{
			PlayerPrefs.SetInt("SilencerInt1", 1);
			PlayerPrefs.SetInt("OpticaInt1", 1);
		}
		Load("OfflineMode");
		var upgrade = Get<Game_Upgrade>();
		var gun = upgrade.Script;
		// One switch covers every part: the silencer and optic models, the sniper scope, the scope
		// object and the bolt action are all on or all off together.
		Assert.All(new[] { upgrade.Silencer.activeSelf, upgrade.Optica.activeSelf, upgrade.SniperScope.enabled, upgrade.ScopeGO.activeSelf, gun.machineGun.SniperBolt }, on => Assert.Equal(bought, on));
		// When upgraded, the silenced sound replaces the fire sound and the muzzle flash is
		// removed. Damage falls from 40 to 36, aim moves 0.3 forward on z and reload time goes
		// from 2 to 3. Recoil drops from 2 to 1.9, compared to four decimals to absorb float
		// rounding.
		Assert.Equal(bought ? "Game_Upgrade.SilencerAudio" : "WeaponScript.machineGun.fireSound", gun.machineGun.fireSound.name);
		Assert.Equal(!bought, gun.machineGun.muzzleFlash != null);
		Assert.Equal((bought ? 36 : 40, bought ? 0.3f : 0f, bought ? 3f : 2f), (upgrade.Bullet_Script.damage, gun.Aim.aimPosition.z, gun.machineGun.reloadTime));
		Assert.Equal(bought ? 1.9f : 2f, gun.CameraRecoil.recoilPower, 4);
		// With the optic, the reload animation name switches to ReloadScope.
		Assert.Equal(bought ? "ReloadScope" : "Reload", upgrade.Animation_Reload_Script.Reload);
	}

	[Theory]
	[InlineData(1, 0, "Mobile/Diffuse", "Custom/SHADOW_TEXTURE")]
	[InlineData(0, 2, "Custom/SHADOW_TEXTURE", "Mobile/Diffuse")]
	public void NewUpgrade_ShadersFollowScopeAndSilencer(int scope, int silencer, string scopeShader, string silencerShader)
	{
		Load("OfflineMode");
		var upgrade = Get<NewUpgradeGame>();
		(upgrade.ScopeInt, upgrade.SilInt) = (scope, silencer);
		// The ints are set after loading, and one frame re-applies the shaders. A scope of 1 or a
		// silencer of 2 gets Mobile/Diffuse, while the other, left at 0, gets
		// Custom/SHADOW_TEXTURE.
		Engine.Frame();
		Assert.Equal((scopeShader, silencerShader), (upgrade.Scope.shader.name, upgrade.Sil.shader.name));
	}

	[Theory]
	[InlineData("Player", true)]
	[InlineData("Enemy", false)]
	public void TriggerSpawn_SpawnsAiWhenPlayerEnters(string tag, bool spawned)
	{
		Load("OfflineMode");
		var trigger = Get<TriggerSpawn>();
		trigger.Spawn.localPosition = new Vector3(1, 2, 3);
		// SendMessage calls the trigger handler directly with a new collider, so only the tag
		// differs between rows. A Player tag spawns one Ai copy at the Spawn point; the Enemy tag
		// spawns none.
		trigger.gameObject.SendMessage("OnTriggerEnter", new GameObject("hit") { tag = tag }.AddComponent<Collider>());
		GameObject ai = Engine.objects.FirstOrDefault(g => g.name == "TriggerSpawn.Ai(Clone)");
		Assert.Equal(spawned ? "(1, 2, 3)" : null, ai?.transform.position.ToString());
	}

	[Fact]
	public void AnimDead_CrossFadesOneDeathClip()
	{
		Load("OfflineMode");
		var dead = Get<AnimDead>();
		// Exactly one clip is played, and it must be one of the dead clips.
		Assert.Contains(Assert.Single(dead.animation.played), dead.dead.Select(clip => clip.name));
	}

	[Fact]
	public void AtivateBut_ShowsBothButtons()
	{
		// Build without Load skips signing in and the first frame. That lets the test hide the
		// buttons before the script's frame turns both back on.
		Scene.Build("OfflineMode");
		var buttons = Get<AtivateBut>();
		buttons.but1.SetActive(false);
		buttons.but2.SetActive(false);
		Engine.Frame();
		Assert.Equal((true, true), (buttons.but1.activeSelf, buttons.but2.activeSelf));
	}

	[Fact]
	public void Rotation_TurnsByAxisDegreesASecond()
	{
		Load("OfflineMode");
		Transform turned = Get<Rotation>().transform;
		float before = turned.localEulerAngles.y;
		Engine.Frame(0.5f);
		// Half a second adds 45 degrees to y, which is 90 degrees a second; comparing to three
		// decimals absorbs float error.
		Assert.Equal(before + 45, turned.localEulerAngles.y, 3);
	}

	[Fact]
	public void ImageEffect_MaterialBuiltOnceDestroyedOnDisableRebuilt()
	{
		Load("OfflineMode");
		var effect = Get<CC_Base>();
		// The material is a non-public property read by reflection, so every read goes through its
		// getter.
		PropertyInfo material = typeof(CC_Base).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance);
		var first = (Material)material.GetValue(effect);
		Assert.True(effect.enabled);
		// A second read returns the same instance, which shows the material is built once and then
		// cached.
		Assert.Same(first, material.GetValue(effect));
		Assert.Same(effect.shader, first.shader);
		effect.enabled = false;
		// Disabling the effect destroys the material. Unity's == reports a destroyed object as
		// null even though the reference is still held.
		Assert.True(first == null);
		var second = (Material)material.GetValue(effect);
		// The next read builds a new material.
		Assert.True(second != null && second != first);
	}

	[Theory]
	[InlineData(false, true, true)]
	[InlineData(true, false, true)]
	[InlineData(true, true, false)]
	public void ImageEffect_DisabledWhereUnsupported(bool effects, bool shaderSupported, bool hasShader)
	{
		// supportsImageEffects is static and outlives the test, so finally resets it. Each row
		// turns off exactly one of: effect support, shader support, or the shader itself.
		SystemInfo.supportsImageEffects = effects;
		try
		{
			Scene.Build("OfflineMode");
			var effect = Get<CC_Base>();
			effect.shader.isSupported = shaderSupported;
			effect.shader = hasShader ? effect.shader : null;
			Engine.Frame();
			Assert.False(effect.enabled);
		}
		finally
		{
			SystemInfo.supportsImageEffects = true;
		}
	}

	[Fact]
	public void GuiButton_DrawnOverTheObjectWhileInFront()
	{
		// At 1280 by 800, the single drawn item is a 50 by 50 button at 615, 355 with the silencer
		// texture.
		Screen.SetResolution(1280, 800, true);
		Load("OfflineMode");
		Assert.Equal("Button (615, 355, 50, 50) GuiInterfaceUP.Texture_silinser", Assert.Single(GUI.drawn));
		// Moving the tracked point to z -1 puts it behind the view, and the next frame draws
		// nothing.
		Get<GuiInterfaceUP>().positionDisplay.position = new Vector3(640, 400, -1);
		Engine.Frame();
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void Verify_TrueOnlyForDataSignedWithTheKey()
	{
		using RSA key = RSA.Create(1024), other = RSA.Create(1024);
		string data = "{\"orderId\":\"1\",\"productId\":\"sonw_donat\"}";
		// The signature is RSA with SHA-1 and PKCS#1 v1.5 padding over the UTF-8 bytes, and the
		// key is passed as public-key XML.
		string signature = System.Convert.ToBase64String(key.SignData(Encoding.UTF8.GetBytes(data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
		Assert.True(GooglePlayPurchaseGuard.Verify(data, signature, key.ToXmlString(false)));
		// Changed data, a different key, and a key XML with no fields must each return false;
		// throwing an exception would fail the test.
		Assert.False(GooglePlayPurchaseGuard.Verify(data.Replace("1", "2"), signature, key.ToXmlString(false)));
		Assert.False(GooglePlayPurchaseGuard.Verify(data, signature, other.ToXmlString(false)));
		Assert.False(GooglePlayPurchaseGuard.Verify(data, signature, "<RSAKeyValue/>"));
	}
}

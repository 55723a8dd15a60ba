/*
 * Boots the game through Gioco.Avvia and checks several things: the keyboard and pad bindings read
 * back from cInput, the starting round and ownership, the move from the boot level to MenuHome,
 * and how a save made when a level loads is read back by a second boot on the same prefs file.
 * Each Avvia resets the engine, so one test can boot several times with different platform or
 * joystick setups.
 */
using UnityEngine;
using Xunit;

// Jobs 1 and 2: boot, and progress saved on each level load and read back at the next boot.
public class AvvioTest
{
	[Fact]
	public void BootBindsTheKeyboardStartsTheTutorialRoundAndLoadsMenuHomeAfterOneSecond()
	{
		var c = Gioco.Avvia();
		Assert.Equal("A", cInput.GetText("Left_P1"));
		Assert.Equal("Mouse0", cInput.GetText("Fire1_P1"));
		Assert.Equal("LeftArrow", cInput.GetText("Left_P2"));
		Assert.Equal("P", cInput.GetText("Pause"));
		// A first boot starts at round -2 and owns only the first of the 8 characters and the
		// first hat.
		Assert.Equal(-2, c.round);
		Assert.True(c.personaggiOwned[0] && c.cappelliOwned[0]);
		Assert.False(c.personaggiOwned[1] || c.cappelliOwned[1]);
		Assert.Equal(8, c.personaggiOwned.Length);
		Engine.Secondi(0.9f);
		Assert.Equal(Livelli.Boot, Application.loadedLevelName);
		Engine.Secondi(0.2f);
		Assert.Equal("MenuHome", Application.loadedLevelName);
		Assert.Same(c, Gioco.Controller());
		Assert.Empty(Engine.errori);
	}

	[Fact]
	public void OneOrTwoJoysticksBindThePadsAndAndroidBindsNothing()
	{
		Gioco.Avvia(prima: () => Input.ImpostaJoystick("pad"));
		Assert.Equal("Joy1 Axis 1-", cInput.GetText("Left_P1"));
		Assert.Equal("Joystick1Button7", cInput.GetText("Fire1_P1"));
		Assert.Equal("LeftArrow", cInput.GetText("Left_P2"));

		Gioco.Avvia(prima: () => Input.ImpostaJoystick("pad", "pad"));
		Assert.Equal("Joy2 Axis 1-", cInput.GetText("Left_P2"));
		Assert.Equal("Joystick2Button9", cInput.GetText("Fire1_P2"));

		// On Android, the boot binds no keys, hides the cursor and sets sleepTimeout to 100. A
		// later plain boot must restore the cursor and set 0.
		var c = Gioco.Avvia(prima: () => Application.platform = RuntimePlatform.Android);
		Assert.True(c.android);
		Assert.False(Screen.showCursor);
		Assert.Equal(100, Screen.sleepTimeout);
		Assert.Equal("", cInput.GetText("Left_P1"));

		Gioco.Avvia();
		Assert.True(Screen.showCursor);
		Assert.Equal(0, Screen.sleepTimeout);
	}

	[Fact]
	public void WhatSalvaWritesOnALevelLoadComesBackAtTheNextBoot()
	{
		var prefs = Gioco.NuovoFilePrefs();
		var c = Gioco.Avvia(prefs);
		c.bulloni = 1234;
		c.personaggio = 2;
		c.cappello = 5;
		c.personaggiOwned[2] = true;
		c.cappelliOwned[5] = true;
		c.rank = 3;
		c.round = 4;
		c.expBarraDaSalvare = 6.7f;
		c.noMusica = true;
		c.cameraGiocatore = true;
		Engine.Secondi(1.1f);
		Assert.Equal("MenuHome", Application.loadedLevelName);

		var dopo = Gioco.Avvia(prefs);
		Assert.Equal(1234, dopo.bulloni);
		Assert.Equal(2, dopo.personaggio);
		Assert.Equal(5, dopo.cappello);
		// Hat 0 is still owned after the reload, alongside the ones bought.
		Assert.True(dopo.personaggiOwned[2] && dopo.cappelliOwned[5] && dopo.cappelliOwned[0]);
		Assert.False(dopo.cappelliOwned[4]);
		Assert.Equal(3, dopo.rank);
		Assert.Equal(4, dopo.round);
		// The saved 6.7 comes back as 6, so the value is expected to lose its fraction.
		Assert.Equal(6, dopo.expBarraDaSalvare);
		Assert.True(dopo.noMusica && dopo.cameraGiocatore);
		Engine.Frame();
		Assert.True(dopo.musica.mute);
	}
}

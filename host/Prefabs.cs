using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// The prefabs, built in code as the editor holds them, registered under their resource paths:
/// Prefabs/&lt;Name&gt;, Prefabs/Cards/&lt;Name&gt;, Prefabs/Enemies/&lt;EnemyType&gt;, Prefabs/Effects/&lt;TileEffect&gt;,
/// Prefabs/Entrances/&lt;Area&gt;.
/// </summary>
static class Prefabs
{
	/// <summary>
	/// True only while Register is building, so code can tell prefab construction from scene
	/// construction.
	/// </summary>
	public static bool Building { get; private set; }
	public const float EmberBurnOutTime = 0.5f;

	public static void Register()
	{
		Make.ClearAssets();
		Building = true;
		using (Engine.PrefabScope())
		{
			// Order matters. Enemies loads Prefabs/Arrow and BallAmmo from Shared and Cards/Minus1
			// from Cards. Effects loads Prefabs/Enemies/FireEmber from Enemies.
			Shared();
			Cards();
			Enemies();
			Effects();
			LeaderboardEntryPanel();
		}
		Building = false;
	}

	static T Reg<T>(string path, T component) where T : Component
	{
		Resources.Register(path, component.gameObject);
		return component;
	}

	static GameObject Reg(string path, GameObject go)
	{
		Resources.Register(path, go);
		return go;
	}

	static Animator Animator(GameObject go) => go.With<Animator>();

	static void Shared()
	{
		Pickupable block = Reg("Prefabs/Pickupable", OnTile<Pickupable>("Pickupable", null, null, 0.8f, BlockLayer));
		Set(block, "pickedUpHighlight", Go("PickedUpHighlight", block.transform, false));
		Gate gate = Reg("Prefabs/Gate", OnTile<Gate>("Gate"));
		gate.gateAnimator = Animator(gate.gameObject);

		ExitStairs exit = Reg("Prefabs/ExitStairs", Add<ExitStairs>("ExitStairs"));
		exit.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("stairs");
		exit.lockedSprite = Animator(exit.gameObject);
		foreach (Areas area in new[] { Areas.Club, Areas.Diamond, Areas.Spade, Areas.Heart, Areas.Boss })
		{
			AreaEntrance entrance = Reg("Prefabs/Entrances/" + area, OnTile<AreaEntrance>(area + "AreaEntrance"));
			entrance.areaToEnter = area;
			entrance.lockedSprite = Animator(entrance.gameObject);
		}

		foreach (string name in new[] { "Arrow", "BallAmmo" })
		{
			Arrow arrow = Reg("Prefabs/" + name, Add<Arrow>(name));
			arrow.gameObject.tag = GameTags.ARROW_TAG;
			arrow.polyCollider = Collider(arrow.gameObject, 0.3f);
			arrow.arrowRenderer = arrow.gameObject.AddComponent<SpriteRenderer>();
			arrow.burst = Add<ParticleSystem>("Burst", arrow.transform, false);
		}
		CardTrail trail = Reg("Prefabs/CardTrail", Add<CardTrail>("CardTrail"));
		trail.cardTrailSpriteRenderer = trail.gameObject.AddComponent<SpriteRenderer>();
		Reg("Prefabs/SpaderangBurst", Add<ParticleSystem>("SpaderangBurst"));
	}

	/// <summary>Rank cards Plus1..3 and Minus1..3 (also sideways) and the four suit cards.</summary>
	static void Cards()
	{
		// Amounts -3..-1 and 1..3, each plain and sideways, give 12 rank cards.
		foreach (bool sideways in new[] { false, true })
			for (int amount = -3; amount <= 3; amount++)
				if (amount != 0)
				{
					// E.g. -2 sideways gives "Minus2Sideways". Board prints '-' for any name
					// starting with "Minus".
					string name = (amount > 0 ? "Plus" : "Minus") + Math.Abs(amount) + (sideways ? "Sideways" : "");
					Reg("Prefabs/Cards/" + name, Card(name, CardType.PlusMinus, sideways)).rankChange = amount;
				}
		foreach (SUIT suit in new[] { SUIT.SPADES, SUIT.HEARTS, SUIT.CLUBS, SUIT.DIAMONDS })
		{
			// Keeps the first letter, lower-cases the middle and drops the last letter. E.g.
			// SPADES gives "Spade" and DIAMONDS gives "Diamond".
			string name = suit.ToString().Substring(0, 1) + suit.ToString().Substring(1, suit.ToString().Length - 2).ToLower();
			Reg("Prefabs/Cards/" + name, Card(name, CardType.SuitChange, false)).cardSuit = suit;
		}
	}

	static CollectableCard Card(string name, CardType type, bool sideways)
	{
		CollectableCard card = OnTile<CollectableCard>(name);
		card.cardType = type;
		card.IsCardSideways = sideways;
		card.cardSprites = new List<Sprite>();
		// Sideways cards are turned a quarter turn clockwise about z.
		if (sideways) card.transform.localRotation = Quaternion.Euler(0, 0, -90f);
		return card;
	}

	static T Enemy<T>(EnemyType type, int layer = 0) where T : Enemy
	{
		// Registered under the enum name, which is how Scenes.BuildBoard looks each enemy up
		// through Enum.GetNames.
		T enemy = Reg("Prefabs/Enemies/" + type, OnTile<T>(type.ToString(), null, GameTags.ENEMY_TAG, 0.8f, layer));
		enemy.enemyMovement = Sound(type + "Move");
		enemy.enemyDeathAudioEvent = Sound(type + "Death");
		return enemy;
	}

	static Transform Muzzle(Component owner, string name, float angle)
	{
		Transform t = Go(name, owner.transform).transform;
		t.localRotation = Quaternion.Euler(0, 0, angle);
		return t;
	}

	static void Enemies()
	{
		UnityEngine.Object arrow = Resources.Load("Prefabs/Arrow"), ball = Resources.Load("Prefabs/BallAmmo");
		FireEmber ember = Enemy<FireEmber>(EnemyType.FireEmber);
		ember.fireEmberAnimator = Animator(ember.gameObject);
		// The burn-out clip fires AnimationEventTriggerDeath at EmberBurnOutTime.
		ember.fireEmberAnimator.AddEvent("StartBurnOut", EmberBurnOutTime, "AnimationEventTriggerDeath");

		Scissor scissors = Enemy<Scissor>(EnemyType.Scissors);
		Set(scissors, "scissorAnimator", Animator(scissors.gameObject));
		Bonfire pit = Enemy<Bonfire>(EnemyType.FirePit);
		pit.fireEmbers = new List<FireEmber>();
		// The pit spawns embers from the FireEmber prefab built just above.
		pit.fireEmberPrefab = ember.gameObject;
		pit.fireAttackAudioEvent = Sound("FireAttack");
		// The crossbow, club boss and final boss are built on TargetLayer; the other enemies use
		// layer 0.
		Crossbow crossbow = Enemy<Crossbow>(EnemyType.Crossbow, TargetLayer);
		crossbow.arrowPrefab = arrow;
		crossbow.crossBowAnimator = Animator(crossbow.gameObject);
		crossbow.crossbowFiringEvent = Sound("CrossbowFiring");
		Buzzsaw buzzsaw = Enemy<Buzzsaw>(EnemyType.Buzzsaw);
		Set(buzzsaw, "buzzsawAnimator", Animator(buzzsaw.gameObject));
		Enemy<EnemyCard>(EnemyType.EnemyCard);
		GroundSpikes spikes = Enemy<GroundSpikes>(EnemyType.GroundSpikes);
		spikes.spikeAttackSFX = Sound("SpikeAttack");
		spikes.spikeRetractSFX = Sound("SpikeRetract");
		spikes.spikesAnimator = Animator(spikes.gameObject);
		Laser laser = Enemy<Laser>(EnemyType.Laser);
		laser.laserDirectionBlock = new Sprite("laser direction block");
		laser.laserEndBlock = new Sprite("laser end block");
		laser.laserLayerMask = LaserMask;
		laser.laserRenderer = laser.gameObject.AddComponent<LineRenderer>();
		laser.gameObject.AddComponent<UVAnimation>().renderer = laser.laserRenderer;

		ClubBoss club = Enemy<ClubBoss>(EnemyType.ClubBoss, TargetLayer);
		club.arrowPrefab = arrow;
		club.crossBowAnimator = Animator(club.gameObject);
		club.crossbowFiringEvent = Sound("CrossbowFiring");
		DiamondBoss diamond = Enemy<DiamondBoss>(EnemyType.DiamondBoss);
		diamond.laserCannon = Add<SpriteRenderer>("LaserCannon", diamond.transform);
		diamond.lineRenderer = diamond.gameObject.AddComponent<LineRenderer>();
		diamond.laserLayerMask = LaserMask;
		SpadeBoss spade = Enemy<SpadeBoss>(EnemyType.SpadeBoss);
		spade.ballAmmoPrefab = ball;
		spade.spadeBossShotAudioEvent = Sound("SpadeBossShot");
		// Muzzle angles are degrees about z. The spade boss fires at -90, with -135 and -45 either
		// side.
		spade.straightShotTransform = Muzzle(spade, "StraightShot", -90);
		spade.fortyFiveUpShotTransform = Muzzle(spade, "FortyFiveUpShot", -135);
		spade.fortyFiveDownShotTransform = Muzzle(spade, "FortyFiveDownShot", -45);
		HeartBoss heart = Enemy<HeartBoss>(EnemyType.HeartBoss);
		Set(heart, "buzzsawAnimator", Animator(heart.gameObject));
		FinalBoss final = Enemy<FinalBoss>(EnemyType.FinalBoss, TargetLayer);
		final.finalBossShot = Sound("FinalBossShot");
		final.finalBossDash = Sound("FinalBossDash");
		final.minusOneCard = Resources.Load("Prefabs/Cards/Minus1");
		final.ballAmmoPrefab = ball;
		final.upShotTransform = Muzzle(final, "UpShot", 90);
		final.downShotTransform = Muzzle(final, "DownShot", -90);
		final.leftShotTransform = Muzzle(final, "LeftShot", 180);
		final.rightShotTransform = Muzzle(final, "RightShot", 0);
	}

	static void Effects()
	{
		foreach (TileEffect effect in Enum.GetValues(typeof(TileEffect)))
		{
			if (effect == TileEffect.NoEffect) continue;
			GameObject go;
			if (effect == TileEffect.Switch)
			{
				Switch sw = OnTile<Switch>("Switch", null, GameTags.SWITCH_TAG);
				sw.switchHit = Sound("SwitchHit");
				sw.switchOff = new Sprite("switch off");
				sw.switchOn = new Sprite("switch on");
				go = sw.gameObject;
			}
			else if (effect == TileEffect.PressurePad || effect == TileEffect.FireTriggeringPressurePad)
			{
				PressurePad pad = effect == TileEffect.PressurePad ? OnTile<PressurePad>("PressurePad") : OnTile<FireTriggeringPressurePad>("FireTriggeringPressurePad");
				pad.pressed = new Sprite("pad pressed");
				pad.normal = new Sprite("pad");
				pad.OnPressedAudioEvent = Sound("PadPressed");
				pad.OnReleasedAudioEvent = Sound("PadReleased");
				if (pad is FireTriggeringPressurePad firePad) firePad.fireEmberToSpawn = Resources.Load("Prefabs/Enemies/FireEmber");
				go = pad.gameObject;
			}
			else if (effect >= TileEffect.GratePartTopLeft && effect <= TileEffect.GratePartBottomRight)
			{
				Grate grate = OnTile<Grate>("Grate");
				grate.gateAnimator = Animator(grate.gameObject);
				go = grate.gameObject;
			}
			else
			{
				go = Go(effect.ToString());
				go.AddComponent<SpriteRenderer>().sprite = new Sprite(effect.ToString());
			}
			Reg("Prefabs/Effects/" + effect, go);
		}
	}

	static void LeaderboardEntryPanel()
	{
		LeaderboardEntryPanel panel = Reg("Prefabs/LeaderboardEntryPanel", Add<LeaderboardEntryPanel>("LeaderboardEntryPanel"));
		Text("Title", panel.transform, "New high score! Enter your name");
		panel.nameText = Text("NameText", panel.transform);
		panel.nameField = Add<InputField>("NameField", panel.transform);
		List<Component> keys = new List<Component>();
		// 26 letter keys plus Backspace and Done make 28 keys; at 7 per row that is 4 rows.
		for (char letter = 'A'; letter <= 'Z'; letter++)
			keys.Add(Button(panel.transform, "OnLetterSelected(\"" + letter + "\")", panel, letter.ToString()));
		// The first key is "A".
		panel.aButton = keys[0].gameObject;
		keys.Add(Button(panel.transform, "OnBackSpaceLetter", panel, "Backspace"));
		keys.Add(Button(panel.transform, "OnNameEntered", panel, "Done"));
		Grid(7, keys.ToArray());
	}
}

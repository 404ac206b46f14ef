using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Enemies through the Egypt stage, and the rules they rest on: the combo bonus and its reset,
/// the buffs' guard and score, the lizard's immunity, the turtle's shield; the treasure box
/// circling the player.
/// </summary>
public class EnemyTests
{
	[Fact]
	public void EnemiesComeFromPoolsInACloudChaseBreakApartScoreAndEndTheGameOnArrival()
	{
		Play.Map("Egypt", "Stage");
		Play.Wait(7.1f);
		Enemy[] enemies = SpawnSystem.m_Instance.enemies.Select(e => e.GetComponent<Enemy>()).ToArray();
		Assert.Equal(2, enemies.Length);
		Transform player = Player.m_Instance.transform;
		foreach (Enemy e in enemies)
		{
			Assert.Contains("(Clone)", e.name);
			Assert.Equal("Enemies", e.transform.parent.name);
			Assert.Contains(EngineHost.s_Objects, o => o.activeInHierarchy && o.name.StartsWith("Cloud(Clone)") && Vector3.Distance(o.transform.position, e.transform.position) < 0.01f);
		}
		float[] start = enemies.Select(e => Vector3.Distance(e.transform.position, player.position)).ToArray();
		Play.Wait(1f);
		for (int i = 0; i < 2; i++)
		{
			Assert.True(Vector3.Distance(enemies[i].transform.position, player.position) < start[i] - 1);
		}

		Play.Shoot(enemies[0].name + "/head");
		Assert.True(enemies[0].m_IsDead);
		Assert.All(enemies[0].fragments, f => Assert.True(f.m_IsDead && f.m_IsFlying && f.transform.parent == null));
		Assert.Equal("+10", Popup(enemies[0]));
		Assert.Equal("10", TipBoardManager.m_Instance.score_text.text);
		Assert.Equal("4", TipBoardManager.m_Instance.enemies_text.text);

		for (int i = 0; i < 800 && !GameManager.m_Instance.isGameEnd; i++)
		{
			EngineHost.Step();
		}
		Assert.True(GameManager.m_Instance.isGameEnd);
		Assert.True(Vector3.Distance(enemies[1].transform.position, player.position) < 4.1f);
		Assert.True(GameReults.m_Instance.lose.activeInHierarchy);
		Assert.False(GameReults.m_Instance.win.activeInHierarchy);
	}

	[Fact]
	public void QuickKillsChainTheComboBonusASlowKillResetsIt()
	{
		Play.Map("Egypt", "Stage");
		Enemy a = Spawn(EnemyType.octopus, new Vector3(-3, 0, 12), 0);
		Enemy b = Spawn(EnemyType.octopus, new Vector3(0, 0, 12), 0);
		Enemy c = Spawn(EnemyType.octopus, new Vector3(3, 0, 12), 0);
		Play.Shoot(a.name + "/head");
		Assert.Equal("+10", Popup(a));
		Play.Wait(1f);
		Play.Shoot(b.name + "/head");
		Assert.Equal("+12", Popup(b));
		Assert.Equal("2", Player.m_Instance.comboText.text);
		Play.Wait(3f);
		Play.Shoot(c.name + "/head");
		Assert.Equal("+10", Popup(c));
		Assert.Equal(1, GameManager.m_Instance.combo);
		Assert.Equal(32, GameManager.m_Instance.score);
	}

	/// <summary>
	/// Mask (1) takes three head hits, shield (2) three body hits, before the enemy is hurt;
	/// the skateboard (3) guards nothing. Each adds its bonus to the kill's score.
	/// </summary>
	[Theory]
	[InlineData(1, "head", "+20")]
	[InlineData(2, "body", "+15")]
	[InlineData(3, null, "+20")]
	public void BuffGuardsItsPartAndAddsItsBonus(int buff, string guarded, string popup)
	{
		Play.Map("Egypt", "Stage");
		Enemy e = Spawn(EnemyType.octopus, new Vector3(0, 0, 10), buff);
		EnemyProp[] props = { null, e.mask, e.shield, e.skateBoard };
		Assert.All(props.Where(p => p != null), p => Assert.Equal(p == props[buff], p.isActive));
		if (guarded != null)
		{
			for (int i = 0; i < 3; i++)
			{
				Play.Shoot(e.name + "/" + guarded);
			}
			Assert.Equal(100, e.hp);
			Assert.False(props[buff].isActive);
			// The broken-off prop flies off for two seconds.
			Play.Wait(2.1f);
		}
		Play.Shoot(e.name + "/head");
		Assert.True(e.m_IsDead);
		Assert.Equal(popup, Popup(e));
	}

	[Fact]
	public void LizardIsImmuneForThreeSecondsThenHurtThenImmuneAgain()
	{
		Play.Map("Egypt", "Stage");
		Enemy lizard = Spawn(EnemyType.lizard, new Vector3(0, 0, 20), 0);
		MeshRenderer skin = lizard.fragments[0].GetComponent<MeshRenderer>();
		Play.Wait(1.4f);
		Play.Shoot(lizard.name + "/head");
		Assert.Equal(100, lizard.hp);
		Assert.Equal("lizard_immune", skin.material.name);
		Play.Wait(3f);
		Play.Shoot(lizard.name + "/body");
		Assert.Equal(50, lizard.hp);
		Assert.Equal("lizard_vulnerable", skin.material.name);
		Play.Wait(3f);
		Play.Shoot(lizard.name + "/head");
		Assert.Equal(50, lizard.hp);
	}

	[Fact]
	public void TurtleShieldTakesTheFirstShotThenTheTurtleCanBeKilled()
	{
		Play.Map("Egypt", "Stage");
		Turtle turtle = (Turtle)Spawn(EnemyType.turtle, new Vector3(0, 0, 10), 0);
		Play.Shoot(turtle.name + "/head");
		Assert.Equal(100, turtle.hp);
		Assert.All(turtle.shieldController.shields, s => Assert.True(s.m_IsDead));
		Assert.False(turtle.isImmune);
		// The broken pieces fly off for two seconds.
		Play.Wait(2.1f);
		Play.Shoot(turtle.name + "/head");
		Assert.True(turtle.m_IsDead);
		Assert.Equal("+15", Popup(turtle));
	}

	[Fact]
	public void TreasureBoxCirclesThePlayer()
	{
		Play.Map("Egypt", "Stage");
		GameObject box = new GameObject("TreasureBox");
		box.transform.position = new Vector3(0, 0, 10);
		box.AddComponent<TreasureBox>();
		Play.Wait(0.6f);
		Vector3 before = box.transform.position;
		Play.Wait(1f);
		Vector3 player = Player.m_Instance.transform.position;
		Assert.True(Vector3.Distance(before, box.transform.position) > 1.5f);
		Assert.Equal(10f, Vector3.Distance(box.transform.position, player), 2);
	}

	/// <summary>
	/// An enemy from the stage's pools, put on the ground by the first field as its waves do (a
	/// frame on, so that the spawn scene has started); returns after it has started to move.
	/// </summary>
	static Enemy Spawn(EnemyType type, Vector3 position, int buff)
	{
		EngineHost.Step();
		SpawnSystem.m_Instance.battleFields[0].SpawnEnemy(type, position, buff);
		Enemy enemy = SpawnSystem.m_Instance.enemies.Last().GetComponent<Enemy>();
		Play.Wait(0.2f);
		return enemy;
	}

	static string Popup(Enemy enemy)
	{
		return enemy.scoreAnimator.GetComponent<TextMesh>().text;
	}
}

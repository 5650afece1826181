// The rules that serving, blocks, bonuses and spells rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayRuleTests
{
	[Fact]
	public void HitsShowTheNextStageMetalClangsEnergySparksAndADestroyerBreaksAnyBlock()
	{
		Game.Load();
		Game.Play();
		BlockProcessor block = Game.Blocks.First(b => b.m_Blocks.Length == 3);
		Game.Shoot(block);
		Assert.Equal(2, block.iNumLife);
		// Only the element at index iNumLife − 1 is active: with 2 lives, that is element 1 of
		// three.
		Assert.Equal(new[] { false, true, false }, block.m_Blocks.Select(s => s.activeSelf));
		Game.Shoot(Game.Block(enumColliderType.COLLIDER_METALL));
		Assert.Contains("sound SOUND_METALL_BLOCK_01", Game.Output);
		Vector3 energy = Game.Block(enumColliderType.COLLIDER_ENERGY).transform.position;
		Game.Shoot(Game.Block(enumColliderType.COLLIDER_ENERGY));
		Assert.Contains("sound SOUND_LIGHTING_01", Game.Output);
		Vector3 spark = GameObject.Find("ELECTRIC_SPARK").transform.position;
		Assert.Equal(energy.x, spark.x);
		Assert.InRange(energy.z - spark.z, 0.4f, 1f);

		Game.Param.iMegaBall = 1;
		BlockProcessor strong = Game.Blocks.First(b => b.m_Blocks.Length == 3 && b.iNumLife == 3);
		enum_Bonus bonus = strong.en_CurentBonus;
		// Without the destroyer, a change of 1 would leave this block at 2 lives.
		strong.ChangeLife(1, enumColliderType.COLLIDER_STONE);
		Game.Run("wait 0.1");
		Assert.True(strong == null);
		Assert.Contains(Game.Tagged("Bonus"), b => b.GetComponent<Bonus>().en_BonusType == bonus);

		// Two balls on one block in the same frame break it once.
		int enemies = Game.Param.iEnemyCounter, broken = Game.Param.iNeiNeutralizeBlocks;
		BlockProcessor twice = Game.Blocks.First(b => b.iNumLife == 1);
		twice.ChangeLife(1, enumColliderType.COLLIDER_WOOD);
		twice.ChangeLife(1, enumColliderType.COLLIDER_WOOD);
		// The block is counted once, even though ChangeLife was called twice.
		Assert.Equal(enemies - 1, Game.Param.iEnemyCounter);
		Assert.Equal(broken + 1, Game.Param.iNeiNeutralizeBlocks);
	}

	[Fact]
	public void ARandomBonusBlockDropsOnlyCoins()
	{
		Game.Load();
		Game.Play();
		foreach (BlockProcessor block in Game.Blocks)
		{
			block.en_CurentBonus = enum_Bonus.BONUS_RANDOM;
			block.ChangeLife(9, enumColliderType.COLLIDER_WOOD);
		}
		Bonus[] drops = Game.Tagged("Bonus").Select(b => b.GetComponent<Bonus>()).ToArray();
		Assert.InRange(drops.Length, 1, 13);
		Assert.All(drops, b => Assert.Equal(enum_Bonus.BONUS_COIN, b.en_BonusType));
	}

	[Fact]
	public void PaddleSizeAndBallSpeedStayWithinTheirBounds()
	{
		Game.Load();
		Game.Play();
		Game.Param.iCurentBat = 4;
		Game.Catch(enum_Bonus.BONUS_MAX_SIZE);
		Assert.Equal(4, Game.Param.iCurentBat);
		Game.Param.iCurentBat = 0;
		Game.Catch(enum_Bonus.BONUS_MIN_SIZE);
		Assert.Equal(0, Game.Param.iCurentBat);
		Assert.Equal(1.5f, Game.Bat.GetComponent<BoxCollider>().size.x);
		// A sideways shot at speed 10 gives a moving ball for the speed bonus to act on.
		Rigidbody ball = Game.Shoot(new Vector3(0, 0, 6), new Vector3(10, 0, 0)).GetComponent<Rigidbody>();
		Game.Catch(enum_Bonus.BONUS_SPEED_MIN);
		Assert.Equal(7, Game.Param.fBallSpeed);
		Assert.Equal(7, ball.velocity.magnitude, 3);
		Game.Param.fBallSpeed = 5;
		Game.Catch(enum_Bonus.BONUS_SPEED_MIN);
		Assert.Equal(4, Game.Param.fBallSpeed);
		Assert.Equal(7, ball.velocity.magnitude, 3);
	}

	[Fact]
	public void ALifeIsCappedAndBecomesARandomBonusWhenLivesAreFull()
	{
		Game.Load();
		Game.Play();
		BonusManager.instace.AddBonus(enum_Bonus.BONUS_LIFE, new Vector3(0, 1, 10));
		Assert.NotEqual(enum_Bonus.BONUS_LIFE, Game.Tagged("Bonus").Single().GetComponent<Bonus>().en_BonusType);
		Game.Param.iLifePoint = 3;
		Game.Catch(enum_Bonus.BONUS_LIFE);
		Assert.Equal(4, Game.Param.iLifePoint);

		// Load seeds the random generator with 7, so these 500 draws always give the same set of
		// values.
		var seen = new HashSet<int>(Enumerable.Range(0, 500).Select(i => (int)BonusManager.instace.GetRandomBonus()));
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 11 }, seen.OrderBy(i => i));
	}

	[Fact]
	public void DestroyerBallsLastTwentySecondsAndDoubleBallsDoubleTheCount()
	{
		Game.Load();
		Game.Play();
		Game.Catch(enum_Bonus.BONUS_BALL_DESTROYER);
		GameObject ball = Game.Tagged("Ball").Single();
		Assert.True(ball.GetComponent<BallScript>().m_BallDestroyerSFX.activeSelf);
		Game.Run("wait 17.5");
		Assert.Equal(1, Game.Param.iMegaBall);
		Game.Run("wait 2.1");
		Assert.Equal(0, Game.Param.iMegaBall);
		Assert.False(ball.GetComponent<BallScript>().m_BallDestroyerSFX.activeSelf);
		Game.Catch(enum_Bonus.BONUS_BALL_MAX);
		Assert.Equal(0.65f, ball.transform.localScale.x);
		Game.Catch(enum_Bonus.BONUS_BALL_DOUBLE);
		Assert.Equal(2, Game.Tagged("Ball").Length);
		Assert.Equal(2, Game.Param.iBallCounter);
	}

	[Fact]
	public void TheBallLeavesThePaddleAtAnAngleSetByWhereItHits()
	{
		Game.Load();
		Game.Play();
		Vector3 Bounce() => Game.Shoot(Game.Param.vBatGlobalPos + new Vector3(0.75f, 0, 1.2f), new Vector3(0, 0, -10)).GetComponent<Rigidbody>().velocity;
		Vector3 v = Bounce();
		// A ball hitting 0.75 right of the paddle's centre at speed 10 leaves at x ≈ 2.5, z ≈
		// 9.68. The length is √(2.5² + 9.68²) ≈ 10, so the speed is kept.
		Assert.Equal(2.5f, v.x, 1);
		Assert.Equal(9.68f, v.z, 1);
		Game.Bat.GetSpell(EnumSpellType.SPELL_RANDOM_DIRECT);
		float[] random = { Bounce().x, Bounce().x, Bounce().x };
		// Under the random-direction spell, three bounces off the same spot give three different
		// sideways speeds, all within ±5.
		Assert.Equal(3, random.Distinct().Count());
		Assert.All(random, x => Assert.InRange(x, -5f, 5f));
	}

	[Fact]
	public void TheRockingSpellSwingsNarrowerEachTimeThenStopsAtZero()
	{
		Game.Load();
		Game.Play();
		Game.Bat.GetSpell(EnumSpellType.SPELL_BAT_ROTATE);
		var turns = new List<float>();
		float last = 0, step = 0;
		for (int i = 0; i < 660; i++)
		{
			Start.Frames(Start.FrameTime);
			float angle = Game.Bat.transform.rotation.yAngle;
			// A new step whose sign is opposite to the last nonzero step means the paddle just
			// reversed, so the previous angle was a turning point.
			if ((angle - last) * step < 0)
				turns.Add((float)Math.Round(last));
			// The step is kept only while the angle changes, so a still frame cannot hide a
			// reversal.
			if (angle != last)
				step = angle - last;
			last = angle;
		}
		Assert.Equal(new float[] { 35, 30, 25, 20, 15, 10, 5 }, turns.Take(7).Select(Math.Abs));
		Assert.True(turns[0] * turns[1] < 0);
		Assert.Equal(0, last);
	}

	[Fact]
	public void TheSizeSpellSweepsThePaddleAndEndsAtTheMiddleSize()
	{
		Game.Load();
		Game.Play();
		var sizes = new List<int>();
		void Sweep(int frames, Func<bool> until = null)
		{
			sizes.Add(Game.Param.iCurentBat);
			for (int i = 0; i < frames && (until == null || !until()); i++)
			{
				Start.Frames(Start.FrameTime);
				if (Game.Param.iCurentBat != sizes.Last())
					sizes.Add(Game.Param.iCurentBat);
			}
		}
		Game.Bat.GetSpell(EnumSpellType.SPELL_BAT_SIZE_RANDOM);
		Sweep(9 * 30);
		// From size 2 the sweep runs down to 0, up to 4 and back to 3. Once the spell has run out,
		// the size is back at 2.
		Assert.Equal(new[] { 2, 1, 0, 1, 2, 3, 4, 3 }, sizes.Take(8));
		Game.Run("wait 5.6");
		Assert.Equal(2, Game.Param.iCurentBat);
		// A larger paddle caught on the way up at size 3, or the spell caught at size 0, must not
		// take the sweep past either end.
		sizes.Clear();
		Game.Bat.GetSpell(EnumSpellType.SPELL_BAT_SIZE_RANDOM);
		// Six recorded sizes (2, 1, 0, 1, 2, 3) stop the sweep at size 3 on the way up.
		Sweep(10 * 60, () => sizes.Count == 6);
		// The bonus is dropped 0.5 in front of the paddle, not 3 as in Catch, so it is caught
		// within the next 20 frames.
		BonusManager.instace.AddBonus(enum_Bonus.BONUS_MAX_SIZE, Game.Param.vBatGlobalPos + new Vector3(0, 1.1f, 0.5f));
		Sweep(20);
		Assert.Equal(4, sizes.Last());
		Sweep(10 * 60);
		Game.Param.iCurentBat = 0;
		Game.Bat.GetSpell(EnumSpellType.SPELL_BAT_SIZE_RANDOM);
		Sweep(60);
		Assert.All(sizes, s => Assert.InRange(s, 0, 4));
		Game.Param.iCurentBat = 0;
		Game.Bat.GetSpell(EnumSpellType.SPELL_BAT_SIZE_MIN);
		Assert.Equal(0, Game.Param.iCurentBat);
	}

	[Fact]
	public void TimedSpellsEndWithTheirEffects()
	{
		Game.Load();
		Game.Play();
		ParticleSystem cloud = Game.Bat.m_DarkCloud, green = Game.Bat.m_GreenFog;
		Game.Bat.GetSpell(EnumSpellType.SPELL_DARK_CLOUD);
		Game.Bat.GetSpell(EnumSpellType.SPELL_RANDOM_DIRECT);
		Game.Run("wait 9.9");
		Assert.True(cloud.isPlaying && green.isPlaying);
		Game.Run("wait 0.2");
		Assert.False(cloud.isPlaying);
		Game.Run("wait 4.8");
		Assert.True(green.isPlaying);
		Game.Run("wait 0.2");
		Assert.False(green.isPlaying);
	}
}

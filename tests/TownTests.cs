/*
 * Runs small simulated towns and checks how residents walk, pay, queue, meet and travel by reading
 * the GameForm static arrays. Those arrays are indexed by resident number or by building number.
 * Most towns use the Town.Zero layout, and one uses a Random seeded with 1, so every run repeats.
 * RunUntil ticks the town until a condition holds and returns whether it did, and some calls pass
 * a tick limit. Centre turns a cell index into the world coordinate of that cell's middle, at 600
 * units per cell, so positions can be compared with whole cells.
 */
using System.Collections.Generic;
using form;
using Xunit;

[Collection("game")]
public class TownTests
{
	/// <summary>
	/// Building indices into the Bill* arrays of the Town.Zero layout.
	/// </summary>
	private const int Shop = 4;
	private const int Gate = 10;
	private const int Place = 9;

	/// <summary>
	/// For example, Centre(10) is 10 * 600 + 300 = 6300.
	/// </summary>
	private static int Centre(int cell) { return cell * 600 + 300; }

	[Fact]
	public void ResidentWalksToAShopPaysAndWalksHome()
	{
		Town town = new Town(new Town.Zero(), 0);
		Assert.True(town.RunUntil(() => GameForm.HumanMode[0] == 1));
		Assert.Equal(Shop, GameForm.HumanBill[0]);
		int waypoint = -1;
		int distance = 0;
		// While the resident walks and is not locked in a queue, each tick must bring it nearer
		// its current waypoint. The check passes on the first pass, where waypoint is -1, and on
		// every tick where HumanPNow moves to a new waypoint, because the distance starts again
		// there.
		while (GameForm.HumanMode[0] == 1 && GameForm.HumanNarabuLock[0] == 0)
		{
			int now = GameForm.Distan(GameForm.HumanX[0], GameForm.HumanY[0], GameForm.HumanPX[0][GameForm.HumanPNow[0]], GameForm.HumanPY[0][GameForm.HumanPNow[0]]);
			Assert.True(waypoint != GameForm.HumanPNow[0] || now < distance, "a step brings the resident nearer its waypoint");
			waypoint = GameForm.HumanPNow[0];
			distance = now;
			town.Run(1);
		}
		Assert.True(town.RunUntil(() => GameForm.HumanMode[0] == 2));
		// One visit changes four values at once: the resident's savings, the shop's profit of 5,
		// the shop's visitor count of 1 and the shared Shikin.
		Assert.Equal(15, GameForm.HumanChokin[0]);
		Assert.Equal(5, GameForm.BillRieki[Shop]);
		Assert.Equal(1, GameForm.BillRaikyaku[Shop]);
		Assert.Equal(1005, GameForm.Shikin);
		Assert.True(town.RunUntil(() => GameForm.HumanMode[0] == 1 && GameForm.HumanBill[0] == 0));
		// Home is cell (10, 11), so the resident must end at (6300, 6900) with mode 0.
		Assert.True(town.RunUntil(() => GameForm.HumanMode[0] == 0 && GameForm.HumanX[0] == Centre(10) && GameForm.HumanY[0] == Centre(11)));
	}

	[Fact]
	public void SavingsOf25TurnAFishingHomeIntoATownHouse()
	{
		Town town = new Town(new Town.Zero(), 0);
		// Savings of 25 are enough for the upgrade to happen within a single tick.
		GameForm.HumanChokin[0] = 25;
		town.Run(1);
		Assert.Equal(24, GameForm.KentikuPoint[GameForm.BillKentiku[0]]);
		Assert.Equal(1, GameForm.KaishaPListMax[38]);
		Assert.Equal(3, GameForm.KaishaPListMax[24]);
		Assert.Equal(0, GameForm.KaishaPList[24][2]);
		Assert.NotEqual(0, GameForm.KaishaPList[38][0]);
	}

	[Fact]
	public void MeetUpFormsBothArriveAndItEnds()
	{
		Town town = new Town(new Town.Zero(), 0, 1);
		town.Run(1);
		Assert.Equal(0, GameForm.HumanGoMeet[0]);
		Assert.Equal(0, GameForm.HumanGoMeet[1]);
		Assert.Equal(1, GameForm.BillMeet[Place]);
		Assert.True(town.RunUntil(() => GameForm.MeetTime[0] >= 1));
		Assert.Equal(4, GameForm.HumanMode[0]);
		Assert.Equal(4, GameForm.HumanMode[1]);
		Assert.True(town.RunUntil(() => GameForm.MeetEnabled[0] == 0));
		foreach (int a in new[] { 0, 1 })
		{
			Assert.Equal(0, GameForm.HumanMode[a]);
			Assert.Equal(-1, GameForm.HumanGoMeet[a]);
			Assert.Equal(0, GameForm.HumanMeetHost[a]);
		}
		Assert.Equal(0, GameForm.BillMeet[Place]);
		// A host who cannot pay the meeting place's least price stays: no route to cell (0, 0) is tried.
		town = new Town(new Town.Zero(), 0, 1);
		// Both prices of the meeting place are raised to 5 while the host has no savings, so no
		// meet-up can start.
		GameForm.KentikuHanbai[GameForm.BillKentiku[Place]][0] = GameForm.KentikuHanbai[GameForm.BillKentiku[Place]][1] = 5;
		GameForm.HumanChokin[0] = 0;
		town.Run(1);
		Assert.Equal(0, GameForm.HumanGoMeet[0]);
		Assert.Equal((0, 0, 0), (GameForm.HumanMode[0], GameForm.HumanRoadCancel[0], GameForm.HumanStop[0]));
	}

	[Fact]
	public void SteppingIntoATollGateCellCosts2()
	{
		Town town = new Town(new Town.Zero(), 0);
		GameForm.HumanNextBill[0] = Gate;
		Assert.True(town.RunUntil(() => GameForm.HumanX[0] / 600 == 20 && GameForm.HumanY[0] / 600 == 12));
		// The savings are 20 just before the gate cell and 18 after x reaches cell 21, which is
		// the toll of 2 that also shows in BillRieki.
		Assert.Equal(20, GameForm.HumanChokin[0]);
		Assert.True(town.RunUntil(() => GameForm.HumanX[0] / 600 == 21));
		Assert.Equal(18, GameForm.HumanChokin[0]);
		Assert.Equal(2, GameForm.BillRieki[Gate]);
		Assert.Equal(1, GameForm.BillRaikyaku[Gate]);
		Assert.Equal(1002, GameForm.Shikin);
	}

	[Fact]
	public void ResidentPastTheCapacityWaitsThenGoesIn()
	{
		Town town = new Town(new Town.Zero(), 0, 1);
		// A capacity of 1 forces the second resident into the queue.
		GameForm.BillInMax[Shop] = 1;
		GameForm.HumanMeetWait[0] = GameForm.HumanMeetWait[1] = 10000;
		Assert.True(town.RunUntil(() => GameForm.BillWaitMax[Shop] == 2 && (GameForm.HumanMode[0] == 2 || GameForm.HumanMode[1] == 2)));
		int inside = GameForm.HumanMode[0] == 2 ? 0 : 1;
		int waiting = 1 - inside;
		Assert.Equal(1, GameForm.HumanNarabuIndex[waiting]);
		Assert.Equal(1, GameForm.HumanNarabuLock[waiting]);
		// The building is entered from the east: the queue stands 21 * 20 units east of its centre.
		Assert.Equal(Centre(11) + 420, GameForm.HumanX[waiting]);
		Assert.Equal(Centre(9), GameForm.HumanY[waiting]);
		Assert.True(town.RunUntil(() => GameForm.HumanBill[inside] != Shop));
		// The waiting resident must get in within 200 ticks of the first one leaving.
		Assert.True(town.RunUntil(() => GameForm.HumanMode[waiting] == 2, 200));
		Assert.Equal(Shop, GameForm.HumanBill[waiting]);
		Assert.Equal(0, GameForm.HumanNarabuIndex[waiting]);
	}

	[Fact]
	public void TourFollowerTakesTheLeadersPositionOf8TicksBefore()
	{
		Town town = new Town(new Town.Zero(), 0, 1);
		// Residents 0 and 1 form tour 0, with resident 0 in the first slot and two members in all.
		GameForm.GyoretuHuman[0][0] = 0;
		GameForm.GyoretuHuman[0][1] = 1;
		GameForm.HumanGyoretu[0] = GameForm.HumanGyoretu[1] = 0;
		GameForm.RyokoZyuminMax[0] = 2;
		List<(int, int)> leader = new List<(int, int)>();
		for (int t = 0; t < 60; t++)
		{
			town.Run(1);
			leader.Add((GameForm.HumanX[0], GameForm.HumanY[0]));
			// From tick 8 onward, the follower's position equals the leader's recorded position
			// from 8 ticks earlier.
			if (t >= 8)
			{
				Assert.Equal(leader[t - 8], (GameForm.HumanX[1], GameForm.HumanY[1]));
			}
		}
		// The leader must really have moved, or the equality check above would pass trivially.
		Assert.NotEqual(leader[0], leader[59]);
	}

	[Fact]
	public void NoRouteFiveTimesSendsTheResidentHome()
	{
		Town town = new Town(new Town.Zero(), 0);
		// Every map cell holding 1 is set to 0 so that no route exists, as the test requires.
		for (int x = 0; x < GameForm.MapMaxX; x++)
		{
			for (int y = 0; y < GameForm.MapMaxY; y++)
			{
				if (GameForm.MapIndex[x][y] == 1)
				{
					GameForm.MapIndex[x][y] = 0;
				}
			}
		}
		GameForm.HumanX[0] = (short)Centre(11);
		GameForm.HumanY[0] = (short)Centre(9);
		// After five failed searches the resident still stands at its start, then reaches home
		// within 60 ticks.
		Assert.True(town.RunUntil(() => GameForm.HumanRoadCancel[0] == 5));
		Assert.Equal(Centre(11), GameForm.HumanX[0]);
		Assert.True(town.RunUntil(() => GameForm.HumanX[0] == Centre(10) && GameForm.HumanY[0] == Centre(11), 60));
	}

	[Fact]
	public void ABrokeResidentsFifteenthComplaintQueuesEvent12()
	{
		Town town = new Town(new Town.Zero(), 0);
		GameForm.HumanChokin[0] = 0;
		// With no savings, 14 ticks add nothing to the queue, and the 15th adds exactly one event,
		// {12, 3, 0}.
		town.Run(14);
		Assert.Equal(0, GameForm.EventQueueMax);
		town.Run(1);
		Assert.Equal(1, GameForm.EventQueueMax);
		Assert.Equal(new[] { 12, 3, 0 }, GameForm.EventQueue[0]);
	}

	[Fact]
	public void TheNewTownUpgradesTwoHomesAndItsTourEnds()
	{
		Town town = new Town(new System.Random(1));
		Assert.True(town.RunUntil(() => GameForm.ModeForm == 15));
		Assert.Equal(5, GameForm.ModeCaption);
		Assert.Equal(1, GameForm.KaishaPListMax[38]);
		Assert.Equal(1, GameForm.KaishaPListMax[99]);
		town.Keys(kairo.unity.ui.Canvas.KEY_BUTTON1);
		Assert.True(town.RunUntil(() => GameForm.ModeForm == 14));
		Assert.Equal(GameForm.EventLine[10], GameForm.KaiwaLine[0]);
		Assert.Equal(-1, GameForm.HumanGyoretu[5]);
	}

	[Fact]
	public void SerchRoadFindsTheShortestPathOrNone()
	{
		new Town();
		// From the home at (10,11) to the shop at (11,9): down to the road, along it, up the other road.
		Assert.Equal(8, GameForm.SerchRoad(0, 10, 11, 11, 9, 1, 0, 0));
		Assert.Equal(8, GameForm.HumanPMax[0]);
		Assert.Equal(0, GameForm.HumanPNow[0]);
		Assert.Equal(Centre(10), GameForm.HumanPX[0][0]);
		Assert.Equal(Centre(12), GameForm.HumanPY[0][1]);
		Assert.Equal(Centre(11), GameForm.HumanPX[0][7]);
		Assert.Equal(Centre(9), GameForm.HumanPY[0][7]);
		// A cell no road reaches.
		Assert.True(GameForm.SerchRoad(0, 10, 11, 1, 1, 0, 0, 0) < 0);
	}

	[Theory]
	[InlineData(100, -100)]
	[InlineData(-100, -100)]
	[InlineData(-100, 100)]
	[InlineData(100, 100)]
	public void Atan2HeadsTowardTheTarget(int dx, int dy)
	{
		int deg = GameForm.Atan2(1000, 1000, 1000 + dx, 1000 + dy);
		Assert.InRange(deg, 0, 359);
		// The table index maps degrees onto 240 entries of 1.5 degrees each. For example, deg 0
		// gives (0 + 450) * 2 / 3 = 300, and 300 % 240 = 60.
		int itx = GameForm.sintbl[(deg + 90 + 360) * 2 / 3 % 240];
		int ity = GameForm.costbl[(deg + 90 + 360) * 2 / 3 % 240];
		Assert.Equal(System.Math.Sign(dx), System.Math.Sign(itx));
		Assert.Equal(System.Math.Sign(dy), System.Math.Sign(ity));
	}
}

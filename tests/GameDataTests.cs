/*
 * Exercises GameData's ration, doubloon, hull and morale rules with xUnit. Each test builds a
 * fresh instance through NewData and asserts the results of its mutators, including where they
 * stop at their bounds. Tests run one at a time because they share the static GameData.gameData
 * field.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDataTests
{
    // A new game's data, as its Awake seeds it: 100 doubloons, 5 crew, 50 rations, morale 100.
    static GameData NewData()
    {
        // Clears the static field an earlier test left set, before a new GameObject adds the
        // component.
        GameData.gameData = null;
        return new GameObject("GameData", typeof(GameData)).GetComponent<GameData>();
    }

    [Fact]
    public void RationsAreBoughtEatenAndSoldPerCrewMember()
    {
        GameData data = NewData();
        data.Morale = 50;

        // With 5 crew, buying 3 each adds 15 rations and costs 15 doubloons.
        data.BuyRations(3);
        Assert.Equal(65u, data.Rations);
        Assert.Equal(85u, data.Doubloons);

        data.ConsumeRations();
        Assert.Equal(60u, data.Rations);
        Assert.Equal(55u, data.Morale);

        // Selling 5 per crew removes 25 rations and pays 25 doubloons.
        data.SellRations(5);
        Assert.Equal(35u, data.Rations);
        Assert.Equal(110u, data.Doubloons);

        data.Rations = 2;
        // Only 2 of the 5 rations the crew needs remain, so rations stop at 0 and morale falls to
        // 52.
        data.ConsumeRations();
        Assert.Equal(0u, data.Rations);
        Assert.Equal(52u, data.Morale);
    }

    [Fact]
    public void ALossLargerThanThePurseStopsAtZero()
    {
        GameData data = NewData();

        data.ModifyDoubloons(-30);
        Assert.Equal(70u, data.Doubloons);

        data.ModifyDoubloons(-150);
        Assert.Equal(0u, data.Doubloons);
    }

    [Fact]
    public void DamageAndRepairStayWithinTheHull()
    {
        GameData data = NewData();

        data.TakeShipDamage(8);
        // Repairing beyond full leaves health at 100 and costs 50 doubloons.
        data.RepairShip(10);
        Assert.Equal(100u, data.CurrShipHealth);
        Assert.Equal(50u, data.Doubloons);

        data.TakeShipDamage(150);
        Assert.Equal(0u, data.CurrShipHealth);
    }

    [Theory]
    [InlineData(-150, 0u)]
    [InlineData(50, 100u)]
    public void MoraleStaysWithinZeroAndHundred(int change, uint expected)
    {
        GameData data = NewData();
        data.Morale = 80;

        data.ChangeMorale(change);

        Assert.Equal(expected, data.Morale);
    }
}

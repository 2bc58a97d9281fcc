/*
 * Keeps static per-level bonus money state. fSetMoneyMax resets the pickup counter, draws a new
 * seed and sets the maximum from the grid size. fSetDrop then reseeds Unity's random generator
 * with that seed to fill ten drop values from a table, so it must run after fSetMoneyMax to use
 * this level's seed. fAddMoney adds a fixed amount to the level's money and counts the pickup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpecialMoney
{
    public static int[] dropList = new int[10];
    public static int moneyNum = 0;
    public static int moneyMax = 0;
    /// <summary>
    /// Because fSetDrop reseeds from this value, it rebuilds the same list until fSetMoneyMax draws
    /// a new seed.
    /// </summary>
    public static int dropSeed = 0;
    /// <summary>
    /// Row i lists three candidate values for drop slot i; fGetRandomDrop picks the column.
    /// </summary>
    private static int[,] dropChance = new int[10, 3] { { 1, 7, 3 }, { 10, 20, 15 }, { 30, 35, 38 }, { 40, 42, 47 }, { 50, 51, 55 }, { 58, 62, 60 }, { 65, 70, 78 }, { 83, 85, 87 }, { 90, 95, 91 }, { 103, 100, 101 } };
    private static int SPECIAL_MONEY_COST = 100;
    private const int MAX_MONEY_PER_LEVEL = 10;
    private const int CHANCE_FIRST_COLUM = 40;
    private const int CHANCE_SECOND_COLUM = 35;
    private static Dictionary<string, int> br;


    public SpecialMoney()
    {
    }


    public static void fSetMoneyMax()
    {
        moneyNum = 0;
        // The integer Range excludes its maximum, so the seed falls between 0 and 999.
        dropSeed = UnityEngine.Random.Range(0, 1000);

        // The key looks like "15x20", built from girdSize[0] and girdSize[1]; a size not listed
        // leaves moneyMax at its previous value.
        switch (string.Concat(Griddle.gate.girdSize[0], "x", Griddle.gate.girdSize[1])) {
        case "10x10":
            moneyMax = 1;
            break;
        case "10x15":
            moneyMax = 2;
            break;
        case "15x10":
            moneyMax = 2;
            break;
        case "15x15":
            moneyMax = 4;
            break;
        case "15x20":
            moneyMax = 10;
            break;
        case "20x15":
            moneyMax = 10;
            break;
        case "20x20":
            moneyMax = 6;
            break;
        case "20x25":
            moneyMax = 3;
            break;
        case "25x20":
            moneyMax = 3;
            break;
        case "25x25":
            moneyMax = 4;
            break;
        case "25x30":
            moneyMax = 2;
            break;
        case "30x25":
            moneyMax = 2;
            break;
        case "30x30":
            moneyMax = 3;
            break;
        }
    }

    public static void fSetDrop()
    {
        // InitState also resets Unity's shared random sequence for any later callers.
        UnityEngine.Random.InitState(dropSeed);
        // The ten slots match the ten rows of dropChance and the length of dropList.
        for (int i = 0;i < 10; i++)
            dropList[i] = fGetRandomDrop(i);
    }

    private static int fGetRandomDrop (int i)
    {
        // Values 0 to 39 pick column 0 (40%), 40 to 74 column 1 (35%), and 75 to 99 column 2
        // (25%). For example, 50 on row 3 gives 42.
        int random = UnityEngine.Random.Range(0, 100);

        if (random >= 0 && random < CHANCE_FIRST_COLUM) return dropChance[i, 0];
        if (random >= CHANCE_FIRST_COLUM && random < (CHANCE_FIRST_COLUM+ CHANCE_SECOND_COLUM)) return dropChance[i, 1];     
        return dropChance[i, 2];
    }


    public static void fAddMoney ()
    {
        // Each pickup adds 100; moneyNum is not compared with moneyMax here.
        Griddle.gate.money += SPECIAL_MONEY_COST;
        moneyNum++;
    }
}

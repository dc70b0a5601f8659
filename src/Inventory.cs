/*
 * Names slot indices 0 and 1 for wallet and reputation.
 */
using UnityEngine;

public class Inventory
{
    public const int WALLET = 0;
    public const int REPUTATION = 1;
}

/*
 * Plain holder for a player's gold and diamond counts, with no logic of its own.
 */
using UnityEngine;

public class PlayerData {

    public int Gold { get; set; }
    public int Diamond { get; set; }
}

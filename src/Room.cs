/*
 * Serializable room data: optional door, occupying monster, and the nextRoomID a monster moves on
 * to.
 */
using UnityEngine;

[System.Serializable]
public class Room {
    public int roomID;
    public int nextRoomID;
    public Door door;
    public Monster monster = null;
    public TYPE type;

    public enum TYPE
    {
        Normal,
        Start
    }
}

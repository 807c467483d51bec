/*
 * Runs one monster's timed walk through the rooms: Born shortens its delay and starts a coroutine
 * that, after each randomised wait, either spawns it in a random start room or moves it along the
 * current room's nextRoomID link. Leaving a room that has a door ends the walk: a closed door
 * kills the monster, an open one triggers the game's end. Room.monster is kept pointing at
 * whichever monster occupies it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Monster : MonoBehaviour {
    public int monsterID;
    public float moveDelay;
    private Room currentRoom;
    public bool isActive;

    Room targetRoom
    {
        get { return GameManager.Instance._rooms[currentRoom.nextRoomID]; }
    }

    Room startRoom
    {
        get { return GameManager.Instance.startRooms[Random.Range(0, GameManager.Instance.startRooms.Count)]; }
    }

	// Update is called once per frame
	void Update () {
        if (GameManager.Instance.state != GameManager.State.Normal)
        {
            return;
        }
	}

    public void Move(Room room)
    {
        // Cleared before the door check so the room is left empty whatever the outcome of the
        // move.
        currentRoom.monster = null;
     
        if (currentRoom.door == null)
        {
            currentRoom = room;
            currentRoom.monster = this;
            Debug.Log("Monster" + monsterID + " was moved to room" + currentRoom.roomID);
        }
        else
        {          
            if (currentRoom.door.isClosed)
            {
                Die();
            }
            else
            {
                StopCoroutine(WaitForMove());
                GameManager.Instance.OnEnd();
            }
        }
    }
    public void Born()
    {
        // Each birth cuts the delay by a tenth, so 10 becomes 9, then 8.1 on the next birth.
        moveDelay -= moveDelay / 10;

        StartCoroutine(WaitForMove());
    }
    public void Die()
    {
        // A monster standing in a room leaves it, so no camera shows it once it is dead.
        if (isActive) currentRoom.monster = null;
        isActive = false;
        StopAllCoroutines();
        Debug.Log("Monster" + monsterID + " was destroyed.");
    }
    IEnumerator WaitForMove()
    {     
        while (true)
        {       
            if (GameManager.Instance.state != GameManager.State.Normal)
            {             
                yield break;
            }

            // With moveDelay 9 the wait falls between 8.1 and 9.9 seconds.
            float wait = moveDelay * Random.Range(0.9f, 1.1f);

            yield return new WaitForSeconds(wait);

            if (!isActive)
            {         
                currentRoom = startRoom;
                currentRoom.monster = this;
                isActive = true;
                Debug.Log("Monster" + monsterID + " was born in room" + currentRoom.roomID);
            }
            else
            {           
                Move(targetRoom);
            }
        }
    }
}

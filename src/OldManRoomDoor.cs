using UnityEngine;

public class OldManRoomDoor : MonoBehaviour {
    private GameControl gameController;
    public GameObject roomDoorClosed;
    // Start is called before the first frame update
    void Start() {
        gameController = GameControl.instance;
    }

    // Update is called once per frame
    void Update() {
        // Polled each frame; the closed door is hidden once GameControl reports the room open.
        if (gameController.oldManRoomOpen) {
            roomDoorClosed.SetActive(false); // get rid of the closed door animation.
        }

    }
}

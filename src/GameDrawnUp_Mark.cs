/*
 * One chain mark: it stores its grid cell and order, points its lightning bolt at a given
 * transform, and destroys itself once the game returns to selection or ends.
 */
using UnityEngine;

public class GameDrawnUp_Mark : MonoBehaviour {
    [HideInInspector]
    public int   id;
    [HideInInspector]
    public int  row;
    [HideInInspector]
    public int  col;

    public LightningBolt lightningBolt;

    private void Awake() {
    }

    private void Update() {
        if (GameInfo.gameStatus == GameInfo.GameStatus.gameSelect || GameInfo.gameStatus == GameInfo.GameStatus.gameOver) {
            Destroy(this.gameObject);
        }
    }

    public void SetTarget(Transform tf) {
        lightningBolt.OnEmitter(tf);
    }

}

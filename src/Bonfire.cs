using UnityEngine;
using System.Collections.Generic;

public class Bonfire : Enemy {
    public List<FireEmber> fireEmbers;
    public Object fireEmberPrefab;
    public SimpleAudioEvent fireAttackAudioEvent;

    protected override void ProcessAttack() {
        fireEmbers.RemoveAll(x => (x == null || !x.gameObject.activeSelf));
        if (fireEmbers.Count > 0) {
            return;
        }

        base.ProcessAttack(); 
    }

    public override void Attack() {
      
        AdvancedSoundManager.Instance.PlayAudioEventOn(fireAttackAudioEvent, m_gcObjAudioSource);
        List<Tile> surroundingTiles = GetSurroundingTilesForFireEmber();
        surroundingTiles.RemoveAll(x => (x == null || x.OBJOnTile != null || x.PickupableOnTile != null));

        for (int i = 0; i < surroundingTiles.Count; i++) {
            GameObject temp = Instantiate(fireEmberPrefab, CurrentTile.transform.position, Quaternion.identity) as GameObject;
            CurrentTile.AddGameObjectToCleanup(temp);
            Enemy tempEnemy = temp.GetComponent<Enemy>();
            List<EnemyWayPoint> nextTilePosition = new List<EnemyWayPoint>();
            nextTilePosition.Add(new EnemyWayPoint(CurrentTile.x, CurrentTile.y));
            Tile tempTile = surroundingTiles[i];
            if (tempTile.OBJOnTile == null && tempTile.PickupableOnTile == null && !tempTile.IsTileBusy) {
                nextTilePosition.Add(new EnemyWayPoint(tempTile.x, tempTile.y));
                tempEnemy.SetupEnemy(new EnemyDetail(EnemyType.FireEmber, nextTilePosition, 2f, -1f, 0.2f, false, false, false, false, true));
                tempEnemy.SetObjectPositionOn(CurrentTile);
                fireEmbers.Add(tempEnemy.GetComponent<FireEmber>());
            } else {
                Destroy(tempEnemy.gameObject);
            }
        }

        base.Attack();
    }
}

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
            GameObject emberObject = Instantiate(fireEmberPrefab, CurrentTile.transform.position, Quaternion.identity) as GameObject;
            CurrentTile.AddGameObjectToCleanup(emberObject);
            Enemy emberEnemy = emberObject.GetComponent<Enemy>();
            List<EnemyWayPoint> nextTilePosition = new List<EnemyWayPoint>();
            nextTilePosition.Add(new EnemyWayPoint(CurrentTile.x, CurrentTile.y));
            Tile targetTile = surroundingTiles[i];
            if (targetTile.OBJOnTile == null && targetTile.PickupableOnTile == null && !targetTile.IsTileBusy) {
                nextTilePosition.Add(new EnemyWayPoint(targetTile.x, targetTile.y));
                emberEnemy.SetupEnemy(new EnemyDetail(EnemyType.FireEmber, nextTilePosition, 2f, -1f, 0.2f, false, false, false, false, true));
                emberEnemy.SetObjectPositionOn(CurrentTile);
                fireEmbers.Add(emberEnemy.GetComponent<FireEmber>());
            } else {
                Destroy(emberEnemy.gameObject);
            }
        }

        base.Attack();
    }
}

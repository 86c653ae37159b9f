/*
 * Shared fields for weapon-firing actions; GetPlayer finds the object tagged "Player" on its first
 * call and then reuses the cached m_player.
 */
using UnityEngine;

public abstract class BaseFireWeapon : BaseAction {

    protected GameObject m_player;
    protected int m_weaponRange;
    protected Pathfinder m_pathfinder;
    protected bool m_canShoot;
    
    protected int m_keepDistance = 25;
    
    protected virtual GameObject GetPlayer() {
        if (m_player == null) {
            m_player = GameObject.FindGameObjectWithTag("Player");
        }
        return m_player;
    }

}

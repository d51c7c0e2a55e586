using UnityEngine;

public class SteamManager : PersistentSingleton<SteamManager> {
}

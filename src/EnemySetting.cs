using UnityEngine;

/// <summary>
/// ゲーム中の敵モンスターの設定
/// </summary>
public class EnemySetting {
}

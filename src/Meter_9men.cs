using UnityEngine;

/// <summary>
/// Stage 9's distance meter, the one that Manager_9men drives. It counts, drops items and saves
/// the score as the meters of the stages beside it do, so it takes their code unchanged.
/// </summary>
public class Meter_9men : Meter_8men {
}
